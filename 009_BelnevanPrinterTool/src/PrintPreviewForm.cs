/*
 * Previews one bill's print templates and prints the selected one. ShowPreview fills the template
 * box from PrintHelper's cached list. Each selection change runs ShowTemplet, which fetches the
 * report, lets PrintExecuter post-process it with the bill data and shows the export as an image.
 * The print button reuses the report fetched last, together with the data, directory, report type
 * and printer stored by ShowPreview.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Belnevan.CommonService;
using Belnevan.PrinterTool.UIReports;
using DevExpress.XtraEditors;
using DevExpress.XtraReports.UI;

namespace Belnevan.PrinterTool
{
    /// <summary>
    /// 打印预览：列出单据的模板，显示所选模板绑定数据后的页面，并可打印。
    /// </summary>
    public class PrintPreviewForm : XtraForm
    {
        private readonly ToolStripComboBox comboTemplet = new ToolStripComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 200 };
        private readonly ToolStripButton buttonPrint = new ToolStripButton("(&P)打印");
        private readonly PictureBox pictureBoxPage = new PictureBox { SizeMode = PictureBoxSizeMode.AutoSize };
        private DataSet data;
        private string dirId;
        private string reportType;
        private string printerName;
        private XtraReport report;

        public PrintPreviewForm()
        {
            ToolStrip tools = new ToolStrip();
            tools.Items.Add(new ToolStripLabel("模板"));
            tools.Items.Add(comboTemplet);
            tools.Items.Add(buttonPrint);
            tools.Items.Add("(&C)关闭", null, (s, e) => Close());
            Panel view = new Panel { Dock = DockStyle.Fill, AutoScroll = true, BackColor = Color.Gray };
            view.Controls.Add(pictureBoxPage);
            Controls.Add(view);
            Controls.Add(tools);
            Text = "打印预览";
            Size = new Size(900, 700);
            comboTemplet.SelectedIndexChanged += (s, e) => ShowTemplet();
            // Uses the report of the current selection; the button is disabled while that report
            // is null.
            buttonPrint.Click += (s, e) => new PrintExecuter(data, dirId).DirectPrintCore(report, reportType, printerName);
        }

        /// <summary>
        /// Lists the cached templates of the document and report type, the default one chosen.
        /// </summary>
        public static void ShowPreview(DataSet ds, string dirid, string reportType, string printer)
        {
            // Fields are set in the initializer before any item is selected, because the selection
            // below already runs ShowTemplet, which reads them.
            PrintPreviewForm frm = new PrintPreviewForm { data = ds, dirId = dirid, reportType = reportType, printerName = printer };
            foreach (var row in PrintHelper.CachedPrintData.TSysPrtList.Where(r => r.DirId.Equals(dirid, StringComparison.OrdinalIgnoreCase) && r.ReportType.Equals(reportType, StringComparison.OrdinalIgnoreCase)))
            {
                frm.comboTemplet.Items.Add(row.FmtName);
                if (row.IsDefault)
                {
                    // Setting SelectedIndex fires SelectedIndexChanged and renders at once. When
                    // several rows are default, each one renders and the last stays selected.
                    frm.comboTemplet.SelectedIndex = frm.comboTemplet.Items.Count - 1;
                }
            }
            // With no default row the first template is shown. With no templates nothing is
            // selected, report stays null and printing stays disabled.
            if (frm.comboTemplet.SelectedIndex < 0 && frm.comboTemplet.Items.Count > 0)
            {
                frm.comboTemplet.SelectedIndex = 0;
            }
            frm.buttonPrint.Enabled = frm.report != null;
            if (MyAppContext.MainAppForm != null)
            {
                frm.Owner = MyAppContext.MainAppForm;
            }
            frm.Show();
        }

        private void ShowTemplet()
        {
            report = PrintHelper.UIReportPersistenceProvider.FetchReport(dirId, (string)comboTemplet.SelectedItem);
            buttonPrint.Enabled = report != null;
            if (pictureBoxPage.Image != null)
            {
                // The previous page image is disposed before it is replaced, so switching
                // templates does not keep old bitmaps.
                pictureBoxPage.Image.Dispose();
                pictureBoxPage.Image = null;
            }
            if (report == null)
            {
                return;
            }
            new PrintExecuter(data, dirId).PostProcessReport(dirId, report, data);
            MemoryStream page = new MemoryStream();
            report.ExportToImage(page, ImageFormat.Png);
            // The stream is left open because an Image made by Image.FromStream needs its stream
            // for the image's lifetime.
            pictureBoxPage.Image = Image.FromStream(page);
        }
    }
}
