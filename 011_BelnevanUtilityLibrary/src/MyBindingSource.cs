using System.Windows.Forms;
using System.Xml.Serialization;
using Belnevan.UtilityLibrary;

namespace Belnevan.UtilityLibrary
{
    /// <summary>
    /// 自定义的从BindingSource继承的类。
    /// </summary>
    public class MyBindingSource : BindingSource
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public MyBindingSource()
        { }
    }
}
