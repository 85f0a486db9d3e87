/*
 * Asks the database for the parameter list of a stored procedure, using the provider factory of
 * the configured database type and the configured connection string. The connection is opened only
 * for the derivation and is disposed afterwards. A failure is logged together with the procedure
 * name.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.Odbc;
using System.Data.OleDb;
using System.Data.OracleClient;
using System.Data.SqlClient;
using Belnevan.CommonService;

namespace Belnevan.DatabaseLibrary
{
    /// <summary>
    /// 存储过程辅助
    /// </summary>
    public class DirectDbRun
    {
        /// <summary>
        /// 取得存储过程的参数（由当前数据库类型的提供程序从数据库推导），失败时为 null
        /// </summary>
        public static void MakeProcParams(string procName, out DbParameter[] parms)
        {
            // Assigned first so the out parameter is set on every path, including a failed open.
            parms = null;
            using (DbConnection conn = MyDbProviderManager.GetDbProviderFactory(DBSharedConfig.CurrentDbType).CreateConnection())
            {
                conn.ConnectionString = DBSharedConfig.CurrentDbString;
                DbCommand cmd = conn.CreateCommand();
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandText = procName;
                try
                {
                    conn.Open();
                    // For SQL Server the derived list also holds the return-value parameter. A
                    // command of none of these four types keeps its empty collection, which yields
                    // an empty array rather than null.
                    if (cmd is SqlCommand) SqlCommandBuilder.DeriveParameters((SqlCommand)cmd);
                    else if (cmd is OdbcCommand) OdbcCommandBuilder.DeriveParameters((OdbcCommand)cmd);
                    else if (cmd is OleDbCommand) OleDbCommandBuilder.DeriveParameters((OleDbCommand)cmd);
                    else if (cmd is OracleCommand) OracleCommandBuilder.DeriveParameters((OracleCommand)cmd);

                    parms = new DbParameter[cmd.Parameters.Count];
                    cmd.Parameters.CopyTo(parms, 0);
                    // 参数移出本命令，才能加入执行用的命令
                    cmd.Parameters.Clear();
                }
                catch (Exception e)
                {
                    LogHelper.RunLogger(e.Message, e, procName);
                }
            }
        }
    }
}
