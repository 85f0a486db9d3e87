/*
 * Prints, previews and designs document reports built with DevExpress XtraReports. Each public
 * entry point first records the data set and document id in CurDataSource and DirId. For printing,
 * it picks a template from the cached print list by document id and report type, then fetches the
 * template through the persistence provider. DirectPrintCore hands the template to
 * PostProcessReport, which either binds the data to the report or spreads it across the report's
 * subreports, and then prints. Once printing ends, the EndPrint handler reads the stored id and
 * the data set's key and writes a print log. Because of this, the stored state must still describe
 * the printed document when printing finishes.
 */
namespace Belnevan.PrinterTool
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Windows.Forms;
    using Common.TypedData;
    using DevExpress.XtraReports.UI;
    using Belnevan.CommonService;
    using Belnevan.PrinterTool.UIReports;
    using Belnevan.UtilityLibrary;
    using Unity;

    /// <summary>
    /// 打开打印预览窗口。
    /// </summary>
    public class PrintExecuter : IDisposable
    {
        #region member

        /// <summary>
        /// With no data source and an empty DirId, the EndPrint handler writes no log until a later
        /// call sets these values.
        /// </summary>
        public PrintExecuter()
        {
            this.CurDataSource = null;
            this.DirId = string.Empty;
        }

        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="inDs">数据源</param>
        /// <param name="inDirId">单据的ID</param>
        public PrintExecuter(DataSet inDs, string inDirId)
        {
            this.CurDataSource = inDs;
            this.DirId = inDirId;
        }

        #endregion member

        #region property

        /// <summary>
        /// 数据集
        /// </summary>
        public DataSet CurDataSource
        {
            get;
            set;
        }

        /// <summary>
        /// 打印单据的Id
        /// </summary>
        public string DirId
        {
            get;
            set;
        }

        #endregion property

        #region method

        /// <summary>
        /// Reads _SYS_KEYID from the first row of the "_SYS_" table. It returns an empty string
        /// when the data set is null, has no tables, lacks that table, or the table has no rows; a
        /// DBNull value also converts to an empty string.
        /// </summary>
        public string GetKeyId()
        {
            if (null == this.CurDataSource || 0 == this.CurDataSource.Tables.Count)
            {
                return string.Empty;
            }

            DataTable dataTable = this.CurDataSource.Tables["_SYS_"];
            if (null == dataTable || 0 == dataTable.Rows.Count)
            {
                return string.Empty;
            }

            DataRow dataRow = dataTable.Rows[0];
            string keyId = Convert.ToString(dataRow["_SYS_KEYID"]);

            return keyId;
        }

        #endregion method

        /// <summary>
        /// Nothing is released here; the class holds no disposable fields.
        /// </summary>
        public void Dispose()
        {
        }

        /// <summary>
        /// Resolved from the application container on every access rather than stored.
        /// </summary>
        public IUIReportPersistenceProvider UIReportPersistenceProvider
        {
            get
            {
                var provider = MyAppContext.MainAppContainer.Resolve<IUIReportPersistenceProvider>();

                return provider;
            }
        }

        /// <summary>
        /// 显示单据打印预览
        /// </summary>
        /// <param name="ds">单据的DataSet对象</param>
        /// <returns>成功或失败</returns>
        public bool ShowPreview(DataSet ds, string dirid, string reportType)
        {
            return ShowPreview(ds, dirid, reportType, "");
        }


        /// <summary>
        /// Stores the data and id for later print logging, then opens the preview. It returns true
        /// whatever happens in the preview.
        /// </summary>
        public bool ShowPreview(DataSet ds, string dirid, string reportType, string printerName)
        {
            CurDataSource = ds;
            this.DirId = dirid;

            PrintPreviewForm.ShowPreview(ds, dirid, reportType, printerName);

            return true;
        }

        /// <summary>
        /// 打开单据模版设计器。
        /// </summary>
        /// <param name="ds">作为范例的数据源</param>
        /// <param name="dirid">单据Id</param>
        /// <param name="dirname">单据名称</param>
        /// <returns>成功或失败</returns>
        public bool ShowDesigner(DataSet ds, string dirid, string dirname, string reportType)
        {
            // The state is stored before the designer opens, so a print started from this executer
            // can be logged against this document.
            CurDataSource = ds;
            this.DirId = dirid;
            ReportTempletManager.ShowDesign(ds, dirid, dirname, reportType);
            return true;
        }

        /// <summary>
        /// 直接打印,默认参数tiphead
        /// </summary>
        /// <param name="ds"></param>
        /// <param name="dirid"></param>
        /// <returns></returns>
        public bool DirectPrint(DataSet ds, string dirid, string reportType)
        {
            // Prints the template flagged as default for this id and report type to the
            // application's bill printer. If no default exists, DirectPrintCore warns and returns
            // false.
            CurDataSource = ds;
            this.DirId = dirid;

            // get default report
            var rptobj = GetCurrentTemplate(dirid, reportType);

            return DirectPrintCore(rptobj, ds, dirid, reportType, MyAppContext.BillPrinter);
        }

        /// <summary>
        /// Chooses a template by how many cached rows match the category and report type
        /// (case-insensitive). With none, it warns and returns false. With exactly one, it prints
        /// that row's template whether or not it is flagged default. With several, it prints the
        /// first default-flagged row, or opens the preview so the user can choose.
        /// </summary>
        public bool DirectPrint(object dataSource, string category, string name, string reportType, string printerName)
        {
            CurDataSource = dataSource as DataSet;
            this.DirId = category;

            // select reports
            var rawRows = PrintHelper.CachedPrintData.TSysPrtList.Where(rawRow => rawRow.DirId.Equals(category, StringComparison.OrdinalIgnoreCase) && rawRow.ReportType.Equals(reportType, StringComparison.OrdinalIgnoreCase)).ToArray();
             
            if (rawRows.Length == 0)
            {
                // direct print default report
                return DirectPrintCore(null, dataSource, category, reportType, printerName);
            }
            else if (rawRows.Length == 1)
            {
                // direct print specified report
                name = rawRows[0].FmtName;
                var rptobj = UIReportPersistenceProvider.FetchReport(category, name);

                return DirectPrintCore(rptobj, dataSource, category, reportType, printerName);
            }
            else
            {
                // Only the IsDefault flag decides here; if several matching rows are flagged, the
                // first in list order wins.
                var rawRow = rawRows.FirstOrDefault(rawRow2 => rawRow2.IsDefault);
                if (rawRow != null)
                {
                    // direct print default report
                    name = rawRow.FmtName;
                    var rptobj = UIReportPersistenceProvider.FetchReport(category, name);

                    return DirectPrintCore(rptobj, dataSource, category, reportType, printerName);
                }
                else
                {
                    // specify report
                    PrintPreviewForm.ShowPreview(CurDataSource, DirId, reportType, printerName);
                    return true;
                }
            }
        }

        /// <summary>
        /// Returns null when no default-flagged row matches both the id and the report type;
        /// otherwise fetches by that row's DirId and FmtName.
        /// </summary>
        private XtraReport GetFirtOrDefaultTemplate(string dirid, string reportType)
        {
            var rawRow = PrintHelper.CachedPrintData.TSysPrtList.FirstOrDefault(rawRow2 => rawRow2.IsDefault && rawRow2.DirId.Equals(dirid, StringComparison.OrdinalIgnoreCase) && rawRow2.ReportType.Equals(reportType, StringComparison.OrdinalIgnoreCase));
            if (rawRow == null)
            {
                return null;
            }

            var rptobj = UIReportPersistenceProvider.FetchReport(rawRow.DirId, rawRow.FmtName);

            return rptobj;
        }

        /// <summary>
        /// 打开报表设计器
        /// </summary>
        /// <param name="dataSource"></param>
        /// <param name="category"></param>
        /// <param name="name"></param>
        public void DesignReport(object dataSource, string category, string name)
        {
            CurDataSource = dataSource as DataSet;
            this.DirId = "";

            // A form shown with ShowDialog is not disposed when it closes, so it is disposed
            // explicitly once the modal call returns.
            var dlg = new ReportDesignForm();
            dlg.InitOpenReport(category, name, dataSource);
            dlg.WindowState = FormWindowState.Maximized;
            dlg.ShowDialog();
            dlg.Dispose();
        }

        /// <summary>
        /// 直接打印
        /// </summary>
        /// <param name="xrReport"></param>
        /// <returns></returns>
        internal bool DirectPrintCore(XtraReport xrReport, string reportType, string printerName)
        {
            // Margin warnings are turned off on both the report and its printing system so that
            // printing goes ahead without the margins prompt.
            xrReport.ShowPrintMarginsWarning = false;
            if (xrReport.PrintingSystem != null)
            {
                xrReport.PrintingSystem.ShowMarginsWarning = false;
            }

            xrReport.Watermark.ShowBehind = true;
            // A failed print is shown to the user and returns false.
            try
            {
                // A null or empty printer name sends the job to the default printer.
                if (!string.IsNullOrEmpty(printerName))
                {
                    xrReport.Print(printerName);
                }
                else
                {
                    xrReport.Print();
                }
            }
            catch (Exception ex)
            {
                MsgBoxHelper.ShowWarning(ex.Message);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Gathers the XRSubreport controls of every detail band. When there are any and the data
        /// is a DataSet, it deals the rows of the first table out round-robin. Subreports are
        /// ordered by descending Index, and the i-th gets rows where row % count == i. For example,
        /// with 2 subreports and 5 rows, the highest-Index subreport gets rows 0, 2 and 4, and the
        /// other gets rows 1 and 3. Otherwise the main report binds straight to the data.
        /// </summary>
        internal void PostProcessReport(string inDir, XtraReport inXR, object inDS)
        {
            List<XRSubreport> aryRpt = new List<XRSubreport>();
            for (int i = 0; i < inXR.Bands.Count; ++i)
            {
                if (inXR.Bands[i] is DetailBand)
                {
                    DetailBand db = (DetailBand)inXR.Bands[i];
                    for (int ix = db.Controls.Count - 1; ix >= 0; --ix)
                    {
                        if (db.Controls[ix] is XRSubreport)
                        {
                            XRSubreport subxr = (XRSubreport)db.Controls[ix];
                            aryRpt.Add(subxr);
                        }
                    }
                }
            }

            int iCountOfSubRpt = aryRpt.Count;
            if (iCountOfSubRpt > 0 && inDS is DataSet)
            {
                // The subreport template name comes from the report's Tag when it is set, and
                // otherwise defaults to this fixed name.
                string keyReportName = "条码打印";
                if (null != inXR.Tag)
                {
                    keyReportName = inXR.Tag.ToString();
                }

                DataSet ds = (DataSet)inDS;
                int i = 0;
                foreach (var subRpt in aryRpt.OrderByDescending(subRpt => subRpt.Index))
                {
                    // Clone copies only the schema, so each subreport starts from an empty table
                    // and receives just its share of the rows.
                    var newDs = ds.Clone();
                    for (int ix = 0; ix < ds.Tables[0].Rows.Count; ++ix)
                    {
                        if (ix % iCountOfSubRpt == i)
                        {
                            newDs.Tables[0].ImportRow(ds.Tables[0].Rows[ix]);
                        }
                    }

                    // The template is fetched once per subreport. If the fetch returns null, that
                    // subreport keeps its existing source and its rows are not printed through it.
                    var xt = PrintHelper.UIReportPersistenceProvider.FetchReport(inDir, keyReportName);
                    if (null != xt)
                    {
                        xt.DataSource = newDs;
                        subRpt.ReportSource = xt;
                    }

                    ++i;
                }
            }
            else
            {
                inXR.DataSource = inDS;
            }
        }

        /// <summary>
        /// 打印。
        /// </summary>
        /// <param name="rptobj"></param>
        /// <param name="ds"></param>
        /// <param name="dirid"></param>
        /// <param name="reportType"></param>
        /// <returns></returns>
        private bool DirectPrintCore(XtraReport rptobj, object ds, string dirid, string reportType, string printerName)
        {
            // Without a template, nothing is printed. The warning asks the user to set a default
            // template when reportType is "0", and to configure an overlay template for any other
            // type.
            if (null == rptobj)
            {
                string msg = reportType == "0" ? "取模板失败，请先配置并指定默认模板。" : "取模板失败，请配置套打模板。";
                MsgBoxHelper.ShowWarning(msg);
                return false;
            }

            PostProcessReport(dirid, rptobj, ds);

            if (null != rptobj)
            {
                // Subscribes the logging handler before printing. The handler reads DirId and
                // CurDataSource when printing ends, not at this point.
                rptobj.PrintingSystem.EndPrint += this.PrintingSystem_EndPrint;
            }

            return DirectPrintCore(rptobj, reportType, printerName);
        }

        private void PrintingSystem_EndPrint(object sender, EventArgs e)
        {
            // No log is written without a document id or a key id from the data set.
            if (string.IsNullOrEmpty(DirId))
            {
                return;
            }

            string keyId = GetKeyId();
            if (string.IsNullOrEmpty(keyId))
            {
                return;
            }

            // The log entry is written with an empty authorization value.
            var printAuth = string.Empty;

            PrintLogHelper.DoInsert(DirId, keyId, printAuth);
        }

        /// <summary>
        /// Takes the first cached row that is flagged default and matches both the id and the
        /// report type (case-insensitive), then fetches that row's template. It returns null when
        /// no row matches.
        /// </summary>
        private XtraReport GetCurrentTemplate(string dirid, string reportType)
        {
            var rawRow = PrintHelper.CachedPrintData.TSysPrtList.FirstOrDefault(rawRow2 => rawRow2.IsDefault && rawRow2.DirId.Equals(dirid, StringComparison.OrdinalIgnoreCase) && rawRow2.ReportType.Equals(reportType, StringComparison.OrdinalIgnoreCase));
            if (rawRow == null)
            {
                return null;
            }

            var rptobj = UIReportPersistenceProvider.FetchReport(rawRow.DirId, rawRow.FmtName);

            return rptobj;
        }
    }
}
