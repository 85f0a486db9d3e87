/*
 * Builds a pick list of the concrete print data set classes found in the assemblies named by
 * PrintHelper.PrintDataSchemas and returns the chosen class as a Type. On Load, each schema name
 * is resolved either to an assembly already loaded in the application domain or to a DLL beside
 * the executable. The types in that assembly are filtered, wrapped in PrintItemObject entries, and
 * the first entry is preselected. The OK handler copies the selected entry's ItemType into
 * ResultType and sets DialogResult to OK only when a Type is found, so callers should read
 * ResultType after ShowDialog returns OK.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using Belnevan.UtilityLibrary;
using DevExpress.XtraEditors;

namespace Belnevan.PrinterTool
{
    public partial class DataSelectForm : DevExpress.XtraEditors.XtraForm
    {
        public DataSelectForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Entries appear in schema order, and within each assembly in the order GetTypes returns
        /// the types.
        /// </summary>
        private void DataSelectForm_Load(object sender, EventArgs e)
        {
            List<PrintItemObject> printItems = new List<PrintItemObject>();
            foreach (string asm in PrintHelper.PrintDataSchemas)
            {
                Assembly ass = null;
                Assembly[] assAry = AppDomain.CurrentDomain.GetAssemblies();//当前应用程序域中加载的程序集的列表被返回 
                for (int i = 0; i < assAry.Length; i++)
                {
                    // Matches on a substring of the full display name, so the first loaded
                    // assembly whose name merely contains the schema name wins; a schema X would
                    // also match an assembly named X.Extra.
                    if (assAry[i].FullName.Contains(asm))
                    {
                        ass = assAry[i];
                        break;
                    }
                }

                if (null == ass)
                {
                    // When no loaded assembly matches, it looks for the schema name plus .dll in
                    // the startup folder; if that file is absent, the schema is skipped without
                    // any message.
                    string dllFN = System.IO.Path.Combine(Application.StartupPath, asm + ".dll");
                    if (System.IO.File.Exists(dllFN))
                    {
                        ass = Assembly.LoadFile(dllFN);
                    }
                }

                if (null == ass) continue;
                Type[] aryTyps = ass.GetTypes();//从程序集清单中获取所有类型
                for (int i = 0; i < aryTyps.Length; i++)
                {
                	// IsSubclassOf is false for PrintDataBase itself, so only derived data sets
                	// qualify; abstract types and types whose full name contains PrintDftData are
                	// excluded as well.
                	if (aryTyps[i].IsSubclassOf(typeof(PrintDataBase)))
                    {
                        if (aryTyps[i].ToString().Contains("PrintDftData")) continue;
                        if (aryTyps[i].IsAbstract) continue;

                        PrintItemObject item = new PrintItemObject();
                        // The display text defaults to the class name and is replaced by the Text
                        // of a PrintDataSetAttribute declared directly on the class; inherited
                        // attributes and attribute subclasses are not picked up because of
                        // GetCustomAttributes(false) and the exact type comparison.
                        item.ItemText = aryTyps[i].Name;
                        item.ItemType = aryTyps[i];

                        Object[] objAtts = aryTyps[i].GetCustomAttributes(false);
                        if (null != objAtts)
                        {
                            for (int j = 0; j < objAtts.Length; j++)
                            {
                                if (objAtts[j].GetType() == typeof(PrintDataSetAttribute))
                                {
                                    item.ItemText = ((PrintDataSetAttribute)objAtts[j]).Text;
                                    break;
                                }
                            }
                        }
                        printItems.Add(item);
                    }
                }
            }

            ComBoxPrintDataSet.Items.Clear();
            for (int i = 0; i < printItems.Count; i++)
            {
                ComBoxPrintDataSet.Items.Add(printItems[i]);
            }
            // Preselects the first entry only when at least one type was found; with none, the
            // combo stays empty and OK reports that nothing is selected.
            if (ComBoxPrintDataSet.Items.Count > 0)
            {
                ComBoxPrintDataSet.SelectedIndex = 0;
            }
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
                this.Close();
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            // Setting DialogResult to None keeps the modal dialog open after the message so the
            // user can pick again.
            if (null == ComBoxPrintDataSet.SelectedItem)
            {
                MsgBoxHelper.ShowInformation("没有选择.");
                this.DialogResult = DialogResult.None;
                return;
            }

            // ResultType is reset here, so any value assigned through its setter before the dialog
            // was shown is replaced by the current selection.
            _rstType = null;
            if (ComBoxPrintDataSet.SelectedItem is PrintItemObject)
            {
                PrintItemObject item = (PrintItemObject)ComBoxPrintDataSet.SelectedItem;
                _rstType = item.ItemType;
            }

            if (null == _rstType)
            {
                MsgBoxHelper.ShowInformation("没有选择.");
                this.DialogResult = DialogResult.None;
            }
            else
                this.DialogResult = DialogResult.OK;
        }

        #region Private Data Members
        /// <summary>
        /// Holds the chosen data set type after a successful OK; on Cancel it keeps whatever value
        /// it had before.
        /// </summary>
        private Type _rstType = null;
        public Type ResultType
        {
            get { return _rstType; }
            set { _rstType = value; }
        }
        #endregion
    }
}
