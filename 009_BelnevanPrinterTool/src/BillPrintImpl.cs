/*
 * Each call creates its own PrintExecuter, passes the data set and directory id to it with report
 * type "0", and disposes it before returning, so no executer is kept between calls.
 */
using Belnevan.CommonService;
using System.Data;
namespace Belnevan.PrinterTool
{
	public class BillPrintImpl : IBillPrint
	{
		private const string BillReportType = "0";
		public void ShowDesigner(DataSet ds, string dirid, string dirname)
		{
			using (PrintExecuter printExecuter = new PrintExecuter())
			{
				printExecuter.ShowDesigner(ds, dirid, dirname, "0");
			}
		}
		public bool ShowPreview(DataSet ds, string dirid)
		{
			bool result;
			using (PrintExecuter printExecuter = new PrintExecuter())
			{
				// The result is stored inside the using block and returned after it, so the
				// executer is disposed before the caller gets the value.
				result = printExecuter.ShowPreview(ds, dirid, "0");
			}
			return result;
		}
		public bool DirectPrint(DataSet ds, string dirid)
		{
			bool result;
			using (PrintExecuter printExecuter = new PrintExecuter())
			{
				result = printExecuter.DirectPrint(ds, dirid, "0");
			}
			return result;
		}
	}
}
