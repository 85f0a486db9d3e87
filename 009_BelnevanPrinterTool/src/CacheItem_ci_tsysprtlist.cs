/*
 * Supplies the cached list of print templates. The parameterless constructor sets the cache key.
 * Refresh fetches every print-list row over HTTP through the shared invoker, merges the rows into
 * a new typed dataset under the list table's name, and returns that dataset.
 */
namespace Belnevan.PrinterTool
{
    using System.IO.IsolatedStorage;
    using System.Xml.Serialization;
    using Common.IBLL;
    using Common.TypedData;
    using Belnevan.CommonService;

    /// <summary>
    /// 报表缓存
    /// </summary>
    public class CacheItem_ci_tsysprtlist : MyCacheItem
    {
        public const string CacheKey = "ci_tsysprtlist";

        public CacheItem_ci_tsysprtlist()
        {
            this.Key = CacheKey;
        }

        public override object Refresh()
        {
            var response = InvokerWrapper.SharedInvoke<IBLL_TD_TSysPrtListData>(DataInvokeMode.Http).GetDataAll_TSysPrtList();
            var typedData = new TD_TSysPrtListData();
            typedData.MyMerge(typedData.TSysPrtList.TableName, response);

            return typedData;
        }
    }
}
