/*
 * Implements IPreformatPrint by forwarding each call to a new PrintExecuter tagged with report
 * type "1" and disposing it when the call returns. Before opening the designer, DirectDesigner
 * first makes sure a template record exists in PrintHelper's cached print data for the directory
 * id and format name. If none exists, it creates an empty record and saves it.
 */
using Belnevan.CommonService;
using System.Data;
using Common.TypedData;
using Common.IBLL;
using Belnevan.UtilityLibrary;

namespace Belnevan.PrinterTool
{
    /// <summary>
    /// 预格式打印服务实现
    /// </summary>
    public class PreformatPrintImpl : IPreformatPrint
    {
        /// <summary>
        /// 报表类型
        /// </summary>
        private const string preformatReportType = "1";

        /// <summary>
        /// 预格式设计器
        /// </summary>
        public void ShowDesigner(DataSet ds, string dirid, string dirname)
        {
            // A fresh executer per call means this service keeps no state between calls.
            using (PrintExecuter pe = new PrintExecuter())
            {
                pe.ShowDesigner(ds, dirid, dirname,preformatReportType);
            }
        }

        /// <summary>
        /// 设计模式打印
        /// </summary>
        public void DirectDesigner(DataSet ds, string dirid, string dirname)
        {
            // Looks up the pair dirid and dirname in the cached list; a miss means no template is
            // registered for this format yet.
            TD_TSysPrtListData.TSysPrtListRow prtRow = PrintHelper.CachedPrintData.TSysPrtList.FindByDirIdFmtName(dirid,dirname);
            if (prtRow == null)
            {
                //新建一个报表模板
                TD_TSysPrtListData tempTD = new TD_TSysPrtListData();
                // Adds one row to each of the two tables, keyed by the same dirid and dirname; the
                // list row gets an empty third value, the preformat report type, and two false
                // flags.
                tempTD.TSysPrtList.AddTSysPrtListRow(dirid, dirname, string.Empty, preformatReportType, false, false);
                tempTD.TSysPrtFormats.AddTSysPrtFormatsRow(dirid, dirname, string.Empty);
                // Saved through the local invoke mode; on success the shared cache is refreshed so
                // later lookups find the new row.
                bool ret = InvokerWrapper.SharedInvoke<IBLL_TD_TSysPrtListData>(DataInvokeMode.Local).SaveData_TSysPrtList_TSysPrtFormats(tempTD);
                if (ret)
                {
                    PrintHelper.RefreshPrintData();
                }
                else
                {
                    // The designer below still opens after this warning.
                    MsgBoxHelper.ShowWarning("新建模板失败，请稍候重试");

                }
            }            
            using (PrintExecuter pe = new PrintExecuter())
            {              
                // Runs whether the row already existed, was just created, or failed to save.
                pe.DesignReport(ds, dirid, dirname);
            }
        }

        /// <summary>
        /// 显示预览打印
        /// </summary>
        public bool ShowPreview(DataSet ds, string dirid)
        {
            using (PrintExecuter pe = new PrintExecuter())
            {
                // DirId is set on the executer as well as passed as an argument, and the returned
                // flag comes straight from the executer; DirectPrint follows the same pattern.
                pe.DirId = dirid;
                return pe.ShowPreview(ds, dirid,preformatReportType);
            }
        }

        /// <summary>
        /// 直接打印
        /// </summary>
        public bool DirectPrint(DataSet ds, string dirid, string dirname, string printerName)
        {
            using (PrintExecuter pe = new PrintExecuter())
            {
                pe.DirId = dirid;
                return pe.DirectPrint(ds, dirid, dirname, preformatReportType, printerName);
            }
        }        
    }
}
