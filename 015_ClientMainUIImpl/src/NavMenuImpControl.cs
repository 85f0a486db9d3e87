/*
 * Builds the navigation tree from navmenu.xml beside the executable and opens an item's form when
 * its node is clicked. RefreshAll fills the id map first and then builds the tree recursively from
 * it. A click passes the node's id to MenuItemClick, which looks it up in that map and in a second
 * map of forms already opened. AddToContainerForm puts the control in a left dock panel of the
 * main window only once. OnDockChanged then keeps that panel on whatever side the control is
 * docked to.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Belnevan.CommonService;
using Belnevan.UIService;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraEditors;
using Unity;

namespace ClientMainUIImpl
{
	/// <summary>
	/// The navigation panel: a tree of the menu items of navmenu.xml, in a dock panel of the main
	/// window. A click on an item opens its form as an MDI child, or activates it when open.
	/// </summary>
	public class NavMenuImpControl : XtraUserControl, INavMenu
	{
		public const string MenuFileName = "navmenu.xml";

		private readonly TreeView treeMenu = new TreeView();
		/// <summary>
		/// Keyed by MenuId; a later entry with the same id replaces an earlier one.
		/// </summary>
		private readonly Dictionary<string, NavMenuItem> menuItems = new Dictionary<string, NavMenuItem>();
		/// <summary>
		/// Keyed by MenuId. Entries are never removed: a form the user closed stays as a disposed
		/// entry until it is opened again.
		/// </summary>
		private readonly Dictionary<string, Form> openForms = new Dictionary<string, Form>();
		private DockPanel navDockPanel;

		public NavMenuImpControl()
		{
			this.Width = 200;
			this.treeMenu.Dock = DockStyle.Fill;
			// Every node click lands here, folders included; a null Tag becomes an empty string,
			// which matches no item.
			this.treeMenu.NodeMouseClick += (sender, e) => this.MenuItemClick(Convert.ToString(e.Node.Tag));
			this.Controls.Add(this.treeMenu);
			// Runs in the constructor, so the tree is filled as soon as the container creates the
			// control.
			this.RefreshAll();
		}

		public XtraUserControl NavControl
		{
			get { return this; }
		}

		public DockPanel NavDockPanel
		{
			get { return this.navDockPanel; }
		}

		public void RefreshAll()
		{
			this.menuItems.Clear();
			this.treeMenu.Nodes.Clear();
			string file = Path.Combine(Application.StartupPath, MenuFileName);
			// With no menu file the tree simply stays empty.
			if (!File.Exists(file))
			{
				return;
			}
			foreach (NavMenuItem item in XmlConfigReader.Load<List<NavMenuItem>>(file))
			{
				this.menuItems[item.MenuId] = item;
			}
			this.AddNodes(this.treeMenu.Nodes, null);
			this.treeMenu.ExpandAll();
		}

		private void AddNodes(TreeNodeCollection nodes, string parentId)
		{
			// A null parentId selects the roots, the items with no ParentId. Children follow the
			// dictionary's enumeration order. An item whose ParentId names no loaded item is never
			// shown.
			foreach (NavMenuItem item in this.menuItems.Values.Where(i => string.IsNullOrEmpty(parentId) ? string.IsNullOrEmpty(i.ParentId) : i.ParentId == parentId))
			{
				TreeNode node = nodes.Add(item.MenuName);
				node.Tag = item.MenuId;
				this.AddNodes(node.Nodes, item.MenuId);
			}
		}

		public void AddToContainerForm()
		{
			// Only the first call creates the dock panel; later calls return at once.
			if (null != this.navDockPanel)
			{
				return;
			}
			IServiceContainer serviceContainer = MyAppContext.MainAppContainer.Resolve<IServiceContainer>();
			this.navDockPanel = serviceContainer.AddDockPanel(this, MyDockingStyle.Left, Application.ProductName);
			// The panel starts at the control's 200-pixel width.
			this.navDockPanel.Width = this.Width;
			// navDockPanel is already set, so OnDockChanged also docks the panel left.
			this.Dock = DockStyle.Left;
		}

		/// <summary>
		/// The top panel moves the tree by docking this control left or right: its dock panel follows.
		/// </summary>
		protected override void OnDockChanged(EventArgs e)
		{
			base.OnDockChanged(e);
			if (null != this.navDockPanel && (this.Dock == DockStyle.Left || this.Dock == DockStyle.Right))
			{
				this.navDockPanel.Dock = this.Dock == DockStyle.Left ? DockingStyle.Left : DockingStyle.Right;
			}
		}

		public void SetPanelVibility(MyDockVisibility dockVisibility)
		{
			// Needs AddToContainerForm to have run; before that navDockPanel is null.
			this.navDockPanel.Visibility = (DockVisibility)dockVisibility;
		}

		public void SetPanelVibility()
		{
			// A hidden panel is shown; any other state, such as visible or auto-hide, is hidden.
			this.SetPanelVibility(this.navDockPanel.Visibility == DockVisibility.Hidden ? MyDockVisibility.Visible : MyDockVisibility.Hidden);
		}

		public void MenuItemClick(string dirid)
		{
			this.MenuItemClick_ForceRefresh(dirid, false);
		}

		/// <summary>
		/// An open form of the item is activated; with bforceRefresh it is closed and opened anew.
		/// </summary>
		public void MenuItemClick_ForceRefresh(string dirid, bool bforceRefresh)
		{
			NavMenuItem item;
			// Unknown ids and folder items, which have no DllFile, do nothing.
			if (!this.menuItems.TryGetValue(dirid, out item) || string.IsNullOrEmpty(item.DllFile))
			{
				return;
			}
			Form form;
			// A disposed form was closed by the user and is created anew below.
			if (this.openForms.TryGetValue(dirid, out form) && !form.IsDisposed)
			{
				if (!bforceRefresh)
				{
					form.Activate();
					return;
				}
				// After closing, the code falls through to build a new instance; the map entry is
				// overwritten below.
				form.Close();
			}
			// Load messages go to PromptTextHelper; a null type ends the click without opening
			// anything.
			Type formType = DllModuleHelper.GetType_DllFile_RunObj(item.DllFile, item.RunObj, item.Params, message => PromptTextHelper.Show(message));
			if (null == formType)
			{
				return;
			}
			form = (Form)Activator.CreateInstance(formType);
			// An MDI child of the main window, whose tabbed MDI manager shows it as a tab.
			form.MdiParent = MyAppContext.MainAppForm;
			this.openForms[dirid] = form;
			form.Show();
			form.Activate();
		}
	}
}
