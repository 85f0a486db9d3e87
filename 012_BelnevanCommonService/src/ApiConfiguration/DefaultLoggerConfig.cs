/*
 * Turns the logger collection from the configuration section into a read-only view of the level,
 * the list-only flag and the distinct logger entries. Without a collection it keeps WARN, false
 * and an empty list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
namespace Belnevan.CommonService.ApiConfiguration
{
    /// <summary>默认的日志配置信息器。</summary>
    internal class DefaultLoggerConfig : ILoggerConfig
    {
        private IList<ILoggerItemConfig> fLoggerItems;

        /// <summary>构造一个新对象。</summary>
        /// <param name="logger"></param>
        public DefaultLoggerConfig(LoggerElementCollection logger)
        {
            // WARN is the fallback level; a collection level of Blank leaves it in place rather
            // than overriding it.
            this.Level = LoggerLevel.WARN;
            this.ListOnly = false;
            fLoggerItems = new List<ILoggerItemConfig>();
            if (logger != null)
            {
                if (logger.Level != LoggerLevel.Blank)
                {
                    this.Level = logger.Level;
                }
                this.ListOnly = logger.ListOnly;

                // Distinct drops repeated entries, and ToList takes the items once so later
                // queries read this list, not the collection.
                fLoggerItems = logger.Cast<ILoggerItemConfig>().Distinct().ToList();
            }
        }

        /// <summary>日志的级别。</summary>
        public LoggerLevel Level { get; private set; }

        /// <summary>表示日志器规则适用于： true 仅作用于指定项目（该配置项将被忽略）；false 作用于全部项目（同时配置指定的优先级高）。</summary>
        public bool ListOnly { get; private set; }

        /// <summary>确定指定项目规则是否存在。</summary>
        /// <param name="type"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public bool Contains(string type, string name)
        {
            if (fLoggerItems.Count == 0)
            {
                return false;
            }
            else
            {
                foreach (ILoggerItemConfig element in fLoggerItems)
                {
                    // Type and name match case-insensitively and TaskId is ignored, so a
                    // task-specific entry for that pair also returns true.
                    if (element.Type.Equals(type, StringComparison.OrdinalIgnoreCase)
                        && element.Name.Equals(name, StringComparison.OrdinalIgnoreCase))
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>获取指定的项目。</summary>
        /// <returns></returns>
        public IList<ILoggerItemConfig> GetItems()
        {
            return fLoggerItems;
        }
    }
}
