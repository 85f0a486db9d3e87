/*
 * One key/value entry of the settings node; the key attribute must be present, while value may be
 * omitted.
 */
using System.Configuration;
namespace Belnevan.CommonService.ApiConfiguration
{
    /// <summary>Api 全局配置中的配置元素。</summary>
    public class ApiSettingElement : ConfigurationElement
    {
        /// <summary>全局配置的主键。</summary>
        [ConfigurationProperty("key", IsRequired = true)]
        public string Key
        {
            get { return (string)base["key"]; }
            set { base["key"] = value; }
        }

        /// <summary>全局配置的值。</summary>
        [ConfigurationProperty("value")]
        public string Value
        {
            get { return (string)base["value"]; }
            set { base["value"] = value; }
        }
    }
}
