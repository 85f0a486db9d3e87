/*
 * Implements IBLL_SQLHelper by passing each call unchanged to the static DirectDbHelper. Every
 * call therefore runs on the database that DBSharedConfig set up at startup.
 */
using System.Data;
using Belnevan.DatabaseLibrary;
using Common.IBLL;

namespace ClientMain
{
    /// <summary>
    /// IBLL_SQLHelper on the program's database (DirectDbHelper).
    /// </summary>
    public class BLL_SQLHelper : IBLL_SQLHelper
    {
        public bool ExecuteBatchNonQuery(params string[] sqlList)
        {
            return DirectDbHelper.ExecuteBatchNonQuery(sqlList);
        }

        public object ExecuteScalar(string cmdText, CommandType cmdType)
        {
            return DirectDbHelper.ExecuteScalar(cmdText, cmdType);
        }

        public DataSet FillData(string cmdText, CommandType cmdType, DataSet data, string tableName)
        {
            // Fills the named table of the given DataSet and returns what DirectDbHelper returns.
            return DirectDbHelper.FillData(cmdText, cmdType, data, tableName);
        }
    }
}
