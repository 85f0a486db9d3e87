/*
 * Stores report layouts as text in the TSysPrtFormats table, keyed by DirId (category) and FmtName
 * (name). GetReport reads PrtFileContent with a scalar query and wraps the text in a UTF-8
 * MemoryStream. SaveReport reads a layout stream back into UTF-8 text and writes it through the
 * typed data set. Encode and Decode convert between an XtraReport and that stream, and listing and
 * deleting are not supported.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using Belnevan.CommonService;
using DevExpress.XtraReports.UI;
using Common.IBLL;
using Common.TypedData;
namespace Belnevan.PrinterTool.UIReports
{
	public class DBUIReportPersistenceProvider : IUIReportPersistenceProvider
	{
		/// <summary>
		/// {0} takes the category and {1} takes the name, and both are escaped before they are
		/// inserted.
		/// </summary>
		private const string FetchReportFormat = "select PrtFileContent from TSysPrtFormats where DirId ='{0}' and FmtName='{1}'";
		public DBUIReportPersistenceProvider()
		{
		}
		public IUIReport GetReport(string category, string name)
		{
			// Escaping doubles each quote, so a category a'b becomes a''b inside the literal.
			string cmdSQL = string.Format(DBUIReportPersistenceProvider.FetchReportFormat, DBUIReportPersistenceProvider.EscapeSqlLiteral(category), DBUIReportPersistenceProvider.EscapeSqlLiteral(name));
			object layoutObj = InvokerWrapper.SharedInvoke<IBLL_SQLHelper>(DataInvokeMode.Local).ExecuteScalar(cmdSQL, CommandType.Text);
			Stream stream = this.EncodeCore(layoutObj);
			IUIReport result;
			// A null or empty column value gives null, which callers treat as "no stored report".
			if (stream == null)
			{
				result = null;
			}
			else
			{
				result = new CommonUIReport
				{
					Category = category,
					Name = name,
					ReportLayout = stream
				};
			}
			return result;
		}
		public IList<IUIReport> GetReports(string category)
		{
			// Listing reports always throws NotSupportedException.
			throw new NotSupportedException();
		}
		public bool SaveReport(IUIReport report)
		{
			TD_TSysPrtListData data = new TD_TSysPrtListData();
			// Only one row is added, so index 0 in the next steps is that row.
			data.TSysPrtFormats.AddTSysPrtFormatsRow(report.Category, report.Name, this.DecodeCore(report.ReportLayout));
			data.TSysPrtFormats.AcceptChanges();
			// AcceptChanges followed by SetModified makes the row Modified instead of Added, so
			// the save sees a change to an existing row.
			data.TSysPrtFormats[0].SetModified();
			bool result = InvokerWrapper.SharedInvoke<IBLL_TD_TSysPrtListData>(DataInvokeMode.Local).SaveData_TSysPrtFormats(data);
			return result;
		}
		public bool DeleteReport(IUIReport report)
		{
			throw new NotSupportedException();
		}
		public object Encode(XtraReport xtralReport)
		{
			MemoryStream memoryStream = new MemoryStream();
			xtralReport.SaveLayout(memoryStream);
			// The stream is rewound so that a later read starts at the first byte of the layout.
			memoryStream.Position = 0L;
			return memoryStream;
		}
		public XtraReport Decode(object reportLayout)
		{
			XtraReport xtraReport = new XtraReport();
			// A null layout gives a blank report instead of an error.
			if (reportLayout != null)
			{
				xtraReport.LoadLayout((Stream)reportLayout);
			}
			return xtraReport;
		}
		private Stream EncodeCore(object stringLayout)
		{
			Stream result;
			if (stringLayout == null)
			{
				result = null;
			}
			else
			{
				string text = stringLayout.ToString();
				if (string.IsNullOrEmpty(text))
				{
					result = null;
				}
				else
				{
					byte[] bytes = System.Text.Encoding.UTF8.GetBytes(text);
					result = new MemoryStream(bytes);
				}
			}
			return result;
		}
		private string DecodeCore(object streamLayout)
		{
			string result;
			if (streamLayout == null)
			{
				result = string.Empty;
			}
			else
			{
				Stream stream = (Stream)streamLayout;
				// The stream's bytes are read and decoded as UTF-8, which matches the encoding
				// GetReport uses.
				byte[] buffer = stream.ReadFully();
				string @string = System.Text.Encoding.UTF8.GetString(buffer);
				result = @string;
			}
			return result;
		}
		private static string EscapeSqlLiteral(string value)
		{
			// Null is returned as it is, and each single quote is doubled.
			return value == null ? null : value.Replace("'", "''");
		}
	}
}
