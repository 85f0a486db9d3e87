/*
 * Base form for pop-up search windows; derived forms read or set myGrid, the grid being searched.
 */
using System.Windows.Forms;

namespace Belnevan.UtilityLibrary
{
    /// <summary>
    /// 弹出的查找窗口基类，保存所查找的 DataGridView
    /// </summary>
    public class PopupFindFormBase : Form
    {
        public MyDataGridView myGrid = null;

        public PopupFindFormBase()
        {
        }
    }
}
