// Stand-in for DevExpress.XtraReports.UserDesigner (DevExpress is not served by any registry here; the
// report designer is a renderer, so this is a plain stand-in that lets the code run): a panel showing
// the report's bands and controls as a tree, the page drawn in design (each band once, framed), and a
// property grid for the chosen item. Its tool bar adds a label, a subreport or a report header and
// deletes the chosen item. Any change sets ReportState to Changed.
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraReports.UI;

namespace DevExpress.XtraReports.UserDesigner
{
    public enum ReportState
    {
        None,
        Opened,
        Changed,
        Saved
    }

    public class XRDesignPanel : Panel
    {
        private readonly TreeView tree = new TreeView { Dock = DockStyle.Left, Width = 200, HideSelection = false };
        private readonly PropertyGrid grid = new PropertyGrid { Dock = DockStyle.Right, Width = 260, ToolbarVisible = false };
        private readonly PictureBox page = new PictureBox { SizeMode = PictureBoxSizeMode.AutoSize };

        public XRDesignPanel()
        {
            ToolStrip tools = new ToolStrip();
            tools.Items.Add("添加标签", null, (s, e) => AddControl(new XRLabel()));
            tools.Items.Add("添加子报表", null, (s, e) => AddControl(new XRSubreport()));
            tools.Items.Add("添加报表头", null, (s, e) => { Report.Bands.Insert(0, new ReportHeaderBand()); OnChanged(Report.Bands[0]); });
            tools.Items.Add("删除", null, (s, e) => Delete());
            Panel view = new Panel { Dock = DockStyle.Fill, AutoScroll = true, BackColor = Color.Gray };
            view.Controls.Add(page);
            Controls.Add(view);
            Controls.Add(grid);
            Controls.Add(tree);
            Controls.Add(tools);
            tree.AfterSelect += (s, e) => { grid.SelectedObject = e.Node.Tag; DrawPage(); };
            grid.PropertyValueChanged += (s, e) => OnChanged(grid.SelectedObject);
        }

        public XtraReport Report { get; private set; }

        /// <summary>
        /// Nothing here ever sets Saved; in DevExpress it is set when the panel saves the report,
        /// and this panel has no save method.
        /// </summary>
        public ReportState ReportState { get; set; }

        public void OpenReport(XtraReport report)
        {
            Report = report;
            Fill(report);
            ReportState = ReportState.Opened;
        }

        private Band SelectedBand
        {
            get
            {
                object item = tree.SelectedNode == null ? null : tree.SelectedNode.Tag;
                return item as Band ?? (item is XRControl ? ((XRControl)item).Parent : Report.Bands.OfType<DetailBand>().FirstOrDefault());
            }
        }

        private void AddControl(XRControl control)
        {
            Band band = SelectedBand;
            if (band == null)
                return;
            control.Name = control.GetType().Name.Substring(2).ToLower() + (band.Controls.Count + 1);
            control.Text = control.Name;
            control.Width = 150;
            control.Height = 25;
            band.Controls.Add(control);
            OnChanged(control);
        }

        private void Delete()
        {
            object item = tree.SelectedNode == null ? null : tree.SelectedNode.Tag;
            if (item is XRControl)
                ((XRControl)item).Parent.Controls.Remove((XRControl)item);
            else if (item is Band)
                Report.Bands.Remove((Band)item);
            else
                return;
            OnChanged(Report);
        }

        private void OnChanged(object select)
        {
            ReportState = ReportState.Changed;
            Fill(select);
        }

        private void Fill(object select)
        {
            tree.Nodes.Clear();
            TreeNode root = tree.Nodes.Add("XtraReport");
            root.Tag = Report;
            foreach (Band band in Report.Bands)
            {
                TreeNode node = root.Nodes.Add(band.GetType().Name);
                node.Tag = band;
                foreach (XRControl control in band.Controls)
                    node.Nodes.Add(control.Name).Tag = control;
            }
            tree.ExpandAll();
            tree.SelectedNode = Find(tree.Nodes, select) ?? root;
        }

        private static TreeNode Find(TreeNodeCollection nodes, object tag)
        {
            foreach (TreeNode node in nodes)
            {
                if (node.Tag == tag)
                    return node;
                TreeNode found = Find(node.Nodes, tag);
                if (found != null)
                    return found;
            }
            return null;
        }

        /// <summary>The page in design, with the chosen control outlined in red.</summary>
        private void DrawPage()
        {
            Bitmap bitmap = Report.CreatePage(true);
            XRControl control = grid.SelectedObject as XRControl;
            if (control != null && control.Parent != null)
            {
                int top = XtraReport.Margin + Report.Bands.TakeWhile(b => b != control.Parent).Sum(b => b.Height);
                using (Graphics g = Graphics.FromImage(bitmap))
                    g.DrawRectangle(Pens.Red, XtraReport.Margin + control.Left, top + control.Top, control.Width, control.Height);
            }
            if (page.Image != null)
                page.Image.Dispose();
            page.Image = bitmap;
        }
    }
}
