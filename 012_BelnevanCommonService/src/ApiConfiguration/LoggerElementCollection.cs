using System.Configuration;
namespace Belnevan.CommonService.ApiConfiguration
{
    /// <summary>定义日志配置项的集合。</summary>
    public class LoggerElementCollection : ConfigurationElementCollection
    {
        /// <summary>创建某一个项目的配置。</summary>
        /// <returns></returns>
        protected override ConfigurationElement CreateNewElement()
        {
            return new LoggerElement();
        }

        /// <summary>获取某个项目的主键。</summary>
        /// <param name="element"></param>
        /// <returns></returns>
        protected override object GetElementKey(ConfigurationElement element)
        {
            // The key is the element's type, name and taskId, so only entries with the same three
            // values collapse into one entry.
            LoggerElement logger = (LoggerElement)element;
            return System.Tuple.Create(logger.Type, logger.Name, logger.TaskId);
        }

        /// <summary>配置项的集合类型。</summary>
        public override ConfigurationElementCollectionType CollectionType
        {
            get
            { return ConfigurationElementCollectionType.BasicMap; }
        }

        /// <summary>配置项的节点名称。</summary>
        protected override string ElementName
        {
            get { return "add"; }
        }

        /// <summary>等级： OFF, FATAL, ERROR, WARN, INFO, DEBUG, ALL, BLANK。</summary>
        [ConfigurationProperty("level", IsRequired = true)]
        public LoggerLevel Level
        {
            // Level is required on the collection, unlike on each element, where it defaults to
            // Blank.
            get { return (LoggerLevel)base["level"]; }
            set { base["level"] = value; }
        }

        /// <summary>表示规则仅针对指定项目生效。默认为 false，表示规则不局限于指定项目。</summary>
        [ConfigurationProperty("listOnly", DefaultValue = "false")]
        public bool ListOnly
        {
            get { return (bool)base["listOnly"]; }
            set { base["listOnly"] = value; }
        }
    }
}
