/*
 * Runs SQL against a database chosen by provider type, each call opening its own connection from
 * the factory that MyDbProviderManager returns for DbType and closing it before returning, except
 * the reader, which keeps its connection open. The connection string, command timeout and provider
 * type are fields: they are read from DBSharedConfig or the constructor arguments, can be changed
 * through properties, and are read again on every call. Non-query and scalar calls run in a
 * transaction, while fills and readers do not. Errors are logged through LogHelper rather than
 * thrown, and each method then returns a failure value: -1, false, null, or the untouched
 * container passed in.
 */
using System;
using System.Data.Common;
using System.Data;
using Belnevan.CommonService;

namespace Belnevan.DatabaseLibrary
{
    /// <summary>
    /// 底层数据组件
    /// </summary>
    public class DirectDbManger
    {
        private string ConnString = string.Empty;
        /// <summary>
        /// Only an initial value: both constructors overwrite it.
        /// </summary>
        private int CmdTimeOut = 600;                //sql执行超时时间, 单位为秒
        /// <summary>
        /// Kept as SqlServer when the custom constructor gets an undefined provider value.
        /// </summary>
        private DbProviderType DbType = DbProviderType.SqlServer;

        /// <summary>
        /// 构造(默认参数构造函数)
        /// </summary>
        public DirectDbManger()
        {
            // The values are copied once, so later changes to DBSharedConfig do not reach an
            // instance that already exists; use the properties instead.
            ConnString = DBSharedConfig.CurrentDbString;
            CmdTimeOut = DBSharedConfig.CurrentCmdTimeout;
            DbType = DBSharedConfig.CurrentDbType;
        }

        /// <summary>
        /// 构造(自定义参数构造函数)
        /// </summary>
        public DirectDbManger(string connectionString, int commandTimeout, DbProviderType providerType)
        {
            ConnString = connectionString;
            CmdTimeOut = commandTimeout;
            // An undefined value, such as (DbProviderType)99, fails this check and leaves DbType
            // at its SqlServer default instead of throwing.
            if (Enum.IsDefined(typeof(DbProviderType), providerType))
            {
                DbType = providerType;
            }
        }
        
        #region Execute...
        public int ExecuteNonQueryInt(string cmdtext, CommandType cmdtype)
        {
            // The null literal binds to the params array itself, and SetParameter treats a null
            // array as no parameters.
            return ExecuteNonQueryInt(cmdtext, cmdtype, null);
        }

        public int ExecuteNonQueryInt(string cmdtext, CommandType cmdtype, params DbParameter[] parms)
        {
            // -1 is the failure marker returned to callers and tested by ExecuteNonQuery.
            int res = -1;
            using (DbConnection conn = MyDbProviderManager.GetDbProviderFactory(DbType).CreateConnection())
            {
                conn.ConnectionString = ConnString;
                // Creating the command from conn binds it to this connection, so no separate
                // Connection assignment is needed.
                DbCommand cmd = conn.CreateCommand();
                cmd.CommandTimeout = CmdTimeOut;
                cmd.CommandType = cmdtype;
                cmd.CommandText = cmdtext;
                SetParameter(cmd, parms);

                // Left null until BeginTransaction succeeds, so the catch block can tell whether
                // there is anything to roll back.
                DbTransaction trans = null;
                try
                {
                    conn.Open();
                    // The statement runs in its own transaction, and its row count is kept only if
                    // Commit succeeds.
                    trans = conn.BeginTransaction();
                    cmd.Transaction = trans;
                    res = cmd.ExecuteNonQuery();
                    trans.Commit();
                }
                catch(Exception e)
                {
                    // If Open or BeginTransaction threw, trans is still null and there is nothing
                    // to roll back.
                    if (null != trans)
                    {
                        trans.Rollback();
                    }
                    // Reset because ExecuteNonQuery may already have stored a count before Commit
                    // threw.
                    res = -1;
                    // The exception is logged with the command text and not rethrown, so -1 is the
                    // caller's only sign of failure.
                    LogHelper.RunLogger(e.Message, e, cmdtext);
                }
            }
            return res;
        }

        /// <summary>
        ///  执行数据库操作，该方法可以实现数据库的增，修改和删除
        /// </summary>
        /// <param name="cmdtext"></param>
        /// <param name="cmdtype"></param>
        /// <returns></returns>
        public bool ExecuteNonQuery(string cmdtext, CommandType cmdtype)
        {
            return ExecuteNonQuery(cmdtext, cmdtype, null);
        }

        public bool ExecuteNonQuery(string cmdtext, CommandType cmdtype, params DbParameter[] parms)
        {
            // Maps -1 to false. ADO.NET providers also commonly return -1 for statements that
            // report no row count, so such a statement gives false here even when it ran.
            return (ExecuteNonQueryInt(cmdtext, cmdtype, parms) != -1);
        }

        /// <summary>
        /// 批量执行NonQuery操作
        /// </summary>
        /// <param name="sqlList"></param>
        /// <returns></returns>
        public bool ExecuteBatchNonQuery(params string[] sqlList)
        {
            // An empty batch returns false without opening a connection.
            if (sqlList.Length == 0)
                return false;

            using (DbConnection conn = MyDbProviderManager.GetDbProviderFactory(DbType).CreateConnection())
            {
                conn.ConnectionString = ConnString;

                // All commands are built on the still-closed connection, so nothing touches the
                // database until Open below.
                DbCommand[] cmds = new DbCommand[sqlList.Length];
                for (int i = 0; i < sqlList.Length; i++)
                {
                    DbCommand cmd = conn.CreateCommand();
                    cmd.CommandTimeout = CmdTimeOut;
                    cmd.CommandType = CommandType.Text;
                    cmd.CommandText = sqlList[i];
                    cmds[i] = cmd;
                }

                DbTransaction trans = null;
                try
                {
                    conn.Open();
                    trans = conn.BeginTransaction();

                    // Statements run in array order on one transaction. For three statements where
                    // the second fails, the first is rolled back, the third never runs, and the
                    // method returns false.
                    for (int i = 0; i < cmds.Length; i++)
                    {
                        cmds[i].Transaction = trans;

                        cmds[i].ExecuteNonQuery();
                    }

                    trans.Commit();

                    // Returns true only after Commit, so every statement in the batch has taken
                    // effect together.
                    return true;
                }
                catch (Exception e)
                {
                    if (null != trans)
                    {
                        trans.Rollback();
                    }
                    // The whole statement list is logged, because the failing statement is not
                    // recorded separately.
                    LogHelper.RunLogger(e.Message, e, sqlList);

                    return false;
                }
            }
        }

        public DbDataReader ExecuteReader(string cmdtext, CommandType cmdtype)
        {
            return ExecuteReader(cmdtext, cmdtype, null);
        }

        /// <summary>
        /// 返回查询数据的DbDataReader对象
        /// </summary>
        /// <param name="cmdtext"></param>
        /// <param name="cmdtype"></param>
        /// <param name="parms"></param>
        /// <returns></returns>
        public DbDataReader ExecuteReader(string cmdtext, CommandType cmdtype, params DbParameter[] parms)
        {
            // The connection is not disposed here: it stays open for the reader, which closes it
            // (CloseConnection). Only a failure closes it at once.
            DbConnection conn = MyDbProviderManager.GetDbProviderFactory(DbType).CreateConnection();
            {
                conn.ConnectionString = ConnString;
                DbCommand cmd = conn.CreateCommand();
                cmd.CommandTimeout = CmdTimeOut;
                cmd.CommandType = cmdtype;
                cmd.CommandText = cmdtext;
                SetParameter(cmd, parms);

                // Stays null if Open or ExecuteReader throws, so callers must check for null
                // before reading.
                DbDataReader res = null;
                try
                {
                    conn.Open();
                    // CloseConnection ties the connection's lifetime to the reader. No transaction
                    // is opened: it could not be committed while the reader is still open.
                    res = cmd.ExecuteReader(CommandBehavior.CloseConnection);
                }
                catch (Exception e)
                {
                    conn.Dispose();
                    LogHelper.RunLogger(e.Message, e, cmdtext);
                }

                // On success the caller owns the reader and must close or dispose it, which also
                // closes the connection.
                return res;
            }
        }

        public object ExecuteScalar(string cmdtext, CommandType cmdtype)
        {
            return ExecuteScalar(cmdtext, cmdtype, null);
        }

        public object ExecuteScalar(string cmdtext, CommandType cmdtype, params DbParameter[] parms)
        {
            using (DbConnection conn = MyDbProviderManager.GetDbProviderFactory(DbType).CreateConnection())
            {
                conn.ConnectionString = ConnString;
                DbCommand cmd = conn.CreateCommand();
                cmd.CommandTimeout = CmdTimeOut;
                cmd.CommandType = cmdtype;
                cmd.CommandText = cmdtext;
                SetParameter(cmd, parms);

                DbTransaction trans = null;
                // Null here means failure, but ExecuteScalar itself also returns null for an empty
                // result set and DBNull.Value for a SQL NULL value.
                object res = null;
                try
                {
                    conn.Open();
                    trans = conn.BeginTransaction();
                    cmd.Transaction = trans;
                    res = cmd.ExecuteScalar();
                    // The scalar has already been read into res, but it is only returned after a
                    // successful Commit; otherwise it stays as read, and no rollback clears it.
                    trans.Commit();
                }
                catch (Exception e)
                {
                    if (null != trans)
                    {
                        trans.Rollback();
                    }
                    LogHelper.RunLogger(e.Message, e, cmdtext);
                }

                return res;
            }
        }

        public DataTable FillData(string cmdtext, CommandType cmdtype, DataTable table)
        {
            return FillData(cmdtext, cmdtype, table, null);
        }

        /// <summary>
        /// 以DataAdapter添加的数据填充一个DataTable
        /// </summary>
        /// <param name="cmdtext"></param>
        /// <param name="cmdtype"></param>
        /// <param name="table"></param>
        /// <param name="parms"></param>
        /// <returns></returns>
        public DataTable FillData(string cmdtext, CommandType cmdtype, DataTable table, params DbParameter[] parms)
        {
            using (DbConnection conn = MyDbProviderManager.GetDbProviderFactory(DbType).CreateConnection())
            {
                conn.ConnectionString = ConnString;
                DbCommand cmd = conn.CreateCommand();
                cmd.CommandTimeout = CmdTimeOut;
                cmd.CommandType = cmdtype;
                cmd.CommandText = cmdtext;
                // Parameters are added only when an array is given, and the fresh command starts
                // with an empty collection.
                if (parms != null)
                {
                    cmd.Parameters.Clear();
                    foreach (DbParameter dp in parms)
                    {
                        cmd.Parameters.Add(dp);
                    }
                }

                // The adapter comes from the same provider factory as the connection, so its
                // command type matches.
                DbDataAdapter ad = MyDbProviderManager.GetDbProviderFactory(DbType).CreateDataAdapter();
                ad.SelectCommand = cmd;
                try
                {
                    // The connection is opened here, so Fill finds it open and leaves it open, and
                    // the using block closes it.
                    conn.Open();
                    ad.Fill(table);
                }
                catch (Exception e)
                {
                    // Errors are logged and swallowed. The same table is returned, possibly empty
                    // or partly filled, so callers cannot tell failure from an empty result.
                    LogHelper.RunLogger(e.Message, e, cmdtext);
                }

                return table;
            }
        }

        public DataSet FillData(string cmdtext, CommandType cmdtype, DataSet ds, string tablename)
        {
            return FillData(cmdtext, cmdtype, ds, tablename, null);
        }

        /// <summary>
        /// 以DataAdapter添加的数据填充一个DataSet
        /// </summary>
        /// <param name="cmdtext"></param>
        /// <param name="cmdtype"></param>
        /// <param name="ds"></param>
        /// <param name="tablename"></param>
        /// <param name="parms"></param>
        /// <returns></returns>
        public DataSet FillData(string cmdtext, CommandType cmdtype, DataSet ds, string tablename, params DbParameter[] parms)
        {
            using (DbConnection conn = MyDbProviderManager.GetDbProviderFactory(DbType).CreateConnection())
            {
                conn.ConnectionString = ConnString;
                DbCommand cmd = conn.CreateCommand();
                cmd.CommandTimeout = CmdTimeOut;
                cmd.CommandType = cmdtype;
                cmd.CommandText = cmdtext;
                if (parms != null)
                {
                    cmd.Parameters.Clear();
                    foreach (DbParameter dp in parms)
                    {
                        cmd.Parameters.Add(dp);
                    }
                }

                DbDataAdapter ad = MyDbProviderManager.GetDbProviderFactory(DbType).CreateDataAdapter();
                ad.SelectCommand = cmd;
                try
                {
                    conn.Open();
                    // Results go into the DataSet table named tablename, which is created if the
                    // DataSet lacks it.
                    ad.Fill(ds, tablename);
                }
                catch (Exception e)
                {
                    LogHelper.RunLogger(e.Message, e, cmdtext);
                }

                return ds;
            }
        }

        public DataSet FillData(string cmdtext, CommandType cmdtype, DataSet ds, params DbParameter[] parms)
        {
            using (DbConnection conn = MyDbProviderManager.GetDbProviderFactory(DbType).CreateConnection())
            {
                conn.ConnectionString = ConnString;
                DbCommand cmd = conn.CreateCommand();
                cmd.CommandTimeout = CmdTimeOut;
                cmd.CommandType = cmdtype;
                cmd.CommandText = cmdtext;
                if (parms != null)
                {
                    cmd.Parameters.Clear();
                    foreach (DbParameter dp in parms)
                    {
                        cmd.Parameters.Add(dp);
                    }
                }

                DbDataAdapter ad = MyDbProviderManager.GetDbProviderFactory(DbType).CreateDataAdapter();
                ad.SelectCommand = cmd;
                try
                {
                    conn.Open();
                    // With no table name, the adapter uses its default names, "Table", then
                    // "Table1" and so on for later result sets.
                    ad.Fill(ds);
                }
                catch (Exception e)
                {
                    LogHelper.RunLogger(e.Message, e, cmdtext);
                }

                return ds;
            }
        }

        public DataSet FillData(string cmdtext, CommandType cmdtype, DataSet ds, int istart, int icount, string tblname, params DbParameter[] parms)
        {
            using (DbConnection conn = MyDbProviderManager.GetDbProviderFactory(DbType).CreateConnection())
            {
                conn.ConnectionString = ConnString;
                DbCommand cmd = conn.CreateCommand();
                cmd.CommandTimeout = CmdTimeOut;
                cmd.CommandType = cmdtype;
                cmd.CommandText = cmdtext;
                if (parms != null)
                {
                    cmd.Parameters.Clear();
                    foreach (DbParameter dp in parms)
                    {
                        cmd.Parameters.Add(dp);
                    }
                }

                DbDataAdapter ad = MyDbProviderManager.GetDbProviderFactory(DbType).CreateDataAdapter();
                ad.SelectCommand = cmd;
                try
                {
                    conn.Open();
                    // Loads at most icount records after skipping istart. For example, istart 20
                    // and icount 10 keep zero-based records 20 to 29 of the first result in
                    // tblname, and the skipped rows are still read from the server.
                    ad.Fill(ds, istart, icount, tblname);
                }
                catch (Exception e)
                {
                    LogHelper.RunLogger(e.Message, e, cmdtext);
                }

                return ds;
            }
        }
        #endregion

        /// <summary>
        /// 将参数集合添加到DbCommand的参数列表
        /// </summary>
        /// <param name="cmd">DbCommand</param>
        /// <param name="parms">参数集合</param>
        private void SetParameter(DbCommand cmd, DbParameter[] parms)
        {
            // Clearing first keeps the command's parameter list exactly equal to parms, and a null
            // or empty array leaves it empty.
            cmd.Parameters.Clear();
            if (parms != null && parms.Length > 0)
            {
                for (int i = 0; i < parms.Length; i++)
                {
                    cmd.Parameters.Add(parms[i]);
                }
            }
        }

        /// <summary>
        /// 操作的数据库连接字符串
        /// </summary>
        public string ConnectionString
        {
            get { return ConnString; }
            // No validation here; the next call uses the new value because every method reads
            // ConnString when it runs.
            set
            {
                ConnString = value;
            }
        }

        /// <summary>
        /// 命令项执行超时时间（单位为秒，默认600秒;设为0代表无超时限制）
        /// </summary>
        public int CommandTimeout
        {
            get { return CmdTimeOut; }
            set
            {
                // Copied onto each new command's CommandTimeout at call time.
                CmdTimeOut = value;
            }
        }

        /// <summary>
        /// 数据库类型
        /// </summary>
        public DbProviderType DatabaseType
        {
            get { return DbType; }
            set
            {
                // Unlike the constructor, an undefined value here resets the type to SqlServer
                // rather than keeping the current one.
                if (Enum.IsDefined(typeof(DbProviderType), value))
                {
                    DbType = value;
                }
                else
                {
                    DbType = DbProviderType.SqlServer;
                }
            }
        }

        /// <summary>
        /// 测试连接字符串能否连接数据库
        /// </summary>
        /// <param name="inputConnectionString"></param>
        /// <returns></returns>
        public bool TestConnection(string inputConnectionString)
        {
            bool res = true;
            // The provider comes from the current DbType, but the connection string is the
            // argument, and the stored ConnString is not changed.
            using (DbConnection conn = MyDbProviderManager.GetDbProviderFactory(DbType).CreateConnection())
            {
                conn.ConnectionString = inputConnectionString;

                try
                {
                    // A successful Open is the whole test. The using block closes the connection
                    // again, and a failure is logged without the string.
                    conn.Open();
                }
                catch(Exception e)
                {
                    res = false;
                    LogHelper.RunLogger(e.Message, e);
                }
            }
            return res;
        }

        public bool TestConnection()
        {
            // Tests the connection string this instance currently holds.
            return TestConnection(ConnString);
        }

    }
}
