/*
 * Renames a print template by changing its format name in both the TSysPrtList and TSysPrtFormats
 * tables for the given directory id. Callers set DirId and FmtName before showing the dialog, and
 * Load puts the current name into the text box. OK builds two update statements from escaped
 * values, runs them as one batch, and refreshes PrintHelper's cached print data on success.
 * Failures and empty names keep the dialog open.
 */
using System;
using System.Windows.Forms;
using Belnevan.UtilityLibrary;
using DevExpress.XtraEditors;
using Belnevan.CommonService;
using Common.IBLL;

namespace Belnevan.PrinterTool
{
    /// <summary>
    /// 报表格式名重命名窗体
    /// </summary>
    public partial class TempletRenameForm : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// 报表格式名修改语句
        /// </summary>
        private const string UpdateReportListFormat = @"update TSysPrtList set fmtname = '{0}' where dirid = '{1}' and fmtname = '{2}'";

        /// <summary>
        /// 报表模板修改语句
        /// </summary>
        private const string UpdateReportFormat = @"update TSysPrtFormats set fmtname = '{0}' where dirid = '{1}' and fmtname = '{2}'";

        public TempletRenameForm()
        {
            InitializeComponent();
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Private Property Members
        /// <summary>
        /// Backs DirId, the directory id used in the update filter.
        /// </summary>
        private string _rptATypeId = null;
        public string DirId
        {
            get { return this._rptATypeId; }
            set { this._rptATypeId = value; }
        }

        /// <summary>
        /// Backs FmtName, the current name used both to prefill the box and to match the rows being
        /// renamed.
        /// </summary>
        private string _rptKindId = null;
        public string FmtName
        {
            get { return this._rptKindId; }
            set { this._rptKindId = value; }
        }
        #endregion

        /// <summary>
        /// Doubles each single quote so a value fits inside the quoted literals of the format
        /// strings, so a'b becomes a''b; null stays null, and string.Format renders it as empty.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            // Trimmed, so a name of only spaces counts as empty.
            string newName = this.TxtNewFmtName.Text.Trim();
            if (newName.Length == 0)
            {
                // Returns without touching DialogResult, so the dialog stays open.
                MessageBox.Show("模板名称不能为空！", "系统提示");
                return;
            }

            //更新报表名称
            bool ret = true;
            // The ordinal comparison is case-sensitive, so changing only letter case still issues
            // the updates; an identical name skips the database and counts as success.
            if (!newName.Equals(this.FmtName, StringComparison.Ordinal))
            {
                string updateReportList = string.Format(UpdateReportListFormat, EscapeSql(newName), EscapeSql(this.DirId), EscapeSql(this.FmtName));
                string updateReport = string.Format(UpdateReportFormat, EscapeSql(newName), EscapeSql(this.DirId), EscapeSql(this.FmtName));
                // Both statements go in one batch call, and its single boolean decides the
                // outcome.
                ret = InvokerWrapper.SharedInvoke<IBLL_SQLHelper>(DataInvokeMode.Local).ExecuteBatchNonQuery(new string[] { updateReportList, updateReport });

            }

            if (ret)
            {
                // The cache is refreshed even when the name was unchanged.
                this.DialogResult = DialogResult.OK;
                PrintHelper.RefreshPrintData();
            }
            else
            {
                // None keeps the dialog open so the user can retry.
                this.DialogResult = DialogResult.None;
                MessageBox.Show("保存失败，请稍候再试！", "系统提示");
            }
        }

        private void EditPrtNameForm_Load(object sender, EventArgs e)
        {
            TxtNewFmtName.Text = this.FmtName;
            // Focus plus SelectAll lets typing replace the whole current name.
            TxtNewFmtName.Focus();
            TxtNewFmtName.SelectAll();
        }
    }
}
