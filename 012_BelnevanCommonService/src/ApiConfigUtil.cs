/*
 * Loads a named custom configuration section and exposes the resulting settings object through a
 * static property for the rest of the program. InitConfigure must run before ApiConfig is read;
 * until then ApiConfig is null, and each later call replaces it with a fresh object built from the
 * section. The four key constants name appSettings entries that the settings object copies in
 * alongside the section's own entries.
 */
using System;
using System.Configuration;
using Belnevan.CommonService.ApiConfiguration;

namespace Belnevan.CommonService
{
    /// <summary>API配置内容。包含全局配置与日志的配置。</summary>
    public static class ApiConfigUtil
    {
        /// <summary>api日志的配置。</summary>
        public const string LogDbAppSetKey = "WMS.APILog.SQLDAL";

        /// <summary>任务环境dll的配置。</summary>
        public const string TaskDllAppSetKey = "SYNCDATADLL";

        /// <summary>网络服务器地址的设置。</summary>
        public const string SyncServerAppSetKey = "ReceiverAddr";

        /// <summary>网络查询数据的每页数量的设置。</summary>
        public const string PageSizeAppSetKey = "TransferPageSize";


        /// <summary>配置信息。</summary>
        public static IApiConfig ApiConfig { get; private set; }

        /// <summary>根据API配置节设置内部组件 ApiConfig 的内容。</summary>
        /// <param name="apiSectionName"></param>
        public static void InitConfigure(string apiSectionName)
        {
            if (string.IsNullOrEmpty(apiSectionName))
            {
                throw new ArgumentNullException("apiSectionName");
            }
            // GetSection returns null for an absent section, and the as-cast yields null for a
            // section of another type, so both cases reach the InvalidCastException below.
            ApiSection apiSection = ConfigurationManager.GetSection(apiSectionName) as ApiSection;
            if (apiSection == null)
            {
                throw new InvalidCastException(string.Format("自定义节{0}，不是ApiSection配置", apiSectionName));
            }
            ApiConfig = apiSection.Configure();
        }
    }
}
