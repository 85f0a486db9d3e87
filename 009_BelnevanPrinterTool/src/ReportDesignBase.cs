/*
 * Hosts a report designer panel with Save and Close commands. Save hands the panel's current
 * report to the virtual SaveReport, which does nothing here, so a derived form must override it to
 * store anything.
 */
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.UserDesigner;

namespace Belnevan.PrinterTool
{
    /// <summary>
    /// 报表设计窗体：设计面板，以及调用 SaveReport 的保存命令。
    /// </summary>
    public class ReportDesignBase : XtraForm
    {
        private readonly XRDesignPanel designPanel = new XRDesignPanel { Dock = DockStyle.Fill };

        public ReportDesignBase()
        {
            ToolStrip commands = new ToolStrip();
            // designPanel.Report is read at click time, so Save gets whatever report OpenReport
            // last placed in the panel.
            commands.Items.Add("(&S)保存", null, (s, e) => SaveReport(designPanel.Report));
            commands.Items.Add("(&C)关闭", null, (s, e) => Close());
            Controls.Add(designPanel);
            Controls.Add(commands);
            Text = "报表设计";
            Size = new Size(1000, 700);
        }

        /// <summary>
        /// 当前的设计面板
        /// </summary>
        public XRDesignPanel ActiveXRDesignPanel
        {
            get { return designPanel; }
        }

        /// <summary>
        /// 在设计面板中打开报表
        /// </summary>
        public void OpenReport(XtraReport report)
        {
            designPanel.OpenReport(report);
        }

        /// <summary>
        /// 保存命令：由子类写入报表存储
        /// </summary>
        protected virtual void SaveReport(XtraReport xtraReport)
        {
        }
    }
}
