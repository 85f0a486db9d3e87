/*
 * Lets the user pick a print format from a menu directory. On load it lists the current
 * subsystem's directories that have formats, and each menu choice refills the format list for that
 * directory, leaving out CurrentModel. OK stores the chosen format name in ResultText and closes
 * with DialogResult.OK. CurrentModel is read during Load, so it must be set before the form is
 * shown; ResultText is meant to be read afterwards.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Belnevan.CommonService;
using DevExpress.XtraEditors;
using Belnevan.UtilityLibrary;

namespace Belnevan.PrinterTool
{
    public partial class SkuPrtModelForm : XtraForm
    {
        public SkuPrtModelForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 当前套打格式名
        /// </summary>
        public string CurrentModel = "";

        /// <summary>
        /// 选择的临时打印模板，用于补打
        /// </summary>
        public string ResultText = string.Empty;

        /// <summary>
        /// Calls the selection handler directly so the format list is filled for the first
        /// directory, even if the selection made in InitMenu raised no change event.
        /// </summary>
        private void SkuPrtModelForm_Load(object sender, EventArgs e)
        {
            InitMenu();
            comboMenu_SelectedIndexChanged(sender, e);
        }

        /// <summary>
        /// 初始化目录UI
        /// </summary>
        private void InitMenu()
        {
            // Selects distinct directories that own at least one print format in the current
            // subsystem; dirid and dirname feed the menu combo's value and display members.
            string cmdText = @"select distinct b.dirid,dirname from tsysprtformats a,tsysdir b
where a.dirid = b.dirid and subsys = '{0}'";
            cmdText = string.Format(cmdText, EscapeSql(MyAppContext.CurSubSysId.ToString()));
            DataSet ds = InvokerWrapper.SharedInvoke<Common.IBLL.IBLL_SQLHelper>(DataInvokeMode.Web).FillData(cmdText
                , System.Data.CommandType.Text, new DataSet(), "temp");
            if (ds != null && ds.Tables.Count > 0)
            {
                comboMenu.DataSource = ds.Tables[0].DefaultView;
                comboMenu.DisplayMember = "dirname";
                comboMenu.ValueMember = "dirid";
            }
            if (comboMenu.Items.Count > 0)
            {
                comboMenu.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// 填充目标格式
        /// </summary>
        /// <param name="indirid"></param>
        private void InitComboBox(string indirid)
        {
            // Clears the list first so it holds only formats of the newly chosen directory.
            CmxRptTemplet.Items.Clear();
            string cmdText = @"select dirid,fmtname from tsysprtformats
where dirid = '{0}' and fmtname <> '{1}'";
            cmdText = string.Format(cmdText, EscapeSql(indirid), EscapeSql(CurrentModel));
            DataSet ds = InvokerWrapper.SharedInvoke<Common.IBLL.IBLL_SQLHelper>(DataInvokeMode.Web)
                .FillData(cmdText, System.Data.CommandType.Text, new DataSet(), "temp");
            if (ds != null && ds.Tables.Count > 0)
            {
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    DataRow row = ds.Tables[0].Rows[i];
                    CmxRptTemplet.Items.Add(row["fmtname"]);
                }
            }
            if (CmxRptTemplet.Items.Count > 0)
            {
                CmxRptTemplet.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// SQL字符串值转义
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string EscapeSql(string value)
        {
            // Doubles each single quote so the value stays inside the SQL literal, e.g. a'b
            // becomes a''b; null becomes an empty string.
            return value == null ? string.Empty : value.Replace("'", "''");
        }

        /// <summary>
        /// 关闭
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonClose_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// 确定
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            if (CmxRptTemplet.Items.Count == 0)
            {
                MsgBoxHelper.ShowInformation("没有选择.");
                // DialogResult.None keeps the dialog open so the user can choose again.
                this.DialogResult = DialogResult.None;
                return;
            }
            // The selected item is a fmtname value added in InitComboBox.
            ResultText = CmxRptTemplet.SelectedItem.ToString();
            if (ResultText.Length == 0)
            {
                MsgBoxHelper.ShowInformation("没有选择.");
                this.DialogResult = DialogResult.None;
                return;
            }
            // Setting OK here closes the modal dialog, because the OK button itself carries no
            // DialogResult.
            this.DialogResult = DialogResult.OK;
        }

        private void comboMenu_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Returns without touching the format list while the menu is empty or has no selected
            // value.
            if (comboMenu.Items.Count == 0)
                return;

            if (comboMenu.SelectedValue == null)
                return;

            string indirid = comboMenu.SelectedValue.ToString();
            InitComboBox(indirid);
        }
    }
}
