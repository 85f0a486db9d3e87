/*
 * Plain IUIReport holder whose Category, Name and ReportLayout are simple get/set properties over
 * the fields below, with no validation.
 */
namespace Belnevan.PrinterTool.UIReports
{
    /// <summary>
    /// 将报表信息封装成IUIReport对象，以便于打印处理
    /// </summary>
    internal class CommonUIReport : IUIReport
    {
        #region [add property]
        private string _category;
        private string _name;
        private object _reportLayout = null;
        #endregion

        #region [construct ]
        public CommonUIReport()
        { }
        #endregion

        #region IUIReport 成员

        public string Category
        {
            get { return _category; }
            set { _category = value; }
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// Untyped and starts null; consumers must cast it back to whatever layout type was stored.
        /// </summary>
        public object ReportLayout
        {
            get { return _reportLayout; }
            set { _reportLayout = value; }
        }

        #endregion
    }
}
