/*
 * Saves several DbUpdateStruction updates as one all-or-nothing unit. DoUpdateDataSet opens a
 * TransactionScope, runs each item's DoUpdate with dbType, and commits only when every item
 * returns a non-negative count.
 */
namespace Belnevan.DatabaseLibrary
{
    using Belnevan.DatabaseLibrary;
    using System.Transactions;

    /// <summary>
    /// 处理数据库事物
    /// </summary>
    public class DatabaseProcessor
    {
        //如果遇到数据库使用差别，在此类发挥作用。将用参数控制针对那些数据库
        public DbProviderType dbType = DbProviderType.SqlServer;
        public DatabaseProcessor()
        {
        }

        /// <summary>
        /// 统一处理相关类的DataSet更新到数据库
        /// </summary>
        /// <param name="dbUpdateStructs">相关类的DataSet中的Table至少有一个具有改变或需要更新的行</param>
        /// <returns></returns>
        public bool DoUpdateDataSet(params /*该字段为一个变长数组*/DbUpdateStruction[] dbUpdateStructs)
        {
            bool result = true;
            // Null or empty input returns false without opening a transaction.
            if (dbUpdateStructs == null || dbUpdateStructs.Length == 0)
                return false;

            TransactionScope s = new TransactionScope();
            try
            {
                foreach (DbUpdateStruction dbu in dbUpdateStructs)
                {
                    int i = dbu.DoUpdate(dbType);
                    // A negative count stops the loop, and the items after it are not run.
                    if (i < 0)
                    {
                        result = false;
                        break;
                    }
                }
                // Without Complete, the Dispose in finally rolls the scope back; an exception from
                // DoUpdate also skips Complete and propagates after the rollback.
                if (result)
                    s.Complete();
            }
            finally
            {
                if (s != null)
                    s.Dispose();
            }

            return result;
        }
    }
}
