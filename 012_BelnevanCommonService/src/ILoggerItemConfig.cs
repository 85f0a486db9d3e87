using System;
namespace Belnevan.CommonService
{
    /// <summary>定义日志器的配置信息。</summary>
    public interface ILoggerItemConfig : IEquatable<ILoggerItemConfig>
    {
        /// <summary>日志类型，DataLogger 或 ExceptionLogger。不区分大小写。</summary>
        string Type { get; }

        /// <summary>日志名称。</summary>
        string Name { get; }

        /// <summary>针对某个任务的日志器配置。默认为空字符串，表示针对全部任务。</summary>
        string TaskId { get; }

        /// <summary>日志器的描述。</summary>
        string Desc { get; }

        /// <summary>日志级别。</summary>
        LoggerLevel Level { get; }
    }
}
