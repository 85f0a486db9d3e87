/*
 * Writes the changed rows of a DataTable back to a database through a provider adapter built from
 * up to three command descriptions, optionally inside a transaction of its own. When asked, an
 * Update call opens a new connection and transaction, turns the insert, update and delete items
 * into commands bound to that connection, runs the adapter, and then commits or rolls back and
 * closes the connection. The connection, transaction and command fields are shared by these steps,
 * so the transaction must exist before the commands are built. A SqlServer variant also reads the
 * identity after each row, and a small helper class collects SqlParameter objects into an array.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;
using Belnevan.CommonService;

namespace Belnevan.DatabaseLibrary
{
    /// <summary>
    /// For More [ DataTables, Command ] At Same Time
    /// </summary>
    public class MyDbUpdateAdapter
    {
        #region Constructors
        public MyDbUpdateAdapter() { }

        /// <summary>
        /// Keeps a caller's connection and transaction for calls made without UsingTrans. A call
        /// with UsingTrans replaces both with a new connection and transaction.
        /// </summary>
        public MyDbUpdateAdapter(DbConnection inputConn, DbTransaction inputTrans)
            : this()
        {
            this.Connection = inputConn;
            this.Trans      = inputTrans;
        }
        #endregion

        #region Actual Data SQL Command
        // Command List Role
        public MyDbCommandItem InsertItem;
        public MyDbCommandItem UpdateItem;
        public MyDbCommandItem DeleteItem;
        // Command Update Role
        protected DbCommand InsertCommand;
        protected DbCommand UpdateCommand;
        protected DbCommand DeleteCommand;
        #endregion

        #region Data Provider
        /// <summary>
        /// Used by GetDbCommand to create every command; BeginDbTransaction replaces it, and commit
        /// or rollback closes it.
        /// </summary>
        public DbConnection Connection;
        public DbTransaction Trans;
        /// <summary>
        /// The Update methods declare a local adapter of the same name, so they never set this
        /// field.
        /// </summary>
        public DbDataAdapter adapter;
        #endregion

        #region Database Property
        /// <summary>
        /// Read only by BeginDbTransaction, so it must be set before any call with UsingTrans true.
        /// </summary>
        public string connString = string.Empty;
        /// <summary>
        /// Taken from DBSharedConfig when the instance is created; it picks the provider factory
        /// and decides whether the identity handler is attached.
        /// </summary>
        public DbProviderType dbType = DBSharedConfig.CurrentDbType;
        public DatabaseInfo dbInfo = null;
        #endregion

        #region Actual Update
        // Update
        public bool Update(DataSet ds, string tablename)
        {
            // DataTableCollection returns null for an unknown name, so a missing table gives false
            // rather than an exception.
            if (null == ds || null == ds.Tables[tablename])
            {
                return false;
            }
            return Update(ds.Tables[tablename]);
        }
        public bool Update(DataTable table)
        {
            if (null == table)
            {
                return false;
            }
            // Defaults to running inside a new transaction.
            return Update(table, true);
        }
        public bool Update(DataTable table, bool UsingTrans)
        {
            #region Validate DataTable First
            if (null == table)
            {
                return false;
            }
            #endregion
            
            #region Using DbTransaction
            if (UsingTrans)
            {
                // This runs before the try, so a failure to open the connection or begin the
                // transaction reaches the caller instead of returning false.
                this.BeginDbTransaction();
            }
            #endregion

            #region [ Not Use DbTransaction ] & [ Use DbTransaction ]
            try
            {
                // The commands are built after the transaction starts, because GetDbCommand
                // attaches the current Trans to each command. A failure here rolls it back too.
                DbDataAdapter adapter = CreateDbDataAdapter();

                // The adapter sends only rows whose RowState is Added, Modified or Deleted, and it
                // throws if such a row has no matching command. Rows that succeed have their
                // changes accepted.
                adapter.Update(table);

                if (UsingTrans)
                {
                    this.CommitTransaction();
                }
                return true;
            }
            catch (Exception ex)
            {
                if (UsingTrans)
                {
                    this.RollbackTransaction();
                }
                // The failure is logged with the table attached and is reported to the caller only
                // through the false return.
                LogHelper.RunLogger(ex.Message, ex, new object[] { table });
                return false;
            }
            #endregion
        }

        // Update
        public bool Update()
        {
            // Uses the table set through UpdatedDataTable; if none was set, the call returns
            // false.
            return Update(this.UpdatedDataTable, true);
        }
        public bool Update(bool UsingTrans)
        {
            return Update(this.UpdatedDataTable, UsingTrans);
        }
        #endregion

        #region Setting Sql Command & Parameters
        private void SetUpDbCommand(DbCommand p, MyDbCommandItem q)
        {
            #region Command Text, Type, TimeOut
            // The item's text, type and timeout replace the defaults that GetDbCommand set.
            p.CommandText       = q.MyCommandText;
            p.CommandType       = q.MyCommandType;
            p.CommandTimeout    = q.MyCommandTimeout;
            #endregion
            
            #region Command Parameters
            // Clearing first lets the same command be filled again; null entries in the item's
            // list are skipped.
            p.Parameters.Clear();

            if (null != q.MyListParameters)
            {
                for (int i = 0; i < q.MyListParameters.Count; i++)
                {
                    if (null == q.MyListParameters[i])
                    {
                        continue;
                    }
                    p.Parameters.Add(q.MyListParameters[i]);
                }
            }
            #endregion
        }
        #endregion

        #region [ Update With Getting Scope Identity ] : [ new generic key ]
        public object NewIdentity
        {
            get { return _NewIdentity; }
            // Only the setter takes the lock; writes come from OnRowUpdated and from the reset
            // before each update.
            set { lock (_identityLock) { this._NewIdentity = value; } }
        }
        private object _NewIdentity = null;
        private object _identityLock = new object();
        public bool UpdateAndGetID(DataTable table, bool UsingTrans, out object id)
        {
            #region Validate DataTable First
            if (null == table)
            {
                id = null;
                return false;
            }
            #endregion

            #region Using DbTransction
            if (UsingTrans)
            {
                this.BeginDbTransaction();
            }
            #endregion

            #region [ Not Use DbTransaction ] & [ Use DbTransaction ]
            try
            {
                DbDataAdapter adapter = CreateDbDataAdapter();

                // for MSSQL
                if (dbType == DbProviderType.SqlServer)
                {
                    // The handler is attached only for the SqlClient adapter, so on other
                    // providers id comes back null.
                    if (adapter is SqlDataAdapter)
                    {
                        SqlDataAdapter sqlAdapter = adapter as SqlDataAdapter;

                        // The handler is attached to the adapter made for this call, so it is
                        // added once per call.
                        sqlAdapter.RowUpdated += new SqlRowUpdatedEventHandler(OnRowUpdated);
                    }
                }

                NewIdentity = null;
                // RowUpdated fires after every row sent, for updates and deletes as well as
                // inserts, so NewIdentity ends with the value read after the last row. Example: if
                // two inserted rows get identities 41 and 42, id returns 42.
                adapter.Update(table);

                if (UsingTrans)
                {
                    this.CommitTransaction();
                }
                // NewIdentity is reset before the update, so a table with no inserted rows returns
                // null.
                id = this.NewIdentity;
                return true;
            }
            catch (Exception ex)
            {
                if (UsingTrans)
                {
                    this.RollbackTransaction();
                }
                LogHelper.RunLogger(ex.Message, ex, new object[] { table });
                id = null;
                return false;
            }
            #endregion
        }

        // Update
        public bool UpdateAndGetID(out object id)
        {
            // Runs on UpdatedDataTable inside a new transaction.
            return UpdateAndGetID(this.UpdatedDataTable, true, out id);
        }

        // When Update Handler
        private void OnRowUpdated(object sender, SqlRowUpdatedEventArgs args)
        {
            try
            {
                // The query uses the row command's own connection and transaction, so it runs in
                // the same session as the insert. @@IDENTITY returns the last identity made in
                // that session, including any made by triggers.
                SqlCommand cmd      = new SqlCommand("SELECT @@IDENTITY", args.Command.Connection);
                cmd.Transaction     = args.Command.Transaction;
                // Any error from the query is swallowed, which leaves NewIdentity at its earlier
                // value; after the reset, that value is null.
                NewIdentity         = cmd.ExecuteScalar();
            }
            catch { }
        }
        #endregion
        
        #region Manage Database Transaction
        public void BeginDbTransaction()
        {
            // A new connection is made on every call from the provider factory for dbType,
            // replacing any connection set earlier.
            this.Connection                 = MyDbProviderManager.GetDbProviderFactory(dbType).CreateConnection();
            this.Connection.ConnectionString= connString;
            this.Connection.Open();
            this.Trans                      = this.Connection.BeginTransaction();
        }

        public DbCommand GetDbCommand()
        {
            DbCommand cmd       = this.Connection.CreateCommand();
            cmd.CommandType     = CommandType.Text;
            // The timeout comes from shared config, and the Transaction stays null when no
            // transaction has begun.
            cmd.CommandTimeout  = DBSharedConfig.CurrentCmdTimeout;
            cmd.Transaction     = this.Trans;

            return cmd;
        }

        public void CommitTransaction()
        {
            // Without a transaction, this call does nothing.
            if (null != Trans)
            {                
                Trans.Commit();
                // The connection is closed only when a transaction exists, so a connection without
                // one stays open. The finished transaction is not handed to later commands.
                this.Connection.Close(); 
                Trans = null;
            }
        }

        public void RollbackTransaction()
        {
            if (null != Trans)
            {
                // The connection is closed and Trans cleared even if Rollback throws; that
                // exception then leaves the catch block in Update.
                try
                {
                    Trans.Rollback();
                }
                finally
                {
                    this.Connection.Close();
                    Trans = null;
                }
            }
        }
        #endregion

        #region Create Dynamic Database DbDataAdapter
        /// <summary>
        /// Actual Update After Everthing Stuffs Metioned Above
        /// </summary>
        /// <returns>DbDataAdapter</returns>
        private DbDataAdapter CreateDbDataAdapter()
        {
            // The commands of an earlier call give up the items' parameters, which a parameter
            // collection holds one at a time, and a missing or unused item leaves no command.
            foreach (DbCommand old in new DbCommand[] { InsertCommand, UpdateCommand, DeleteCommand })
            {
                if (null != old)
                {
                    old.Parameters.Clear();
                }
            }
            InsertCommand = UpdateCommand = DeleteCommand = null;

            if (null != InsertItem && InsertItem.IsUsed)
            {
                InsertCommand = GetDbCommand();
                SetUpDbCommand(InsertCommand, InsertItem);
            }

            if (null != UpdateItem && UpdateItem.IsUsed)
            {
                UpdateCommand = GetDbCommand();
                SetUpDbCommand(UpdateCommand, UpdateItem);
            }

            if (null != DeleteItem && DeleteItem.IsUsed)
            {
                DeleteCommand = GetDbCommand();
                SetUpDbCommand(DeleteCommand, DeleteItem);
            }

            // Only the write commands are set; the adapter has no SelectCommand, so it can serve
            // Update but cannot fill a table.
            DbDataAdapter adapter = MyDbProviderManager.GetDbProviderFactory(dbType).CreateDataAdapter();
            adapter.InsertCommand  = InsertCommand;
            adapter.UpdateCommand  = UpdateCommand;
            adapter.DeleteCommand  = DeleteCommand;

            return adapter;
        }

        private DbDataAdapter CreateADapter()
        {
            // Creates a provider adapter with no commands set.
            DbDataAdapter adapter = MyDbProviderManager.GetDbProviderFactory(dbType).CreateDataAdapter();

            return adapter;
        }
        #endregion

        #region Updated DataTable Regin
        public DataTable UpdatedDataTable
        {
            // The table is held by reference, so edits made after setting it are what Update
            // sends.
            set { table = value;}
            get { return table; }
        }
        private DataTable table = null;
        // Send To Executing
        #endregion
    }
    /// <summary>
    /// Track Parameters and Return ParmArray To Sql
    /// </summary>
    public class SqlSelectParameterList
    {
        /// <summary>
        /// Only SqlParameter objects are added, but they are held as DbParameter so that
        /// GetParmArray returns the general type.
        /// </summary>
        List<DbParameter> list  = new List<DbParameter>();

        public void AddSqlParm(string pname, object pvalue)
        {
            // The SqlDbType is inferred from the value's .NET type.
            SqlParameter parm   = new SqlParameter(pname, pvalue);
            list.Add(parm);
        }

        public void AddSqlParm(string pname, SqlDbType ptype, object pvalue)
        {
            SqlParameter parm   = new SqlParameter(pname, ptype);
            parm.Value = pvalue;
            list.Add(parm);
        }

        public void AddSqlParm(string pname, SqlDbType ptype, int psize, string psourcecol, object pvalue)
        {
            // psourcecol names the DataTable column that an adapter reads the value from during an
            // update.
            SqlParameter parm   = new SqlParameter(pname, ptype, psize, psourcecol);
            parm.Value = pvalue;
            list.Add(parm);
        }

        public DbParameter[] GetParmArray()
        {
            // Returns a new array, so later additions do not change arrays already handed out.
            return list.ToArray();
        }

        public int ParmCount
        {
            get { return list.Count; }
        }
    }
}
