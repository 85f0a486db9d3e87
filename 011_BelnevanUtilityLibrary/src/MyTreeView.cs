/*
 * Extends TreeView with a public flag and a static helper that can attach the select-all and clear
 * menu to any TreeView.
 */
using System.Windows.Forms;

namespace Belnevan.UtilityLibrary
{
    public class MyTreeView : TreeView
    {
        public bool IsCheckStateIncChild = true;
       

        #region TreeView上下文菜单
        /// <summary>
        /// 为TreeView增加上下文菜单（全选、清除全选）
        /// </summary>
        public static void AddContextMenu(TreeView tv)
        {
            TreeViewContextMenu.AddTreeViewContextMenu(tv);
        }
        #endregion
    }
}
