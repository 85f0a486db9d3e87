/*
 * Adds FetchReport to any persistence provider. It checks its arguments, looks the report up, and
 * decodes the layout. It returns null when nothing is stored, instead of the blank report that
 * Decode gives for a null layout.
 */
using System;
using DevExpress.XtraReports.UI;
namespace Belnevan.PrinterTool.UIReports
{
	public static class UIReportPersistenceProviderExtension
	{
		public static XtraReport FetchReport(this IUIReportPersistenceProvider provider, string category, string name)
		{
			if (provider == null)
			{
				throw new ArgumentNullException("provider");
			}
			if (string.IsNullOrEmpty(category) || string.IsNullOrEmpty(name))
			{
				// When both values are empty, the exception names "category".
				throw new ArgumentNullException(string.IsNullOrEmpty(category) ? "category" : "name");
			}
			IUIReport report = provider.GetReport(category, name);
			XtraReport result;
			if (report == null)
			{
				result = null;
			}
			else
			{
				XtraReport xtraReport = provider.Decode(report.ReportLayout);
				result = xtraReport;
			}
			return result;
		}
	}
}
