/*
 * Creates a new, empty print format under the directory in DirId. OK checks the trimmed name
 * against the cached print list and, if the name is new, saves a TSysPrtList row and a matching
 * TSysPrtFormats row in one call. DirId and ReportType must be set before OK is clicked, and the
 * caller treats DialogResult.OK as a saved format.
 */
using System;
using System.Windows.Forms;
using Common.IBLL;
using Belnevan.UtilityLibrary;
using Belnevan.CommonService;
using Common.TypedData;
using DevExpress.XtraEditors;

namespace Belnevan.PrinterTool
{
    public partial class TempletAddForm : XtraForm
    {
        public TempletAddForm()
        {
            InitializeComponent();
        }

        private string _DirId;
        /// <summary>
        /// 目录代码
        /// </summary>
        public string DirId
        {
            get { return _DirId; }
            set { _DirId = value; }
        }

        private string _ReportType;
        /// <summary>
        /// 报表类型
        /// </summary>
        public string ReportType
        {
            get { return _ReportType; }
            set { _ReportType = value; }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }

        /// <summary>
        /// 模板选择确定
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnOk_Click(object sender, EventArgs e)
        {
            // The OK button has no DialogResult of its own (under Mono a button's OK closes the dialog
            // before this handler runs), so only the successful save below closes it.
            if (DirId.Length == 0)
            {
                // DirId must be non-empty; a null DirId throws on Length instead of reaching this
                // message.
                MsgBoxHelper.ShowWarning("程序异常.");
                this.DialogResult = DialogResult.None;
                return;
            }

            // Surrounding spaces are trimmed, so a name made only of spaces counts as empty.
            string newFmtname = textFmtName.Text.Trim();
            if (newFmtname.Length == 0)
            {
                MsgBoxHelper.ShowWarning("信息填写不完整.");
                this.DialogResult = DialogResult.None;
                return;
            }

            // Looks up the directory and name pair in PrintHelper's cached data; a match means the
            // format already exists there.
            TD_TSysPrtListData.TSysPrtListRow row = PrintHelper.CachedPrintData.TSysPrtList.FindByDirIdFmtName(DirId, newFmtname);
            if (null != row)
            {
                MsgBoxHelper.ShowWarning("格式“"+newFmtname+"”已存在.");
                this.DialogResult = DialogResult.None;
                return;
            }

            TD_TSysPrtListData dataObj = new TD_TSysPrtListData();
            // The new list row gets an empty third field, the form's ReportType and two false
            // flags; the formats row also gets an empty third field.
            dataObj.TSysPrtList.AddTSysPrtListRow(DirId, newFmtname, "", ReportType, false, false);
            dataObj.TSysPrtFormats.AddTSysPrtFormatsRow(DirId, newFmtname, "");

            bool suc = InvokerWrapper.SharedInvoke<IBLL_TD_TSysPrtListData>(DataInvokeMode.Web).SaveData_TSysPrtList_TSysPrtFormats(dataObj);
            if (suc == false)
            {
                MsgBoxHelper.ShowWarning("保存失败.");
                this.DialogResult = DialogResult.None;
                return;
            }
            this.DialogResult = DialogResult.OK;
        }
    }
}
