/*
 * Builds an in-memory copy of the API settings and wraps the logger configuration, then answers
 * typed lookups against that copy. The constructor first loads four known appSettings entries,
 * then overlays the section's own key/value entries, so a section entry wins over an appSettings
 * entry with the same key. Lookups return the caller's default for a missing key, and the number
 * and flag lookups also do so for text they cannot parse. Logger queries are delegated to the
 * wrapped logger configuration.
 */
using System;
using System.Collections.Generic;
using System.Configuration;

namespace Belnevan.CommonService.ApiConfiguration
{
    /// <summary>默认的配置实现。</summary>
    internal class DefaultApiConfig : IApiConfig
    {
        /// <summary>
        /// Keys compare case-insensitively, so "TransferPageSize" and "transferpagesize" name the
        /// same entry.
        /// </summary>
        private Dictionary<string, string> fApiSettings;

        private ILoggerConfig fLoggerConfig;

        /// <summary>根据 API 配置节，构造一个新对象。</summary>
        /// <param name="apiSection"></param>
        public DefaultApiConfig(ApiSection apiSection)
        {
            this.LoadApiSetting(apiSection.ApiSettings);
            this.LoadLoggerConfig(apiSection.Loggers);
        }

        private void LoadLoggerConfig(LoggerElementCollection loggers)
        {
            fLoggerConfig = new DefaultLoggerConfig(loggers);
        }

        private void LoadApiSetting(ApiSettingCollection apiSettingCollection)
        {
            // The dictionary is created before the appSettings read because
            // ReadSpecialAppSettingConfig writes into it.
            this.fApiSettings = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            // Reading appSettings before the section entries gives the section priority: with
            // TransferPageSize=500 in appSettings and an entry transferpagesize=200 in the
            // section, the stored value ends as 200.
            ReadSpecialAppSettingConfig();
            if (apiSettingCollection != null)
            {
                foreach (ApiSettingElement element in apiSettingCollection)
                {
                    if (element != null)
                    {
                        // The indexer assignment keeps the last value for a repeated key instead
                        // of throwing as Add would.
                        this.fApiSettings[element.Key] = element.Value;
                    }
                }
            }
        }

        private void ReadSpecialAppSettingConfig()
        {
            string settingValue = ConfigurationManager.AppSettings[ApiConfigUtil.LogDbAppSetKey];
            // Missing or empty appSettings values are skipped, so on their own they never hide a
            // default passed to the getters.
            if (!string.IsNullOrEmpty(settingValue))
            {
                this.fApiSettings[ApiConfigUtil.LogDbAppSetKey] = settingValue;
            }
            settingValue = ConfigurationManager.AppSettings[ApiConfigUtil.TaskDllAppSetKey];
            if (!string.IsNullOrEmpty(settingValue))
            {
                this.fApiSettings[ApiConfigUtil.TaskDllAppSetKey] = settingValue;
            }
            settingValue = ConfigurationManager.AppSettings[ApiConfigUtil.SyncServerAppSetKey];
            if (!string.IsNullOrEmpty(settingValue))
            {
                this.fApiSettings[ApiConfigUtil.SyncServerAppSetKey] = settingValue;
            }
            settingValue = ConfigurationManager.AppSettings[ApiConfigUtil.PageSizeAppSetKey];
            if (!string.IsNullOrEmpty(settingValue))
            {
                this.fApiSettings[ApiConfigUtil.PageSizeAppSetKey] = settingValue;
            }
        }

        /// <summary>配置信息器。</summary>
        public ILoggerConfig Logger
        {
            get
            { return fLoggerConfig; }
        }

        /// <summary>获取指定的字符串值。</summary>
        /// <param name="key"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        public string GetApiSettingString(string key, string defaultValue = "")
        {
            string str;

            if (this.fApiSettings.TryGetValue(key, out str))
            {
                // Only string lookups trim the stored value; a stored "  abc " returns "abc".
                return str.Trim();
            }
            return defaultValue;
        }

        /// <summary>获取指定的整型值。</summary>
        /// <param name="key"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        public int GetApiSettingInt32(string key, int defaultValue = 0)
        {
            string str;
            int retValue;

            if (this.fApiSettings.TryGetValue(key, out str))
            {
                // int.TryParse accepts surrounding whitespace and rejects fractions or
                // out-of-range text, so " 42 " gives 42 while "4.5" or "99999999999" gives the
                // default.
                if (int.TryParse(str, out retValue))
                {
                    return retValue;
                }
            }
            return defaultValue;
        }

        /// <summary>获取指定的布尔值。</summary>
        /// <param name="key"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        public bool GetApiSettingBoolean(string key, bool defaultValue = false)
        {
            string str;
            if (this.fApiSettings.TryGetValue(key, out str))
            {
                // Only "1", "0" and the words true and false in any letter case are recognised;
                // anything else, including "yes" or padded text like " true", falls back to the
                // default.
                if (str.Equals("1") || str.Equals("true", StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
                else if (str.Equals("0") || str.Equals("false", StringComparison.OrdinalIgnoreCase))
                {
                    return false;
                }
                else
                {
                    return defaultValue;
                }
            }
            else
            {
                return defaultValue;
            }
        }

        /// <summary>获取日志项。</summary>
        /// <param name="type">日志类型：DataLogger 或 ExceptionLogger。类型不区分大小写。</param>
        public IEnumerable<ILoggerItemConfig> GetLoggerItmes(string type)
        {
            // The method is an iterator, so the filtering runs lazily each time the result is
            // enumerated, matching Type case-insensitively.
            foreach (ILoggerItemConfig loggerItem in this.Logger.GetItems())
            {
                if (loggerItem.Type.Equals(type, StringComparison.OrdinalIgnoreCase))
                {
                    yield return loggerItem;
                }
            }
        }
    }
}
