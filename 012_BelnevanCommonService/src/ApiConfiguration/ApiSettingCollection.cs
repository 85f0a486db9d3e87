/*
 * Describes the repeated add entries inside the settings node, keyed by each entry's key
 * attribute.
 */
using System.Configuration;
namespace Belnevan.CommonService.ApiConfiguration
{
    /// <summary>定义 ApiSetting 配置节的集合。</summary>
    public class ApiSettingCollection : ConfigurationElementCollection
    {
        /// <summary>创建一个新的元素。</summary>
        /// <returns></returns>
        protected override ConfigurationElement CreateNewElement()
        {
            return new ApiSettingElement();
        }

        /// <summary>获取某个元素的主键。</summary>
        /// <param name="element"></param>
        /// <returns></returns>
        protected override object GetElementKey(ConfigurationElement element)
        {
            // Entries are identified by their key attribute, which ApiSettingElement marks as
            // required.
            return ((ApiSettingElement)element).Key;
        }

        /// <summary>获取集合的类型。默认ConfigurationElementCollectionType.BasicMap。</summary>
        public override ConfigurationElementCollectionType CollectionType
        {
            // In a BasicMap collection the child tag comes from ElementName, so entries are
            // written as add elements without clear or remove directives.
            get { return ConfigurationElementCollectionType.BasicMap; }
        }

        /// <summary>节点名称。</summary>
        protected override string ElementName
        {
            get { return "add"; }
        }
    }
}
