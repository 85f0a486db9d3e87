namespace Belnevan.CommonService
{
    /// <summary>数据调用方式。</summary>
    public enum DataInvokeMode
    {
        /// <summary>局域网直连数据库。</summary>
        LANDriectDB,
        /// <summary>WCF服务。</summary>
        WCFService,
        /// <summary>本地SQLite数据库。</summary>
        SQLiteDB,
        /// <summary>本地调用。</summary>
        Local,
        /// <summary>WCF远程调用。</summary>
        WCFRemoteInvoke,
        /// <summary>Http调用。</summary>
        Http,
        /// <summary>Web调用。</summary>
        Web
    }
}
