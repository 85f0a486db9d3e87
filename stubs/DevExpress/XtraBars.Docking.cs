// Stand-in for DevExpress.XtraBars.Docking (DevExpress is not served by any registry here): a dock
// manager that adds panels along a side of its form, and the panel itself, a Windows Forms Panel
// docked with DockStyle.
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.XtraBars.Docking
{
    public enum DockingStyle
    {
        Float,
        Top,
        Bottom,
        Left,
        Right,
        Fill
    }

    public enum DockVisibility
    {
        Visible,
        Hidden,
        AutoHide
    }

    public class DockPanel : Panel
    {
        private DockVisibility visibility;
        private DockingStyle dockingStyle = DockingStyle.Float;

        /// <summary>Hidden takes the panel off the form; Visible and AutoHide show it (no sliding edge here).</summary>
        public DockVisibility Visibility
        {
            get { return visibility; }
            set
            {
                visibility = value;
                Visible = value != DockVisibility.Hidden;
            }
        }

        /// <summary>The side the panel is docked to.</summary>
        public new DockingStyle Dock
        {
            get { return dockingStyle; }
            set
            {
                dockingStyle = value;
                base.Dock = ToDockStyle(value);
            }
        }

        private static DockStyle ToDockStyle(DockingStyle style)
        {
            switch (style)
            {
                case DockingStyle.Top: return DockStyle.Top;
                case DockingStyle.Bottom: return DockStyle.Bottom;
                case DockingStyle.Left: return DockStyle.Left;
                case DockingStyle.Right: return DockStyle.Right;
                case DockingStyle.Fill: return DockStyle.Fill;
                default: return DockStyle.None;
            }
        }
    }

    public class DockManager : Component
    {
        public DockManager()
        {
        }

        public DockManager(IContainer container)
        {
            container.Add(this);
        }

        /// <summary>The form the panels are added to.</summary>
        public ContainerControl Form { get; set; }

        /// <summary>Adds a new empty panel to Form, docked on that side.</summary>
        public DockPanel AddPanel(DockingStyle dock)
        {
            DockPanel panel = new DockPanel();
            panel.Dock = dock;
            Form.Controls.Add(panel);
            panel.BringToFront();
            return panel;
        }
    }
}
