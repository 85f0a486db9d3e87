namespace Belnevan.CommonService
{
    /// <summary>网络访问模式。</summary>
    public enum NetworkAccessMode
    {
        /// <summary>仅局域网直连数据库。</summary>
        LANOnly,
        /// <summary>仅远程服务。</summary>
        RemoteOnly,
        /// <summary>远程服务加本地库。</summary>
        RemoteAddLocalDb,
        /// <summary>局域网加本地库。</summary>
        LANAndLocalDb
    }
}
