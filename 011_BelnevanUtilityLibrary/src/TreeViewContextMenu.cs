/*
 * Builds a right-click menu for one TreeView. Its commands expand or collapse the selected node,
 * fully expand the selected node's subtree, and expand or collapse the whole tree. The constructor
 * also hooks the tree's MouseClick, so a right click first moves the selection to the node under
 * the pointer, and the node commands then act on that node. AddTreeViewContextMenu creates the
 * menu and attaches it to the tree in one call.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace Belnevan.UtilityLibrary
{
    /// <summary>
    /// tree control 的右击菜单类
    /// </summary>
    public class TreeViewContextMenu : MyContextMenuStrip
    {
        private System.Windows.Forms.ToolStripMenuItem menu1ExpandNode;
        private System.Windows.Forms.ToolStripMenuItem mmenu1ExpandNodeAll;
        /// <summary>
        /// Separator between the commands for the selected node and the commands for the whole
        /// tree.
        /// </summary>
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem menu1ExpandTree;
        private System.Windows.Forms.ToolStripMenuItem menu1CollapseTree;
        private System.Windows.Forms.ToolStripMenuItem menu1CollapseNode;
        /// <summary>
        /// 操作的treeview对象
        /// </summary>
        public TreeView treeviewObject = null;
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="tv">操作的TreeView对象</param>
        public TreeViewContextMenu(TreeView tv)
        {
            this.menu1ExpandNode = new System.Windows.Forms.ToolStripMenuItem();
            this.menu1CollapseNode = new System.Windows.Forms.ToolStripMenuItem();
            this.mmenu1ExpandNodeAll = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.menu1ExpandTree = new System.Windows.Forms.ToolStripMenuItem();
            this.menu1CollapseTree = new System.Windows.Forms.ToolStripMenuItem();
            // The menu shows the items in the order they are added here, with the separator
            // fourth.
            this.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menu1ExpandNode,
            this.menu1CollapseNode,
            this.mmenu1ExpandNodeAll,
            this.toolStripMenuItem1,
            this.menu1ExpandTree,
            this.menu1CollapseTree});
            this.Name = "treeViewContextMenu１";
            this.Size = new System.Drawing.Size(167, 142);
            // 
            // menu1ExpandNode
            // 
            this.menu1ExpandNode.Name = "menu1ExpandNode";
            this.menu1ExpandNode.Size = new System.Drawing.Size(166, 22);
            this.menu1ExpandNode.Text = "展开";
            this.menu1ExpandNode.Click += new System.EventHandler(this.menu1ExpandNode_Click);
            // 
            // menu1CollapseNode
            // 
            this.menu1CollapseNode.Name = "menu1CollapseNode";
            this.menu1CollapseNode.Size = new System.Drawing.Size(166, 22);
            this.menu1CollapseNode.Text = "收缩";
            this.menu1CollapseNode.Click += new System.EventHandler(this.menu1CollapseNode_Click);
            // 
            // mmenu1ExpandNodeAll
            // 
            this.mmenu1ExpandNodeAll.Name = "mmenu1ExpandNodeAll";
            this.mmenu1ExpandNodeAll.Size = new System.Drawing.Size(166, 22);
            this.mmenu1ExpandNodeAll.Text = "全部展开选中节点";
            this.mmenu1ExpandNodeAll.Click += new System.EventHandler(this.mmenu1ExpandNodeAll_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(163, 6);
            // 
            // menu1ExpandTree
            // 
            this.menu1ExpandTree.Name = "menu1ExpandTree";
            this.menu1ExpandTree.Size = new System.Drawing.Size(166, 22);
            this.menu1ExpandTree.Text = "全部展开树";
            this.menu1ExpandTree.Click += new System.EventHandler(this.menu1ExpandTree_Click);
            // 
            // menu1CollapseTree
            // 
            this.menu1CollapseTree.Name = "menu1CollapseTree";
            this.menu1CollapseTree.Size = new System.Drawing.Size(166, 22);
            this.menu1CollapseTree.Text = "全部收缩树";
            this.menu1CollapseTree.Click += new System.EventHandler(this.menu1CollapseTree_Click);
            // tv is dereferenced here, so passing null throws NullReferenceException after the
            // items have been built.
            treeviewObject = tv;
            // The handler is attached to the tree itself, so building a second menu for the same
            // tree adds a second handler.
            treeviewObject.MouseClick += new MouseEventHandler(treeView1_MouseClick);
        }
        /// <summary>
        /// 展开
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menu1ExpandNode_Click(object sender, EventArgs e)
        {
            // treeviewObject is a public field and can be replaced after construction, so every
            // handler checks it for null before use.
            if (null == treeviewObject) return;
            // With no selected node, for example after a right click on empty space, the node
            // commands do nothing.
            if (null == treeviewObject.SelectedNode) return;
            // Expand opens only the node's direct children and leaves deeper levels as they were.
            treeviewObject.SelectedNode.Expand();
        }
        /// <summary>
        /// 收缩
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menu1CollapseNode_Click(object sender, EventArgs e)
        {
            if (null == treeviewObject) return;
            if (null == treeviewObject.SelectedNode) return;
            treeviewObject.SelectedNode.Collapse();
        }
        /// <summary>
        /// 全部展开
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mmenu1ExpandNodeAll_Click(object sender, EventArgs e)
        {
            if (null == treeviewObject) return;
            if (null == treeviewObject.SelectedNode) return;
            // Opens every descendant of the selected node, not just its children.
            treeviewObject.SelectedNode.ExpandAll();
        }
        /// <summary>
        /// 全部展开树
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menu1ExpandTree_Click(object sender, EventArgs e)
        {
            if (null == treeviewObject) return;
            // Acts on all root nodes and ignores the selection.
            treeviewObject.ExpandAll();
        }
        /// <summary>
        /// 全部收缩树
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void menu1CollapseTree_Click(object sender, EventArgs e)
        {
            if (null == treeviewObject) return;
            treeviewObject.CollapseAll();
        }
        /// <summary>
        /// 添加 TreeView 右击菜单
        /// </summary>
        /// <param name="tv"></param>
        public static void AddTreeViewContextMenu(TreeView tv)
        {
            // Each call builds a new menu and replaces any ContextMenuStrip the tree had, while
            // the previous menu's MouseClick handler stays attached.
            TreeViewContextMenu tvcm = new TreeViewContextMenu(tv);
            tv.ContextMenuStrip = tvcm;
        }
        /// <summary>
        /// 鼠标点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void treeView1_MouseClick(object sender, MouseEventArgs e)
        {
            // Only right clicks change the selection here, so left clicks keep the TreeView's own
            // behaviour.
            if (e.Button == MouseButtons.Right)
            {
                TreeView tv = (TreeView)sender;
                // GetNodeAt returns null when the point is on no node, which clears the selection,
                // so the node commands then ignore the click.
                tv.SelectedNode = tv.GetNodeAt(e.X, e.Y);
            }
        }
    }
}
