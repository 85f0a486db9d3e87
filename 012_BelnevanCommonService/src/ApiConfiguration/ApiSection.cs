/*
 * Maps the custom section's two child nodes, a key/value settings collection and a logger
 * collection, and turns them into the settings object the program queries.
 */
using System.Configuration;
namespace Belnevan.CommonService.ApiConfiguration
{
    /// <summary>定义 API 的配置节。</summary>
    public class ApiSection : ConfigurationSection
    {
        /// <summary>Api全局配置集合。</summary>
        [ConfigurationProperty("apiSettings")]
        public ApiSettingCollection ApiSettings
        {
            get
            { return (ApiSettingCollection)base["apiSettings"]; }
        }

        /// <summary>日志配置节集合。</summary>
        [ConfigurationProperty("logger")]
        public LoggerElementCollection Loggers
        {
            get
            { return (LoggerElementCollection)base["logger"]; }
        }

        /// <summary>获取配置的 API 接口。</summary>
        /// <returns></returns>
        public IApiConfig Configure()
        {
            // Each call builds a new object with its own dictionary, filled from the settings at
            // that moment, so earlier results do not see later changes.
            return new DefaultApiConfig(this);
        }
    }
}
