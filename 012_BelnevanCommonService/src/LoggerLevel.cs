namespace Belnevan.CommonService
{
    /// <summary>定义日记录器的级别枚举。</summary>
    public enum LoggerLevel
    {
        /// <summary>空级别。运行时，使用服务器端配置；配置中使用此级别，表示不覆盖服务器的配置。</summary>
        Blank = 0,
        /// <summary>关闭日志。一般情况下，不要使用此级别。</summary>
        OFF = 100,
        /// <summary>出现导致程序终止的严重错误时使用。</summary>
        FATAL = 10,
        /// <summary>出现不影响系统继续运行的错误时使用。</summary>
        ERROR = 9,
        /// <summary>显示可能会出现的潜在错误的较低优先级信息。</summary>
        WARN = 8,
        /// <summary>显示应用程序运行过程中的强调信息。</summary>
        INFO = 7,
        /// <summary>显示调试过程中的信息。从优先级角度分，就是为了调试而记录。</summary>
        DEGUG = 6,
        ///<summary>记录所有信息。一般情况下，不要使用此级别。</summary>
        ALL = -1
    }
}
