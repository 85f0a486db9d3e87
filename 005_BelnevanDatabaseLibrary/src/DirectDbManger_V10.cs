/*
 * Runs SQL against a database chosen by provider type, taking the connection string, command
 * timeout and provider type from the DatabaseInfo object in _db, which it reads afresh on every
 * call. Each call opens its own connection from the factory MyDbProviderManager returns, runs its
 * command and closes the connection, except ExecuteReader, which hands its open connection to the
 * returned reader. Non-query and scalar calls run inside a transaction, while fills and readers do
 * not. Errors are logged through LogHelper and not thrown, and each method then returns its
 * failure value: -1, false, null, or the container passed in.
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
    public class DirectDbManger_V10
    {
        /// <summary>
        /// Holds all connection settings; every method reads them through DbInfo at call time
        /// rather than caching them.
        /// </summary>
        private DatabaseInfo _db = new DatabaseInfo();

        /// <summary>
        /// 构造(默认参数构造函数)
        /// </summary>
        public DirectDbManger_V10()
        {
            // The shared configuration is copied into _db once, at construction.
            _db.ConnectionString = DBSharedConfig.CurrentDbString;
            _db.CommandTimeout = DBSharedConfig.CurrentCmdTimeout;
            _db.DatabaseType = DBSharedConfig.CurrentDbType;
        }

        /// <summary>
        /// 构造(自定义参数构造函数)
        /// </summary>
        public DirectDbManger_V10(string connectionString, int commandTimeout, DbProviderType providerType)
        {
            _db.ConnectionString = connectionString;
            _db.CommandTimeout = commandTimeout;
            // For an undefined provider value, DatabaseType keeps whatever value the new
            // DatabaseInfo instance already had.
            if (Enum.IsDefined(typeof(DbProviderType), providerType))
            {
                _db.DatabaseType = providerType;
            }
        }

        #region Execute...
        public int ExecuteNonQuery(string cmdtext, CommandType cmdtype)
        {
            // The null literal binds to the params array, which SetParameter treats as no
            // parameters.
            return ExecuteNonQuery(cmdtext, cmdtype, null);
        }

        /// <summary>
        /// 执行数据库操作，返回受影响的行数（失败返回-1）
        /// </summary>
        /// <param name="cmdtext"></param>
        /// <param name="cmdtype"></param>
        /// <param name="parms"></param>
        /// <returns></returns>
        public int ExecuteNonQuery(string cmdtext, CommandType cmdtype, params DbParameter[] parms)
        {
            // Starts at the failure marker; callers get -1 both for errors and for any statement
            // whose provider reports -1 as its count.
            int res = -1;
            using (DbConnection conn = MyDbProviderManager.GetDbProviderFactory(DbInfo.DatabaseType).CreateConnection())
            {
                conn.ConnectionString = DbInfo.ConnectionString;
                DbCommand cmd = conn.CreateCommand();
                cmd.CommandTimeout = DbInfo.CommandTimeout;
                cmd.CommandType = cmdtype;
                cmd.CommandText = cmdtext;
                // Replaces any parameters with parms, in the given order.
                SetParameter(cmd, parms);

                // Null until BeginTransaction succeeds, which tells the catch block whether a
                // rollback is possible.
                DbTransaction trans = null;
                try
                {
                    conn.Open();
                    // A single statement runs in its own transaction, and its row count is
                    // returned only if Commit succeeds.
                    trans = conn.BeginTransaction();
                    cmd.Transaction = trans;
                    res = cmd.ExecuteNonQuery();
                    trans.Commit();
                }
                catch (Exception e)
                {
                    // If Open or BeginTransaction failed, there is no transaction to roll back.
                    if (null != trans)
                    {
                        trans.Rollback();
                    }

                    LogHelper.RunLogger(e.Message, e, cmdtext);
                    // Overwrites any count already stored when only Commit failed.
                    res = -1;
                }
            }
            return res;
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

            using (DbConnection conn = MyDbProviderManager.GetDbProviderFactory(DbInfo.DatabaseType).CreateConnection())
            {
                conn.ConnectionString = DbInfo.ConnectionString;

                // Every command is prepared on the closed connection before any statement runs.
                DbCommand[] cmds = new DbCommand[sqlList.Length];
                for (int i = 0; i < sqlList.Length; i++)
                {
                    DbCommand cmd = conn.CreateCommand();
                    cmd.CommandTimeout = DbInfo.CommandTimeout;
                    cmd.CommandType = CommandType.Text;
                    cmd.CommandText = sqlList[i];
                    cmds[i] = cmd;
                }

                DbTransaction trans = null;
                try
                {
                    conn.Open();
                    trans = conn.BeginTransaction();

                    // Statements run in order inside one transaction. If the second of three
                    // fails, the first is rolled back, the third is skipped and false is returned.
                    for (int i = 0; i < cmds.Length; i++)
                    {
                        cmds[i].Transaction = trans;

                        cmds[i].ExecuteNonQuery();
                    }

                    trans.Commit();

                    // True only once all statements have been committed together.
                    return true;
                }
                catch (Exception e)
                {
                    if (null != trans)
                    {
                        trans.Rollback();
                    }
                    // Logs the whole list, because the failing statement is not picked out.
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
            DbConnection conn = MyDbProviderManager.GetDbProviderFactory(DbInfo.DatabaseType).CreateConnection();
            {
                conn.ConnectionString = DbInfo.ConnectionString;
                DbCommand cmd = conn.CreateCommand();
                cmd.CommandTimeout = DbInfo.CommandTimeout;
                cmd.CommandType = cmdtype;
                cmd.CommandText = cmdtext;
                SetParameter(cmd, parms);

                // Remains null if Open or ExecuteReader throws, so callers must test the result
                // before use.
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

                // A non-null reader owns the open connection, so the caller must dispose it to
                // release the connection.
                return res;
            }
        }

        public object ExecuteScalar(string cmdtext, CommandType cmdtype)
        {
            return ExecuteScalar(cmdtext, cmdtype, null);
        }

        public object ExecuteScalar(string cmdtext, CommandType cmdtype, params DbParameter[] parms)
        {
            using (DbConnection conn = MyDbProviderManager.GetDbProviderFactory(DbInfo.DatabaseType).CreateConnection())
            {
                conn.ConnectionString = DbInfo.ConnectionString;
                DbCommand cmd = conn.CreateCommand();
                cmd.CommandTimeout = DbInfo.CommandTimeout;
                cmd.CommandType = cmdtype;
                cmd.CommandText = cmdtext;
                SetParameter(cmd, parms);

                DbTransaction trans = null;
                // Null can mean failure, an empty result set, or a first column the provider
                // returned as null; a SQL NULL value comes back as DBNull.Value instead.
                object res = null;
                try
                {
                    conn.Open();
                    trans = conn.BeginTransaction();
                    cmd.Transaction = trans;
                    res = cmd.ExecuteScalar();
                    // Commit runs after the value is read, and a failed commit logs the error but
                    // keeps the value that was read.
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

        /// <summary>
        /// 以DataAdapter添加的数据填充一个DataTable
        /// </summary>
        /// <param name="cmdtext"></param>
        /// <param name="cmdtype"></param>
        /// <param name="table"></param>
        /// <returns></returns>
        public DataTable FillData(string cmdtext, CommandType cmdtype, DataTable table)
        {
            // Delegates with a null parameter array, which the overload below skips.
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
            using (DbConnection conn = MyDbProviderManager.GetDbProviderFactory(DbInfo.DatabaseType).CreateConnection())
            {
                conn.ConnectionString = DbInfo.ConnectionString;
                DbCommand cmd = conn.CreateCommand();
                cmd.CommandTimeout = DbInfo.CommandTimeout;
                cmd.CommandType = cmdtype;
                cmd.CommandText = cmdtext;
                // Parameters are touched only when an array is given; the new command starts with
                // none.
                if (parms != null)
                {
                    cmd.Parameters.Clear();
                    foreach (DbParameter dp in parms)
                    {
                        cmd.Parameters.Add(dp);
                    }
                }

                // The adapter comes from the same provider factory as the connection, so the two
                // are compatible.
                DbDataAdapter ad = MyDbProviderManager.GetDbProviderFactory(DbInfo.DatabaseType).CreateDataAdapter();
                ad.SelectCommand = cmd;
                try
                {
                    // Opened here, so Fill leaves the connection open and the using block closes
                    // it.
                    conn.Open();
                    ad.Fill(table);
                }
                catch (Exception e)
                {
                    // Swallowed after logging. The caller's table comes back as it stands, empty
                    // or partly filled, so failure looks like a short result.
                    LogHelper.RunLogger(e.Message, e, cmdtext);
                }

                return table;
            }
        }

        /// <summary>
        /// 以DataAdapter添加的数据填充一个DataSet
        /// </summary>
        /// <param name="cmdtext"></param>
        /// <param name="cmdtype"></param>
        /// <param name="ds"></param>
        /// <param name="tablename"></param>
        /// <returns></returns>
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
            using (DbConnection conn = MyDbProviderManager.GetDbProviderFactory(DbInfo.DatabaseType).CreateConnection())
            {
                conn.ConnectionString = DbInfo.ConnectionString;
                DbCommand cmd = conn.CreateCommand();
                cmd.CommandTimeout = DbInfo.CommandTimeout;
                cmd.CommandType = cmdtype;
                cmd.CommandText = cmdtext;
                // This overload uses SetParameter, which always clears the collection first, even
                // when parms is null.
                SetParameter(cmd, parms);

                DbDataAdapter ad = MyDbProviderManager.GetDbProviderFactory(DbInfo.DatabaseType).CreateDataAdapter();
                ad.SelectCommand = cmd;
                try
                {
                    conn.Open();
                    // Rows go into the DataSet table called tablename, which is created if it is
                    // missing.
                    ad.Fill(ds, tablename);
                }
                catch (Exception e)
                {
                    LogHelper.RunLogger(e.Message, e, cmdtext);
                }

                return ds;
            }
        }

        /// <summary>
        /// 以DataAdapter添加的数据填充一个DataSet
        /// </summary>
        /// <param name="cmdtext"></param>
        /// <param name="cmdtype"></param>
        /// <param name="ds"></param>
        /// <param name="parms"></param>
        /// <returns></returns>
        public DataSet FillData(string cmdtext, CommandType cmdtype, DataSet ds, params DbParameter[] parms)
        {
            using (DbConnection conn = MyDbProviderManager.GetDbProviderFactory(DbInfo.DatabaseType).CreateConnection())
            {
                conn.ConnectionString = DbInfo.ConnectionString;
                DbCommand cmd = conn.CreateCommand();
                cmd.CommandTimeout = DbInfo.CommandTimeout;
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

                DbDataAdapter ad = MyDbProviderManager.GetDbProviderFactory(DbInfo.DatabaseType).CreateDataAdapter();
                ad.SelectCommand = cmd;
                try
                {
                    conn.Open();
                    // With no table name, the adapter names result tables "Table", "Table1" and so
                    // on.
                    ad.Fill(ds);
                }
                catch (Exception e)
                {
                    // Failure is only logged; the DataSet is returned whether or not it was
                    // filled.
                    LogHelper.RunLogger(e.Message, e, cmdtext);
                }

                return ds;
            }
        }

        /// <summary>
        /// 以DataAdapter添加的数据填充一个DataSet（指定查找范围、新表名）
        /// </summary>
        /// <param name="cmdtext"></param>
        /// <param name="cmdtype"></param>
        /// <param name="ds"></param>
        /// <param name="istart"></param>
        /// <param name="icount"></param>
        /// <param name="tblname"></param>
        /// <param name="parms"></param>
        /// <returns></returns>
        public DataSet FillData(string cmdtext, CommandType cmdtype, DataSet ds, int istart, int icount, string tblname, params DbParameter[] parms)
        {
            using (DbConnection conn = MyDbProviderManager.GetDbProviderFactory(DbInfo.DatabaseType).CreateConnection())
            {
                conn.ConnectionString = DbInfo.ConnectionString;
                DbCommand cmd = conn.CreateCommand();
                cmd.CommandTimeout = DbInfo.CommandTimeout;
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

                DbDataAdapter ad = MyDbProviderManager.GetDbProviderFactory(DbInfo.DatabaseType).CreateDataAdapter();
                ad.SelectCommand = cmd;
                try
                {
                    conn.Open();
                    // Pages the first result set: istart 40 and icount 20 keep zero-based records
                    // 40 to 59 in tblname, and the earlier records are still fetched and
                    // discarded.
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
            // Clearing first makes the command's parameters match parms exactly, and leaves them
            // empty when parms is null or empty.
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
        /// Read-only reference to the settings object that every method reads on each call.
        /// </summary>
        public DatabaseInfo DbInfo
        {
            get { return _db; }
        }

        /// <summary>
        /// 测试连接字符串能否连接数据库
        /// </summary>
        /// <param name="inputConnectionString"></param>
        /// <returns></returns>
        public bool TestConnection(string inputConnectionString)
        {
            bool res = true;
            // The provider type comes from DbInfo, but the connection string is the argument, and
            // DbInfo is left unchanged.
            using (DbConnection conn = MyDbProviderManager.GetDbProviderFactory(DbInfo.DatabaseType).CreateConnection())
            {
                conn.ConnectionString = inputConnectionString;

                try
                {
                    // A successful Open is the test. The using block closes the connection, and a
                    // failure is logged without the connection string.
                    conn.Open();
                }
                catch (Exception e)
                {
                    res = false;
                    LogHelper.RunLogger(e.Message, e);
                }
            }
            return res;
        }

        public bool TestConnection()
        {
            // Tests the connection string currently held in DbInfo.
            return TestConnection(DbInfo.ConnectionString);
        }

    }
}
