/*
 * Supplies DockPanelSuite's component factories, taking all but one from the default theme of a
 * throwaway DockPanel and replacing the document tab strip with its own. The strip lays tabs out
 * left to right by their text widths. TabRectangle is the single layout source for hit testing,
 * tab bounds, drag outlines and painting, so those stay in step. Nothing scrolls: tabs that do not
 * fit run past the strip's right edge.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace Belnevan.UtilityLibrary
{
    /// <summary>
    /// DockPanel 的主题。DockPanelSuite 3.1.1 不带可用的主题，DockPanel 不设主题就不能显示 DockContent，
    /// 创建 DockPanel 的地方设 dockPanel.Theme = new DockFormTheme()。
    /// 用库自带的各部件，只有文档标签条是这里画的：每个文档一个标签，当前文档高亮。
    /// </summary>
    public class DockFormTheme : ThemeBase
    {
        public DockFormTheme()
        {
            DockPanelExtender library;
            // A temporary panel is created only to read its theme's factory set, then disposed;
            // the factory objects themselves are kept.
            using (DockPanel panel = new DockPanel())
            {
                library = panel.Theme.Extender;
            }
            Extender.AutoHideStripFactory = library.AutoHideStripFactory;
            Extender.AutoHideWindowFactory = library.AutoHideWindowFactory;
            Extender.DockIndicatorFactory = library.DockIndicatorFactory;
            Extender.DockOutlineFactory = library.DockOutlineFactory;
            Extender.DockPaneCaptionFactory = library.DockPaneCaptionFactory;
            Extender.DockPaneFactory = library.DockPaneFactory;
            Extender.DockPaneSplitterControlFactory = library.DockPaneSplitterControlFactory;
            Extender.DockWindowFactory = library.DockWindowFactory;
            Extender.FloatWindowFactory = library.FloatWindowFactory;
            Extender.PaneIndicatorFactory = library.PaneIndicatorFactory;
            Extender.PanelIndicatorFactory = library.PanelIndicatorFactory;
            Extender.WindowSplitterControlFactory = library.WindowSplitterControlFactory;
            // This is the only factory not copied; all the others come from the library unchanged.
            Extender.DockPaneStripFactory = new TabStripFactory();
        }

        private class TabStripFactory : DockPanelExtender.IDockPaneStripFactory
        {
            public DockPaneStripBase CreateDockPaneStrip(DockPane pane)
            {
                return new TabStrip(pane);
            }
        }

        private class TabStrip : DockPaneStripBase
        {
            public TabStrip(DockPane pane)
                : base(pane)
            {
                SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
            }

            private Rectangle TabRectangle(int index)
            {
                // Each tab is its text width plus 16 wide, with 2 pixels between tabs. Texts 40
                // and 60 wide give tabs at x=2 width 56 and at x=60 width 76, both running from
                // y=2 to the bottom.
                int x = 2;
                for (int i = 0; i < Tabs.Count; i++)
                {
                    int width = TextRenderer.MeasureText(Tabs[i].Content.DockHandler.TabText, Font).Width + 16;
                    if (i == index)
                    {
                        return new Rectangle(x, 2, width, Height - 2);
                    }
                    x += width + 2;
                }
                // An index outside the tabs, such as -1 from IndexOf, gives an empty rectangle.
                return Rectangle.Empty;
            }

            protected override int MeasureHeight()
            {
                // The 10 pixels over the font height cover the 2-pixel top margin of TabRectangle
                // plus space around the text.
                return Font.Height + 10;
            }

            /// <summary>
            /// Left empty because nothing scrolls; a tab past the right edge stays out of view.
            /// </summary>
            protected override void EnsureTabVisible(IDockContent content)
            {
            }

            protected override int HitTest(Point point)
            {
                for (int i = 0; i < Tabs.Count; i++)
                {
                    if (TabRectangle(i).Contains(point))
                    {
                        return i;
                    }
                }
                // -1 means the point lies on no tab.
                return -1;
            }

            protected override Rectangle GetTabBounds(Tab tab)
            {
                return TabRectangle(Tabs.IndexOf(tab));
            }

            public override GraphicsPath GetOutline(int index)
            {
                GraphicsPath path = new GraphicsPath();
                // TabRectangle is in client coordinates; the outline is returned in screen
                // coordinates.
                path.AddRectangle(RectangleToScreen(TabRectangle(index)));
                return path;
            }

            protected override void OnRefreshChanges()
            {
                Invalidate();
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                e.Graphics.Clear(SystemColors.Control);
                for (int i = 0; i < Tabs.Count; i++)
                {
                    Rectangle rect = TabRectangle(i);
                    // The active content's tab gets the window color and the others a lighter
                    // control color.
                    bool active = Tabs[i].Content == DockPane.ActiveContent;
                    using (Brush brush = new SolidBrush(active ? SystemColors.Window : SystemColors.ControlLight))
                    {
                        e.Graphics.FillRectangle(brush, rect);
                    }
                    // Width - 1 keeps the right border line inside the tab.
                    e.Graphics.DrawRectangle(SystemPens.ControlDark, rect.X, rect.Y, rect.Width - 1, rect.Height);
                    TextRenderer.DrawText(e.Graphics, Tabs[i].Content.DockHandler.TabText, Font, rect, SystemColors.ControlText,
                        TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);
                }
            }
        }
    }
}
