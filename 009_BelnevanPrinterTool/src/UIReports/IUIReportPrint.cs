/*
 * Contract for printing or previewing a stored report with a data source, with or without a named
 * printer.
 */
namespace Belnevan.PrinterTool.UIReports
{
	public interface IUIReportPrint
	{
		bool Print(IUIReport report, object dataSource);
		bool Print(IUIReport report, object dataSource, string printer);
		bool Preview(IUIReport report, object dataSource);
		bool Preview(IUIReport report, object dataSource, string printer);
	}
}
