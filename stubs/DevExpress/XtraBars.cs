// Stand-in for DevExpress.XtraBars (DevExpress is not served by any registry here): bar items and
// their links, the bar manager that owns them, and popup menus. A popup menu opens as a Windows
// Forms context menu at the given point, in the active skin's colours; hidden items (Visibility
// Never) are left out, BeginGroup draws a separator, a sub item raises Popup as it opens, and
// clicking an item raises its ItemClick.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Skins;

namespace DevExpress.XtraBars
{
    public enum BarItemVisibility
    {
        Always,
        Never
    }

    public enum BarButtonStyle
    {
        Default,
        Check
    }

    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    public class ItemClickEventArgs : EventArgs
    {
        public ItemClickEventArgs(BarItem item, BarItemLink link)
        {
            Item = item;
            Link = link;
        }

        public BarItem Item { get; private set; }
        public BarItemLink Link { get; private set; }
    }

    public class BarItem : Component
    {
        /// <summary>A private item is not listed in its manager's Items.</summary>
        protected bool fIsPrivateItem;
        private BarManager manager;

        public BarItem()
        {
            ImageIndex = -1;
            Enabled = true;
        }

        public string Name { get; set; }
        public string Caption { get; set; }
        public string Description { get; set; }
        public string Hint { get; set; }
        public int Id { get; set; }
        public int ImageIndex { get; set; }
        public object Tag { get; set; }
        public bool Enabled { get; set; }
        public BarItemVisibility Visibility { get; set; }

        public BarManager Manager
        {
            get { return manager; }
            set
            {
                if (manager == value)
                    return;
                if (manager != null)
                    manager.Items.Remove(this);
                manager = value;
                if (manager != null && !fIsPrivateItem && !manager.Items.Contains(this))
                    manager.Items.Add(this);
            }
        }

        public event ItemClickEventHandler ItemClick;

        internal virtual void OnClick(BarItemLink link)
        {
            if (ItemClick != null)
                ItemClick(this, new ItemClickEventArgs(this, link));
        }
    }

    public class BarButtonItem : BarItem
    {
        public BarButtonItem()
        {
        }

        public BarButtonItem(BarManager manager, string caption)
        {
            Caption = caption;
            Manager = manager;
        }

        public BarButtonStyle ButtonStyle { get; set; }

        /// <summary>Pressed state of a Check button; each click turns it over.</summary>
        public bool Down { get; set; }

        internal override void OnClick(BarItemLink link)
        {
            if (ButtonStyle == BarButtonStyle.Check)
                Down = !Down;
            base.OnClick(link);
        }
    }

    public class BarStaticItem : BarItem
    {
        public StringAlignment TextAlignment { get; set; }
    }

    public class BarToolbarsListItem : BarItem
    {
    }

    /// <summary>An item that holds links to other items.</summary>
    public class BarCustomContainerItem : BarItem
    {
        private readonly BarItemLinkCollection itemLinks = new BarItemLinkCollection();

        public BarItemLinkCollection ItemLinks
        {
            get { return itemLinks; }
        }

        public BarItemLink AddItem(BarItem item)
        {
            return itemLinks.Add(item);
        }
    }

    /// <summary>Its links show in the menu in its place.</summary>
    public class BarLinkContainerItem : BarCustomContainerItem
    {
    }

    /// <summary>Opens its links as a submenu; Popup is raised each time before it opens.</summary>
    public class BarSubItem : BarCustomContainerItem
    {
        public event EventHandler Popup;

        internal void OnPopup()
        {
            if (Popup != null)
                Popup(this, EventArgs.Empty);
        }
    }

    public class BarItemLink
    {
        internal BarItemLink(BarItem item)
        {
            Item = item;
        }

        public BarItem Item { get; private set; }

        /// <summary>A separator goes before this link.</summary>
        public bool BeginGroup { get; set; }
    }

    public class BarItemLinkCollection : Collection<BarItemLink>
    {
        public BarItemLink Add(BarItem item)
        {
            BarItemLink link = new BarItemLink(item);
            Add(link);
            return link;
        }

        /// <summary>Menu entries for the links; hidden items and empty groups are left out.</summary>
        internal void FillMenu(ToolStripItemCollection menu)
        {
            foreach (BarItemLink link in this)
            {
                BarItem item = link.Item;
                if (item.Visibility == BarItemVisibility.Never)
                    continue;
                if (link.BeginGroup && menu.Count > 0 && !(menu[menu.Count - 1] is ToolStripSeparator))
                    menu.Add(new ToolStripSeparator());
                if (item is BarLinkContainerItem)
                {
                    ((BarLinkContainerItem)item).ItemLinks.FillMenu(menu);
                    continue;
                }
                if (item is BarStaticItem)
                {
                    menu.Add(new ToolStripLabel(item.Caption));
                    continue;
                }
                ToolStripMenuItem entry = new ToolStripMenuItem(item.Caption);
                entry.ToolTipText = item.Hint;
                entry.Enabled = item.Enabled;
                BarSubItem sub = item as BarSubItem;
                if (sub != null)
                {
                    sub.ItemLinks.FillMenu(entry.DropDownItems);
                    entry.DropDownOpening += (sender, e) =>
                    {
                        sub.OnPopup();
                        entry.DropDownItems.Clear();
                        sub.ItemLinks.FillMenu(entry.DropDownItems);
                        SkinPainter.Paint(entry.DropDownItems, entry.DropDown);
                    };
                }
                else
                {
                    BarButtonItem button = item as BarButtonItem;
                    entry.Checked = button != null && button.ButtonStyle == BarButtonStyle.Check && button.Down;
                    BarItemLink clicked = link;
                    entry.Click += (sender, e) => clicked.Item.OnClick(clicked);
                }
                menu.Add(entry);
            }
        }
    }

    public class BarItems : Collection<BarItem>
    {
        internal BarManager Owner { get; set; }

        /// <summary>Lists the items and gives them this manager.</summary>
        public void AddRange(BarItem[] items)
        {
            foreach (BarItem item in items)
            {
                item.Manager = Owner;
                if (!Contains(item))
                    Add(item);
            }
        }
    }

    /// <summary>Paint style of the bars, read and set by name.</summary>
    public class BarAndDockingController : Component
    {
        public BarAndDockingController()
        {
            PaintStyleName = "Default";
        }

        public string PaintStyleName { get; set; }
    }

    /// <summary>Owns the bar items of a form; Items lists every item that has this manager.</summary>
    public class BarManager : Component, ISupportInitialize
    {
        private readonly BarItems items = new BarItems();
        private readonly Collection<BarDockControl> dockControls = new Collection<BarDockControl>();
        private readonly BarAndDockingController controller = new BarAndDockingController();
        private int updateCount;

        public BarManager()
        {
            items.Owner = this;
        }

        public BarManager(IContainer container) : this()
        {
            container.Add(this);
        }

        public BarItems Items
        {
            get { return items; }
        }

        public Collection<BarDockControl> DockControls
        {
            get { return dockControls; }
        }

        /// <summary>The form or control the bars belong to.</summary>
        public Control Form { get; set; }

        public int MaxItemId { get; set; }

        public BarAndDockingController GetController()
        {
            return controller;
        }

        /// <summary>Finishes the designer's initialization, so items can be added at run time.</summary>
        public void ForceInitialize()
        {
            updateCount = 0;
        }

        public void BeginUpdate()
        {
            updateCount++;
        }

        /// <summary>The last EndUpdate repaints the bars' form once.</summary>
        public void EndUpdate()
        {
            if (updateCount > 0 && --updateCount == 0 && Form != null)
                Form.Invalidate(true);
        }

        void ISupportInitialize.BeginInit()
        {
            BeginUpdate();
        }

        void ISupportInitialize.EndInit()
        {
            EndUpdate();
        }
    }

    /// <summary>A bar (a status bar, for one) with its item links.</summary>
    public class Bar : Component
    {
        private readonly BarItemLinkCollection itemLinks = new BarItemLinkCollection();

        public BarItemLinkCollection ItemLinks
        {
            get { return itemLinks; }
        }

        public BarItemLink AddItem(BarItem item)
        {
            return itemLinks.Add(item);
        }
    }

    /// <summary>The strip along one side of a form where bars dock.</summary>
    public class BarDockControl : Control
    {
        public BarDockControl()
        {
            SkinPainter.Paint(this);
        }
    }

    /// <summary>A bar dock placed anywhere on a form; it hosts controls too.</summary>
    public class StandaloneBarDockControl : BarDockControl
    {
    }

    public class LinkPersistInfo
    {
        public LinkPersistInfo(BarItem item) : this(item, false)
        {
        }

        public LinkPersistInfo(BarItem item, bool beginGroup)
        {
            Item = item;
            BeginGroup = beginGroup;
        }

        public BarItem Item { get; private set; }
        public bool BeginGroup { get; private set; }
    }

    public class LinksInfo : Collection<LinkPersistInfo>
    {
        public void AddRange(LinkPersistInfo[] infos)
        {
            foreach (LinkPersistInfo info in infos)
                Add(info);
        }
    }

    public class PopupMenu : Component, ISupportInitialize
    {
        private readonly LinksInfo linksPersistInfo = new LinksInfo();
        private readonly BarItemLinkCollection itemLinks = new BarItemLinkCollection();
        private ContextMenuStrip menu;

        public PopupMenu()
        {
        }

        public PopupMenu(IContainer container)
        {
            container.Add(this);
        }

        public string Name { get; set; }
        public BarManager Manager { get; set; }

        /// <summary>Links written by the designer; they become ItemLinks when initialization ends.</summary>
        public LinksInfo LinksPersistInfo
        {
            get { return linksPersistInfo; }
        }

        public BarItemLinkCollection ItemLinks
        {
            get { return itemLinks; }
        }

        public BarItemLink AddItem(BarItem item)
        {
            return itemLinks.Add(item);
        }

        /// <summary>Opens the menu with its top left corner at the screen point.</summary>
        public void ShowPopup(Point point)
        {
            ApplyPersistInfo();
            if (menu != null)
                menu.Dispose();
            menu = new ContextMenuStrip();
            itemLinks.FillMenu(menu.Items);
            SkinPainter.Paint(menu.Items, menu);
            menu.Show(point);
        }

        private void ApplyPersistInfo()
        {
            foreach (LinkPersistInfo info in linksPersistInfo)
                AddItem(info.Item).BeginGroup = info.BeginGroup;
            linksPersistInfo.Clear();
        }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
            ApplyPersistInfo();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && menu != null)
                menu.Dispose();
            base.Dispose(disposing);
        }
    }
}
