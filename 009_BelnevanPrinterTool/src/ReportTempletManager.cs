/*
 * Shows the print templates stored for one DirId, and lets the user add, design, delete, rename or
 * mark a default. The grid is bound to a local typed dataset, which ReLoadData fills with rows
 * copied from PrintHelper.CachedPrintData whose DirId matches. Most actions change the server
 * through a remote SQL helper, then call PrintHelper.RefreshPrintData and ReLoadData, in that
 * order, because ReLoadData reads the cache. ShowDesign sets DirId, DirName, RptData and
 * ReportType before Show, because the Load handler and the buttons read them.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Belnevan.CommonService;
using Belnevan.UtilityLibrary;
using Common.IBLL;
using Common.TypedData;

namespace Belnevan.PrinterTool
{
    public class ReportTempletManager : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Arguments are passed through EscapeSqlValue first; {0} is always the DirId, and {1} is
        /// the FmtName or the ReportType depending on the statement.
        /// </summary>
        private const string DeleteReportListFormat = "delete from TSysPrtList where DirId = '{0}' and FmtName = '{1}'";
        private const string DeleteReportFormat = "delete from TSysPrtFormats where DirId = '{0}' and FmtName = '{1}'";
        /// <summary>
        /// Used as a pair: the clear statement resets isdefault for every row with the same DirId
        /// and ReportType, then the set statement flags the chosen FmtName.
        /// </summary>
        private const string DefaultReportSetFormat = "update tsysprtlist set isdefault = 1 where dirid ='{0}' and fmtname = '{1}' and ReportType ='{2}'";
        private const string DefaultReportClearFormat = "update tsysprtlist set isdefault = 0 where dirid ='{0}' and ReportType ='{1}'";

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Holds copies of the cached rows for this form's DirId and is the grid's data source, so
        /// it is cleared before each refill.
        /// </summary>
        private TD_TSysPrtListData data = new TD_TSysPrtListData();

        public ReportTempletManager()
        {
            InitializeComponent();
        }

        /// <summary>
        /// DirName must already be set, since it goes into the title; columns are built before the
        /// rows are loaded.
        /// </summary>
        private void PrintDesignForm_Load(object sender, EventArgs e)
        {
            this.Text = this.Text + " [" + DirName + "]";
            InitGrid();
            ReLoadData();
            myDataGridView1.MultiSelect = false;
        }

        #region 参数

        /// <summary>
        /// 表单类型
        /// </summary>
        public string DirId { get; set; }

        /// <summary>
        /// 表单名称
        /// </summary>
        public string DirName { get; set; }

        /// <summary>
        /// 报表类型
        /// </summary>
        public string ReportType { get; set; }

        public DataSet RptData { get; set; }
        #endregion

        #region 方法

        /// <summary>
        /// 转义SQL字符串值中的单引号
        /// </summary>
        private static string EscapeSqlValue(string value)
        {
            // Doubles each quote so the value stays inside its quoted literal, e.g. O'Brien
            // becomes O''Brien; null passes through and string.Format renders it as empty.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Columns bind by the typed table's column names; DirId is kept as a hidden column.
        /// </summary>
        private void InitGrid()
        {
            myDataGridView1.OwnerForm = this;
            myDataGridView1.DataBindings.Clear();
            myDataGridView1.Columns.Clear();
            myDataGridView1.AddTextBoxHideColumn(data.TSysPrtList.DirIdColumn.ColumnName, string.Empty, 100);
            myDataGridView1.AddTextBoxColumn(data.TSysPrtList.FmtNameColumn.ColumnName, "模板名称", 120);
            myDataGridView1.AddCheckBoxColumn(data.TSysPrtList.IsDefaultColumn.ColumnName, "默认", 80);
            myDataGridView1.DataSource = data;
            myDataGridView1.DataMember = data.TSysPrtList.TableName;
        }

        /// <summary>
        /// The DirId match ignores case; a null DirId on the form matches no rows. ImportRow copies
        /// each row, so the grid edits copies, not the cache.
        /// </summary>
        private void ReLoadData()
        {
            data.TSysPrtList.Clear();
            for (int i = 0; i < PrintHelper.CachedPrintData.TSysPrtList.Count;i++ )
            {
                if (PrintHelper.CachedPrintData.TSysPrtList[i].DirId.Equals(this.DirId,StringComparison.OrdinalIgnoreCase))
                {
                    data.TSysPrtList.ImportRow(PrintHelper.CachedPrintData.TSysPrtList[i]);
                }
            }
        }

        /// <summary>
        /// Opens the form modelessly and returns at once; the main application form, when present,
        /// becomes its owner.
        /// </summary>
        public static void ShowDesign(DataSet indata, string dirid, string dirname, string reportType)
        {
            ReportTempletManager frm = new ReportTempletManager();
            frm.DirId = dirid;
            frm.DirName = dirname;
            frm.RptData = indata;
            frm.ReportType = reportType;
            if (MyAppContext.MainAppForm != null)
            {
                frm.Owner = MyAppContext.MainAppForm;
            }
            frm.Show();
        }

        private void buttonAdd_Click(object sender, EventArgs e)
        {
            TempletAddForm frm = new TempletAddForm();
            frm.Owner = this;
            frm.DirId = DirId;
            frm.ReportType = ReportType;
            // Only a confirmed add reloads; the dialog is disposed on every path.
            if (frm.ShowDialog() == DialogResult.OK)
            {
                frm.Close();
                //重新从数据库加载数据
                PrintHelper.RefreshPrintData();
                ReLoadData();
            }
            frm.Dispose();
        }

        private void buttonEdt_Click(object sender, EventArgs e)
        {
            if (myDataGridView1.Rows.Count == 0) return;
            if (myDataGridView1.CurrentRow==null) return;
            // The grid is bound to a DataSet table, so each bound item is a DataRowView wrapping a
            // typed row.
            var dr = ((DataRowView)myDataGridView1.CurrentRow.DataBoundItem).Row;
            var drfmt = dr as TD_TSysPrtListData.TSysPrtListRow;
            if (drfmt == null) return;
            if (drfmt.IsInternal)
            {
                MsgBoxHelper.ShowInformation("系统内置默认格式，不允许编辑。");
                return;
            }
            // The manager stays hidden while DesignReport runs and reappears after the executer is
            // disposed.
            this.Visible = false;
            using (PrintExecuter exec = new PrintExecuter())
            {
                exec.DesignReport(this.RptData, drfmt.DirId, drfmt.FmtName);
            }
            this.Visible = true;
        }

        private void buttonDel_Click(object sender, EventArgs e)
        {
            if (myDataGridView1.Rows.Count == 0) return;
            if (myDataGridView1.CurrentRow == null) return;
            var dr = ((DataRowView)myDataGridView1.CurrentRow.DataBoundItem).Row;
            var drfmt = dr as TD_TSysPrtListData.TSysPrtListRow;
            if (drfmt == null) return;
            if (drfmt.IsInternal)
            {
                MsgBoxHelper.ShowInformation("系统内置模板，不允许删除。");
                return;
            }
            if (MsgBoxHelper.ShowInformation("确定删除 " + drfmt.FmtName + " ?", MessageBoxButtons.YesNo, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                var sql = string.Format(DeleteReportListFormat, EscapeSqlValue(drfmt.DirId), EscapeSqlValue(drfmt.FmtName));
                var sql2 = string.Format(DeleteReportFormat, EscapeSqlValue(drfmt.DirId), EscapeSqlValue(drfmt.FmtName));
                // Both deletes go in one batch call, removing the list entry and the stored format
                // together; the grid changes only if the call reports success.
                if (InvokerWrapper.SharedInvoke<IBLL_SQLHelper>(DataInvokeMode.WCFRemoteInvoke).ExecuteBatchNonQuery(sql, sql2))
                {
                    // The index is taken before the reload. Example: deleting index 2 of 3 rows
                    // leaves RowCount 2, so pos drops to 1; deleting the only row gives -1 and
                    // nothing is selected.
                    int pos = myDataGridView1.CurrentRow.Index;
                    PrintHelper.RefreshPrintData();
                    ReLoadData();
                    if (pos > myDataGridView1.RowCount - 1)
                    {
                        pos--;
                    }
                    if (pos >= 0)
                    {
                        myDataGridView1.Rows[pos].Selected = true;
                    }
                }
                else
                {
                    MsgBoxHelper.ShowInformation("删除失败!");
                }
            }
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }


        private void buttonSetDefault_Click(object sender, EventArgs e)
        {
            if (myDataGridView1.Rows.Count == 0) return;
            if (myDataGridView1.CurrentRow == null) return;
            var dr = ((DataRowView)myDataGridView1.CurrentRow.DataBoundItem).Row; 
            var drfmt = dr as TD_TSysPrtListData.TSysPrtListRow;
            if (drfmt == null) return;
            // An existing default needs no update, so no prompt is shown.
            if (drfmt.IsDefault) return;
            if (MsgBoxHelper.ShowInformation("确定把 " + drfmt.FmtName + " 设为打印默认模板?", MessageBoxButtons.YesNo, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                // The clear statement comes first in the batch, so the previous default is reset
                // before the new one is flagged.
                var sql = string.Format(ReportTempletManager.DefaultReportClearFormat, EscapeSqlValue(drfmt.DirId), EscapeSqlValue(drfmt.ReportType));
                var sql2 = string.Format(ReportTempletManager.DefaultReportSetFormat, EscapeSqlValue(drfmt.DirId), EscapeSqlValue(drfmt.FmtName), EscapeSqlValue(drfmt.ReportType));
                if (InvokerWrapper.SharedInvoke<IBLL_SQLHelper>(DataInvokeMode.WCFRemoteInvoke).ExecuteBatchNonQuery(sql, sql2))
                {
                    // Reselects the same index after the reload, which keeps the same row count
                    // because nothing was deleted.
                    int pos = myDataGridView1.CurrentRow.Index;
                    PrintHelper.RefreshPrintData();
                    ReLoadData();
                    myDataGridView1.Rows[pos].Selected = true;
                }
                else
                {
                    MsgBoxHelper.ShowInformation("设置失败!");
                }
            }
        }


        /// <summary>
        /// SelectReportFormat
        /// </summary>
        private const string SelectReportFormat = "select * from TSysPrtList where dirid ='{0}' and ReportType ='{1}'";


        private void BtnRename_Click(object sender, EventArgs e)
        {
            if (this.myDataGridView1.CurrentRow == null) return;
            // Uses a direct cast here instead of the "as" pattern used by the other handlers.
            var dr = (TD_TSysPrtListData.TSysPrtListRow)((DataRowView)myDataGridView1.CurrentRow.DataBoundItem).Row;
            if (dr == null) return;
            var frm = new TempletRenameForm();
            frm.DirId = dr.DirId;
            frm.FmtName = dr.FmtName;
            if (frm.ShowDialog(this) == DialogResult.OK)
            {
                //重新加载数据源
                String selectSql = string.Format(SelectReportFormat, EscapeSqlValue(DirId), EscapeSqlValue(ReportType));
                DataSet tempdata = InvokerWrapper.SharedInvoke<IBLL_TD_TSysPrtListData>(DataInvokeMode.WCFRemoteInvoke).GetDataBySql_TSysPrtList(selectSql);

                // The table is emptied first, then the fetched rows are merged in by table name.
                data.TSysPrtList.Clear();
                _Extender.MyMerge(data,data.TSysPrtList.TableName,tempdata);
            }
            frm.Dispose();
        }

        #endregion

        #region 代码由设计器生成
        /// <summary>
        /// Disposes the designer's component container, then lets the base form release its
        /// controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the grid and the six buttons and wires each Click to its handler. The grid
        /// selects full rows and takes its columns only from InitGrid, because AutoGenerateColumns
        /// is off.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.myDataGridView1 = new Belnevan.UtilityLibrary.MyDataGridView();
            this.buttonClose = new Belnevan.UtilityLibrary.MyButton();
            this.buttonAdd = new Belnevan.UtilityLibrary.MyButton();
            this.buttonEdt = new Belnevan.UtilityLibrary.MyButton();
            this.buttonDel = new Belnevan.UtilityLibrary.MyButton();
            this.buttonSetDefault = new Belnevan.UtilityLibrary.MyButton();
            this.BtnRename = new Belnevan.UtilityLibrary.MyButton();
            ((System.ComponentModel.ISupportInitialize)(this.myDataGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // myDataGridView1
            // 
            this.myDataGridView1.AllowUserToAddRows = false;
            this.myDataGridView1.AllowUserToOrderColumns = true;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.Honeydew;
            this.myDataGridView1.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle2;
            this.myDataGridView1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.myDataGridView1.AutoGenerateColumns = false;
            this.myDataGridView1.BackgroundColor = System.Drawing.SystemColors.Window;
            this.myDataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.myDataGridView1.ibVirtual = false;
            this.myDataGridView1.IsImportAllwaysShow = false;
            this.myDataGridView1.Location = new System.Drawing.Point(14, 14);
            this.myDataGridView1.MyIsBindSourceUsed = true;
            this.myDataGridView1.MyIsShowHeaderLine = true;
            this.myDataGridView1.Name = "myDataGridView1";
            this.myDataGridView1.OwnerForm = null;
            this.myDataGridView1.RowHeadersWidth = 30;
            this.myDataGridView1.RowTemplate.Height = 23;
            this.myDataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.myDataGridView1.Size = new System.Drawing.Size(509, 441);
            this.myDataGridView1.TabIndex = 0;
            // 
            // buttonClose
            // 
            this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonClose.Location = new System.Drawing.Point(547, 398);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(87, 27);
            this.buttonClose.TabIndex = 2;
            this.buttonClose.Text = "(&C)关闭";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // buttonAdd
            // 
            this.buttonAdd.Location = new System.Drawing.Point(547, 95);
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Size = new System.Drawing.Size(87, 27);
            this.buttonAdd.TabIndex = 3;
            this.buttonAdd.Text = "(&N)新增模板";
            this.buttonAdd.UseVisualStyleBackColor = true;
            this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
            // 
            // buttonEdt
            // 
            this.buttonEdt.Location = new System.Drawing.Point(547, 44);
            this.buttonEdt.Name = "buttonEdt";
            this.buttonEdt.Size = new System.Drawing.Size(87, 27);
            this.buttonEdt.TabIndex = 4;
            this.buttonEdt.Text = "(&E)编辑模板";
            this.buttonEdt.UseVisualStyleBackColor = true;
            this.buttonEdt.Click += new System.EventHandler(this.buttonEdt_Click);
            // 
            // buttonDel
            // 
            this.buttonDel.Location = new System.Drawing.Point(547, 146);
            this.buttonDel.Name = "buttonDel";
            this.buttonDel.Size = new System.Drawing.Size(87, 27);
            this.buttonDel.TabIndex = 5;
            this.buttonDel.Text = "(&D)删除模板";
            this.buttonDel.UseVisualStyleBackColor = true;
            this.buttonDel.Click += new System.EventHandler(this.buttonDel_Click);
            // 
            // buttonSetDefault
            // 
            this.buttonSetDefault.Location = new System.Drawing.Point(547, 296);
            this.buttonSetDefault.Name = "buttonSetDefault";
            this.buttonSetDefault.Size = new System.Drawing.Size(87, 27);
            this.buttonSetDefault.TabIndex = 6;
            this.buttonSetDefault.Text = "(&U)设为默认";
            this.buttonSetDefault.UseVisualStyleBackColor = true;
            this.buttonSetDefault.Click += new System.EventHandler(this.buttonSetDefault_Click);
            // 
            // BtnRename
            // 
            this.BtnRename.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.BtnRename.Location = new System.Drawing.Point(547, 347);
            this.BtnRename.Name = "BtnRename";
            this.BtnRename.Size = new System.Drawing.Size(87, 27);
            this.BtnRename.TabIndex = 7;
            this.BtnRename.Text = "(&R)重命名";
            this.BtnRename.UseVisualStyleBackColor = true;
            this.BtnRename.Click += new System.EventHandler(this.BtnRename_Click);
            // 
            // ReportTempletManager
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(659, 469);
            this.Controls.Add(this.BtnRename);
            this.Controls.Add(this.buttonSetDefault);
            this.Controls.Add(this.buttonDel);
            this.Controls.Add(this.buttonEdt);
            this.Controls.Add(this.buttonAdd);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.myDataGridView1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "ReportTempletManager";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "自定义打印模板";
            this.Load += new System.EventHandler(this.PrintDesignForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.myDataGridView1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        /// <summary>
        /// The grid and buttons are created in InitializeComponent; the handlers read the current
        /// row from myDataGridView1.
        /// </summary>
        private MyDataGridView myDataGridView1;
        private MyButton buttonClose;
        private MyButton buttonAdd;
        private MyButton buttonEdt;
        private MyButton buttonDel;
        private MyButton buttonSetDefault;
        private MyButton BtnRename;
    }
}
