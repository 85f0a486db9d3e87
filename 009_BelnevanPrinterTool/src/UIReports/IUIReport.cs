/*
 * Read-only view of a stored report: its category, name and untyped layout.
 */
namespace Belnevan.PrinterTool.UIReports
{
	public interface IUIReport
	{
		string Category
		{
			get;
		}
		string Name
		{
			get;
		}
		object ReportLayout
		{
			get;
		}
	}
}
