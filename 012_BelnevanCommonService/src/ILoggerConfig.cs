using System.Collections.Generic;
namespace Belnevan.CommonService
{
    /// <summary>定义日志配置信息器接口。</summary>
    public interface ILoggerConfig
    {
        /// <summary>日志的级别。</summary>
        LoggerLevel Level { get; }

        /// <summary>表示日志器规则适用于： true 仅作用于指定项目（该配置项将被忽略）；false 作用于全部项目（同时配置指定的优先级高）。</summary>
        bool ListOnly { get; }

        /// <summary>确定指定项目规则是否存在。</summary>
        /// <param name="type"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        bool Contains(string type, string name);

        /// <summary>获取指定的项目。</summary>
        /// <returns></returns>
        IList<ILoggerItemConfig> GetItems();
    }
}
