/*
 * Represents one logger entry of the configuration section and serves directly as its logger item
 * contract. Type and name are required attributes, while taskId and desc default to empty strings
 * and level defaults to Blank, which DefaultLoggerConfig reads as no override. Equality and
 * hashing both use type, name and taskId, so two entries differing only in desc or level count as
 * the same logger.
 */
using System;
using System.Configuration;
namespace Belnevan.CommonService.ApiConfiguration
{
    /// <summary>定义日志器的配置。</summary>
    public class LoggerElement : ConfigurationElement, ILoggerItemConfig, IEquatable<ILoggerItemConfig>
    {
        /// <summary>日志类型，DataLogger 或 ExceptionLogger。不区分大小写。</summary>
        [ConfigurationProperty("type", IsRequired = true)]
        public string Type
        {
            get { return (string)base["type"]; }
            set { base["type"] = value; }
        }

        /// <summary>日志器名称。</summary>
        [ConfigurationProperty("name", IsRequired = true)]
        public string Name
        {
            get { return (string)base["name"]; }
            set { base["name"] = value; }
        }

        /// <summary>针对某个任务的日志器配置。默认为空字符串，表示针对全部任务。</summary>
        [ConfigurationProperty("taskId", DefaultValue = "")]
        public string TaskId
        {
            get { return (string)base["taskId"]; }
            set { base["taskId"] = value; }
        }

        /// <summary>日志器的描述。</summary>
        [ConfigurationProperty("desc", DefaultValue = "")]
        public string Desc
        {
            get { return (string)base["desc"]; }
            set { base["desc"] = value; }
        }

        /// <summary>等级： OFF, FATAL, ERROR, WARN, INFO, DEBUG, ALL, BLANK。</summary>
        [ConfigurationProperty("level", DefaultValue = "Blank")]
        public LoggerLevel Level
        {
            // The Blank default is given as text and converted to the enum by the configuration
            // system.
            get { return (LoggerLevel)base["level"]; }
            set { base["level"] = value; }
        }

        /// <summary>获取主键。</summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            // XOR of the three hashes covers the same fields Equals compares, so equal entries get
            // equal hash codes.
            return Type.GetHashCode() ^ Name.GetHashCode() ^ TaskId.GetHashCode();
        }

        /// <summary>比较两个对象是否相同。</summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public bool Equals(ILoggerItemConfig other)
        {
            // A null other is never equal; otherwise the ordinal, case-sensitive == comparisons
            // below treat "DataLogger" and "datalogger" as different entries, although Contains
            // treats them as one type.
            if (other == null)
            { return false; }

            // Equality compares type, name and taskId. Equals(object) is not overridden, which
            // leaves Distinct on the default comparer.
            return this.Type == other.Type && this.Name == other.Name && this.TaskId == other.TaskId;
        }
    }
}
