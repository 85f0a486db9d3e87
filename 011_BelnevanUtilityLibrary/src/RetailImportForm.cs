/*
 * Imports retail data from an .xls file. Picking a file fills the sheet list, choosing a sheet
 * loads it into CurSheetTable and the grid, and the check and convert buttons act only when a
 * sheet is loaded. A link copies the bundled template into a private Temp folder and opens the
 * copy. ExcelDatabaseReader runs with its default settings, so the first row gives column names.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using System.Diagnostics;
using System.Threading;
using System.IO;

namespace Belnevan.UtilityLibrary
{
    public partial class RetailImportForm : Form
    {
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Holds the most recently loaded sheet. Null means there is nothing to check or convert.
        /// </summary>
        private DataTable CurSheetTable = null;

        private ExcelDatabaseReader xlsreader = new ExcelDatabaseReader();

        public RetailImportForm()
        {
            InitializeComponent();
        }

        private void RetailImportForm_Load(object sender, EventArgs e)
        {
            this.myDataGridView1.OwnerForm = this;
        }

        private void buttonFile_Click(object sender, EventArgs e)
        {
            if (this.openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                this.textFile.Text = this.openFileDialog1.FileName;
                this.myComboBox1.DataBindings.Clear();
                // A null result from an unreadable file leaves the list empty, and the Count check
                // below then skips selection, so no table of the file before stays current.
                this.CurSheetTable = null;
                this.myComboBox1.DataSource = this.xlsreader.LoadSchemaFromFile(this.textFile.Text.Trim());
                if (this.myComboBox1.Items.Count > 0)
                {
                    // Moving to index 0 loads the first sheet through
                    // myComboBox1_SelectedIndexChanged.
                    this.myComboBox1.SelectedIndex = 0;
                }
            }
        }

        private void buttonAnalyse_Click(object sender, EventArgs e)
        {
            if (null == this.CurSheetTable)
            {
                MsgBoxHelper.ShowWarning("没有可转换的Excel数据。请重新选择文件或Sheet.");
            }
        }

        private void myComboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (0 == this.myComboBox1.Items.Count)
                return;

            // The combo text is the sheet name exactly as the schema reported it. The reader puts
            // it in brackets for the select query.
            this.CurSheetTable = this.xlsreader.LoadSpecifiedSheet(this.textFile.Text.Trim(), this.myComboBox1.Text.Trim());
            if (null == this.CurSheetTable)
            {
                MsgBoxHelper.ShowError("获取Excel数据出错.");
            }
            else
            {
                // The table goes into a new DataSet so the grid's binding source can pick it by
                // DataMember, using the table's own name.
                DataSet ds = new DataSet();
                ds.Tables.Add(this.CurSheetTable);

                // The designer turns generation off. It is enabled here so the grid builds its
                // columns from whatever headers the sheet has.
                this.myDataGridView1.AutoGenerateColumns = true;
                this.myDataGridView1.MyDataSource.DataSource = ds;
                this.myDataGridView1.MyDataSource.DataMember = this.CurSheetTable.TableName;

                this.myTabControl1.SelectedIndex = 0;
            }
        }

        private void myLinkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            string fileTemplate = System.IO.Path.Combine(Application.StartupPath, "default.xls");
            // The GUID name makes each copy new, so File.Copy, which does not overwrite, never
            // meets an existing file and the template itself is never opened.
            string filenew = System.IO.Path.Combine(this.GetTempDir(), "T_" + Guid.NewGuid().ToString() + ".xls");
            File.Copy(fileTemplate, filenew);
            Thread.Sleep(10);
            // The copy is opened with the application associated with .xls files.
            if(File.Exists(filenew))
                Process.Start(filenew);
            this.Cursor = Cursors.Default;

        }

        private string GetTempDir()
        {
            // The Temp folder sits under the startup folder and is created on first use.
            string dir = System.IO.Path.Combine(Application.StartupPath, "Temp");
            if (!System.IO.Directory.Exists(dir))
            {
                System.IO.Directory.CreateDirectory(dir);
            }
            return dir;
        }

        private void buttonCheck_Click(object sender, EventArgs e)
        {
            if (null == this.CurSheetTable)
                return;

            // Only a Yes answer shows the status and disables both buttons. No leaves the form
            // unchanged.
            if (MsgBoxHelper.ShowInformation("系统将开始有效性检查，确定？", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                this.ShowStatus("正在分析数据，请稍等......");
                this.buttonCheck.Enabled = false;
                this.buttonAnalyse.Enabled = false;
            }
        }

        private void ShowStatus(string text)
        {
            this.statusText.Text = text.Trim();
            // DoEvents lets the status strip repaint before further work runs on the UI thread.
            Application.DoEvents();
        }

    
    
    
    }
}
