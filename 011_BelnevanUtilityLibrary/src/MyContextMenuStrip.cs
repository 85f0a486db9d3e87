using System.Windows.Forms;

namespace Belnevan.UtilityLibrary
{
    /// <summary>
    /// 鼠标右击菜单基类
    /// </summary>
    public class MyContextMenuStrip : ContextMenuStrip
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public MyContextMenuStrip()
        {

        }

    }
}
