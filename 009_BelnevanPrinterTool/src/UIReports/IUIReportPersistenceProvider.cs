/*
 * Contract for getting, listing, saving and deleting report layouts by category and name, and for
 * converting an XtraReport to and from an untyped layout object.
 */
using System.Collections.Generic;
using DevExpress.XtraReports.UI;
namespace Belnevan.PrinterTool.UIReports
{
	public interface IUIReportPersistenceProvider
	{
		IUIReport GetReport(string category, string name);
		IList<IUIReport> GetReports(string category);
		bool SaveReport(IUIReport report);
		bool DeleteReport(IUIReport report);
		object Encode(XtraReport xtralReport);
		XtraReport Decode(object reportLayout);
	}
}
