/*
 * Uses the same selection dialog layout as DataSelectForm, but its list holds a single fixed test
 * entry instead of scanned types. ResultType returns the selected PrintItemObject itself rather
 * than a Type. Load fills the combo and preselects its entry; OK stores the selected entry and
 * closes with OK, while an empty selection shows a message and keeps the dialog open.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Belnevan.UtilityLibrary;
using DevExpress.XtraEditors;

namespace Belnevan.PrinterTool
{
    public partial class DataSelectNewForm : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Stays null until OK succeeds; Cancel leaves it unchanged.
        /// </summary>
        private PrintItemObject _rstType = null;
        #region Private Data Members
        public PrintItemObject ResultType
        {
            get { return _rstType; }
            set { _rstType = value; }
        }
        #endregion

        public DataSelectNewForm()
        {
            InitializeComponent();
        }
        private void DataSelectForm_Load(object sender, EventArgs e)
        {
            List<PrintItemObject> printItems = new List<PrintItemObject>();
            // Only ItemText is assigned on this entry, so a caller reading ItemType from
            // ResultType gets whatever PrintItemObject holds by default.
            PrintItemObject item = new PrintItemObject();
            item.ItemText = "测试用";
            printItems.Add(item);
            if (printItems.Count == 0)
            {
                MsgBoxHelper.ShowWarning("初始化打印数据集出错.");
            }
            myComboBox1.Items.Clear();
            for (int i = 0; i < printItems.Count; i++)
            {
                myComboBox1.Items.Add(printItems[i]);
            }
            if (myComboBox1.Items.Count > 0)
            {
                myComboBox1.SelectedIndex = 0;
            }
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
                this.Close();
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            if (null == myComboBox1.SelectedItem)
            {
                MsgBoxHelper.ShowInformation("没有选择.");
                this.DialogResult = DialogResult.None;
                return;
            }

            // Reset before the type check so that a selection which is not a PrintItemObject falls
            // through to the no-selection path below.
            _rstType = null;
            if (myComboBox1.SelectedItem is PrintItemObject)
            {
                PrintItemObject item = (PrintItemObject)myComboBox1.SelectedItem;
                _rstType = item;
            }

            if (null == _rstType)
            {
                MsgBoxHelper.ShowInformation("没有选择.");
                this.DialogResult = DialogResult.None;
            }
            else
                this.DialogResult = DialogResult.OK;
        }
    }
}
