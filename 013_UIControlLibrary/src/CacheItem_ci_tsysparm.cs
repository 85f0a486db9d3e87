namespace UIControlLibrary
{
    using System.Data;
    using Common.IBLL;
    using Belnevan.CommonService;
    using WMS.TypedData;

    /// <summary>
    /// 系统参数缓存
    /// </summary>
    public class CacheItem_ci_tsysparm : MyCacheItem
    {
        public const string CacheKey = "ci_tsysparm";

        public CacheItem_ci_tsysparm()
        {
            this.Key = CacheKey;
        }

        /// <summary>
        /// Loads every parameter row into a new typed set, so each refresh returns the whole table.
        /// </summary>
        public override object Refresh()
        {
            var typedData = new TD_TSysParmData();
            InvokerWrapper.SharedInvoke<IBLL_SQLHelper>(DataInvokeMode.Http).FillData("select CmpyId, ParmId, ParmValue from TSysParm",
                CommandType.Text, typedData, typedData.TSysParm.TableName);

            return typedData;
        }
    }
}
