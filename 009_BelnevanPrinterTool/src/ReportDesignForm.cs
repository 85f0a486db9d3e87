/*
 * A report designer form that opens a stored layout by category and name, binds a data source to
 * it, and writes changed layouts back through the shared persistence provider. InitOpenReport must
 * be called first, because it checks and stores the three values that LoadReport and SaveReport
 * read. When no layout is stored, a blank report is opened, so saving it creates the entry.
 */
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.UserDesigner;
using Belnevan.PrinterTool.UIReports;
using Belnevan.UtilityLibrary;
using System;
namespace Belnevan.PrinterTool
{
	public class ReportDesignForm : ReportDesignBase
	{
		private string fReportCategory
		{
			get;
			set;
		}
		private string fReportName
		{
			get;
			set;
		}
		private object fDataSource
		{
			get;
			set;
		}
		public ReportDesignForm()
		{
		}
		private void LoadReport()
		{
			// This guard throws if it is reached before InitOpenReport has set all three fields.
			if (this.fDataSource == null || this.fReportCategory == null || this.fReportName == null)
			{
				throw new System.InvalidOperationException("不满足操作先决条件:(");
			}
			IUIReport report = PrintHelper.UIReportPersistenceProvider.GetReport(this.fReportCategory, this.fReportName);
			XtraReport xtraReport = null;
			// If the provider finds no stored layout, a new empty report is designed instead.
			if (report == null)
			{
				xtraReport = new XtraReport();
			}
			else
			{
				xtraReport = PrintHelper.UIReportPersistenceProvider.Decode(report.ReportLayout);
			}
			xtraReport.DataSource = this.fDataSource;
			this.OpenReport(xtraReport);
		}
		public void InitOpenReport(string category, string name, object dataSource)
		{
			if (string.IsNullOrEmpty(category) || string.IsNullOrEmpty(name))
			{
				// When both values are empty, the exception names "category", because that check
				// comes first.
				throw new System.ArgumentNullException(string.IsNullOrEmpty(category) ? "category" : "name");
			}
			if (dataSource == null)
			{
				throw new System.ArgumentNullException("dataSource");
			}
			this.fReportCategory = category;
			this.fReportName = name;
			this.fDataSource = dataSource;
			this.LoadReport();
		}
		protected override void SaveReport(XtraReport xtraReport)
		{
			// An unchanged report is not saved, and no message is shown.
			if (this.ActiveXRDesignPanel.ReportState == ReportState.Changed)
			{
				if (PrintHelper.UIReportPersistenceProvider.SaveReport(new CommonUIReport
				{
					Category = this.fReportCategory,
					Name = this.fReportName,
					ReportLayout = PrintHelper.UIReportPersistenceProvider.Encode(xtraReport)
				}))
				{
					// The state is set to Saved only on success, so after a failed save the report
					// stays Changed and can be saved again.
					this.ActiveXRDesignPanel.ReportState = ReportState.Saved;
					MsgBoxHelper.ShowInformation("保存成功。");
				}
				else
				{
					MsgBoxHelper.ShowWarning("保存失败。");
				}
			}
		}
	}
}
