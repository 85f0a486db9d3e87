using System.Collections.Generic;
namespace Belnevan.CommonService
{
    /// <summary>定义 API 配置的接口。</summary>
    public interface IApiConfig
    {
        /// <summary>获取指定的字符串值。</summary>
        /// <param name="key"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        string GetApiSettingString(string key, string defaultValue = "");

        /// <summary>获取指定的整型值。</summary>
        /// <param name="key"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        int GetApiSettingInt32(string key, int defaultValue = 0);

        /// <summary>获取指定的布尔值。</summary>
        /// <param name="key"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        bool GetApiSettingBoolean(string key, bool defaultValue = false);

        /// <summary>日志配置信息器。</summary>
        ILoggerConfig Logger { get; }

        /// <summary>获取指定类型的日志项。</summary>
        /// <param name="type">日志类型：DataLogger 或 ExceptionLogger。类型不区分大小写。</param>
        IEnumerable<ILoggerItemConfig> GetLoggerItmes(string type);
    }
}
