/*
 * Keeps a static set of schema keys, which the static constructor fills with two names, and gives
 * access to report storage and cached print-list data. The provider is read from a new
 * PrintExecuter on every access, and the cached data and its refresh share the cache key
 * "ci_tsysprtlist".
 */
using System.Collections.Generic;
using DevExpress.XtraReports.UI;
using Common.TypedData;
using Belnevan.CommonService;
using Belnevan.PrinterTool.UIReports;
namespace Belnevan.PrinterTool
{
	public static class PrintHelper
	{
		internal static HashSet<string> PrintDataSchemas;
		public static IUIReportPersistenceProvider UIReportPersistenceProvider
		{
			get
			{
				IUIReportPersistenceProvider uIReportPersistenceProvider;
				// A new executer is created and disposed on every read of this property, and only
				// the provider object it returns is kept.
				using (PrintExecuter printExecuter = new PrintExecuter())
				{
					uIReportPersistenceProvider = printExecuter.UIReportPersistenceProvider;
				}
				return uIReportPersistenceProvider;
			}
		}
		static PrintHelper()
		{
			PrintHelper.PrintDataSchemas = new HashSet<string>();
			PrintHelper.AddListData("Belnevan.PrinterDataModule");
			PrintHelper.AddListData("Belnevan.PrinterTool");
		}
		internal static void RefreshPrintData()
		{
			CacheInitHelper.RefreshItemByKey("ci_tsysprtlist");
		}
		internal static TD_TSysPrtListData CachedPrintData
		{
			get
			{
				// The data comes from the shared cache, so call RefreshPrintData first if the
				// cached entry should be reloaded.
				TD_TSysPrtListData data = CacheHelper.GetData<TD_TSysPrtListData>("ci_tsysprtlist");
				return data;
			}
		}
		public static void ClearListData()
		{
			PrintHelper.PrintDataSchemas.Clear();
		}
		public static void AddListData(string key)
		{
			// A key that is already present is left as it is, so adding the same key twice keeps
			// one entry.
			if (PrintHelper.PrintDataSchemas.Contains(key))
			{
				return;
			}
			PrintHelper.PrintDataSchemas.Add(key);
		}
		public static void RemoveListData(string key)
		{
			// Removing a key that is not present does nothing.
			if (PrintHelper.PrintDataSchemas.Contains(key))
			{
				PrintHelper.PrintDataSchemas.Remove(key);
			}
		}
	}
}
