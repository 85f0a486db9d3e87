/*
 * Runs the database library against a live database reached through the ClientMain connection
 * string and the DbProviderType setting in app.config. It covers parsing of the connection string,
 * DirectDbHelper commands and fills, a _DALBase_V10 subclass, and saves through DatabaseProcessor
 * and MyDbUpdateAdapter. Each test gets a new main container and configuration, and it calls
 * Cleanup at both its start and its end. Cleanup deletes rows carrying the T005 id, so the tests
 * stay independent as long as they write only such rows. Statements use positional "?"
 * placeholders. The adapter-based saves bind those placeholders to DataTable columns through
 * SourceColumn.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.Common;
using Belnevan.CommonService;
using Belnevan.DatabaseLibrary;
using Unity;
using Xunit;

namespace Tests
{
    /// <summary>005 Belnevan.DatabaseLibrary against the running PostgreSQL, set up through app.config as the program does.</summary>
    public class DatabaseLibraryTests : IDisposable
    {
        /// <summary>
        /// Company and directory id carried by every row these tests write; Cleanup deletes rows by
        /// this id.
        /// </summary>
        const string Cmpy = "T005";

        /// <summary>
        /// Gives the tests public calls into FillDataSet. Both overloads fill a table named "parm".
        /// </summary>
        public class ParmDal : _DALBase_V10
        {
            public DataSet Fill(string cmdtext, DataSet ds) { return FillDataSet(cmdtext, CommandType.Text, ds, "parm"); }
            public DataSet Fill(DataSet ds, MyDbCommandItem item) { return FillDataSet(ds, "parm", item); }
        }

        public DatabaseLibraryTests()
        {
            // New container for each test. InitFromConfig then rebuilds the shared database
            // settings from app.config.
            MyAppContext.MainAppContainer = new UnityContainer();
            InitFromConfig();
            // Cleaning up before the test as well as after it means rows left by an aborted run
            // cannot break the next run.
            Cleanup();
        }

        public void Dispose()
        {
            Cleanup();
        }

        static void InitFromConfig()
        {
            // The provider type is parsed by name from appSettings, and Enum.Parse throws if that
            // name is missing or unknown. The current command timeout is passed back unchanged.
            DBSharedConfig.InitConfig(ConfigurationManager.ConnectionStrings["ClientMain"].ConnectionString, DBSharedConfig.CurrentCmdTimeout,
                (DbProviderType)Enum.Parse(typeof(DbProviderType), ConfigurationManager.AppSettings["DbProviderType"]));
        }

        static void Cleanup()
        {
            // One batch covering the three tables. The batch test shows that such a batch commits
            // all of its statements or none of them.
            DirectDbHelper.ExecuteBatchNonQuery("delete from tsysparm where cmpyid = 'T005'",
                "delete from tsysprtlist where dirid = 'T005'", "delete from tsysprtformats where dirid = 'T005'");
        }

        /// <summary>
        /// Creates the parameter from the configured provider's factory so that it matches the
        /// connection type. sourceColumn binds it to a DataTable column when an adapter uses it.
        /// </summary>
        static DbParameter Parm(object value, string sourceColumn = null)
        {
            DbParameter p = MyDbProviderManager.GetDbProviderFactory(DBSharedConfig.CurrentDbType).CreateParameter();
            p.Value = value;
            p.SourceColumn = sourceColumn;
            return p;
        }

        /// <summary>
        /// These parameters carry no value, only the column that each "?" reads from for each row.
        /// The column order must follow the order of the "?" placeholders in the text.
        /// </summary>
        static MyDbCommandItem Item(string text, params string[] sourceColumns)
        {
            MyDbCommandItem item = new MyDbCommandItem { MyCommandText = text };
            foreach (string c in sourceColumns)
                item.MyListParameters.Add(Parm(null, c));
            return item;
        }

        /// <summary>
        /// The update statement lists parmvalue first because its "?" comes first. Each save uses a
        /// new adapter unless the test keeps one.
        /// </summary>
        static MyDbUpdateAdapter ParmAdapter()
        {
            MyDbUpdateAdapter adapter = new MyDbUpdateAdapter { connString = DBSharedConfig.CurrentDbString };
            adapter.InsertItem = Item("insert into tsysparm (cmpyid, parmid, parmvalue) values (?, ?, ?)", "cmpyid", "parmid", "parmvalue");
            adapter.UpdateItem = Item("update tsysparm set parmvalue = ? where cmpyid = ? and parmid = ?", "parmvalue", "cmpyid", "parmid");
            adapter.DeleteItem = Item("delete from tsysparm where cmpyid = ? and parmid = ?", "cmpyid", "parmid");
            return adapter;
        }

        /// <summary>
        /// Same as Item, but it builds a provider DbCommand on the given connection, as
        /// DbUpdateStruction needs.
        /// </summary>
        static DbCommand Command(DbConnection conn, string text, params string[] sourceColumns)
        {
            DbCommand cmd = conn.CreateCommand();
            cmd.CommandText = text;
            foreach (string c in sourceColumns)
                cmd.Parameters.Add(Parm(null, c));
            return cmd;
        }

        /// <summary>
        /// Returns the T005 parameters as id=value pairs in parmid order, for example "P1=set;". A
        /// null parmvalue concatenates as empty text.
        /// </summary>
        static string Parms()
        {
            DataTable t = DirectDbHelper.FillData("select parmid, parmvalue from tsysparm where cmpyid = ? order by parmid", CommandType.Text, new DataTable(), Parm(Cmpy));
            string s = "";
            foreach (DataRow r in t.Rows)
                s += r[0] + "=" + r[1] + ";";
            return s;
        }

        [Fact]
        public void InitConfig_ParsesTheStringAndRebuildsTheManager()
        {
            string good = DBSharedConfig.CurrentDbString;
            // Setting DbPwd here checks that InitConfig overwrites it from the connection string.
            DBSharedConfig.DbPwd = "old";
            // Replacing port 5432 with 1 gives a string that cannot connect, so TestConnection
            // returns false instead of throwing. The timeout of 30 that was passed in is kept.
            DBSharedConfig.InitConfig(good.Replace("5432", "1"), 30, DbProviderType.Odbc);
            Assert.False(DirectDbHelper.TestConnection());
            Assert.Equal(30, DBSharedConfig.CurrentCmdTimeout);

            // Re-initializing from app.config restores the good string and parses its parts again.
            // The password reads back empty, replacing "old".
            InitFromConfig();

            Assert.Equal(DbProviderType.Odbc, DBSharedConfig.CurrentDbType);
            Assert.Equal(good, DBSharedConfig.CurrentDbString);
            Assert.Equal("127.0.0.1", DBSharedConfig.ServerName);
            Assert.Equal("clientmain", DBSharedConfig.DatabaseName);
            Assert.Equal("postgres", DBSharedConfig.DbUser);
            Assert.Equal("", DBSharedConfig.DbPwd);
            Assert.True(DirectDbHelper.TestConnection());
            // TestConnection with an explicit string tests that string, not the current one.
            Assert.False(DirectDbHelper.TestConnection(good.Replace("5432", "1")));
        }

        [Fact]
        public void DirectDbHelper_ExecutesStatementsScalarsAndReaders()
        {
            // The first insert binds its parameters by position; the second insert writes its
            // values inline.
            Assert.True(DirectDbHelper.ExecuteNonQuery("insert into tsysparm (cmpyid, parmid, parmvalue) values (?, ?, ?)", CommandType.Text, Parm(Cmpy), Parm("P1"), Parm("one")));
            Assert.True(DirectDbHelper.ExecuteNonQuery("insert into tsysparm (cmpyid, parmid, parmvalue) values ('T005', 'P2', 'two')", CommandType.Text));
            // The count is converted before comparing, because the provider's numeric type for
            // count(*) is not fixed here.
            Assert.Equal(2L, Convert.ToInt64(DirectDbHelper.ExecuteScalar("select count(*) from tsysparm where cmpyid = 'T005'", CommandType.Text)));
            Assert.Equal("two", DirectDbHelper.ExecuteScalar("select parmvalue from tsysparm where cmpyid = ? and parmid = ?", CommandType.Text, Parm(Cmpy), Parm("P2")));

            // Rows come in parmid order: P1, then P2, then nothing more.
            using (DbDataReader r = DirectDbHelper.ExecuteReader("select parmid from tsysparm where cmpyid = ? order by parmid", CommandType.Text, Parm(Cmpy)))
            {
                Assert.True(r.Read());
                Assert.Equal("P1", r.GetString(0));
                Assert.True(r.Read());
                Assert.False(r.Read());
            }

            // failures are logged and reported, not thrown
            Assert.False(DirectDbHelper.ExecuteNonQuery("insert into tsysparm (cmpyid, parmid) values ('T005', 'P1')", CommandType.Text));
            // For an unknown column, ExecuteScalar and ExecuteReader both return null.
            Assert.Null(DirectDbHelper.ExecuteScalar("select nosuchcolumn from tsysparm", CommandType.Text));
            Assert.Null(DirectDbHelper.ExecuteReader("select nosuchcolumn from tsysparm", CommandType.Text));
        }

        [Fact]
        public void DirectDbHelper_FillData_FillsTableNamedTableAndPage()
        {
            for (int i = 1; i <= 5; i++)
                DirectDbHelper.ExecuteNonQuery("insert into tsysparm (cmpyid, parmid, parmvalue) values (?, ?, ?)", CommandType.Text, Parm(Cmpy), Parm("P" + i), Parm("v" + i));
            const string sql = "select * from tsysparm where cmpyid = 'T005' order by parmid";

            // The DataTable overload fills all five rows.
            Assert.Equal(5, DirectDbHelper.FillData(sql, CommandType.Text, new DataTable()).Rows.Count);

            DataSet ds = DirectDbHelper.FillData(sql, CommandType.Text, new DataSet(), "parm");
            Assert.Equal(5, ds.Tables["parm"].Rows.Count);
            // The paging arguments 1 and 2 skip one row and take two, so the table "page" holds P2
            // and P3 out of the ordered P1..P5.
            DirectDbHelper.FillData(sql, CommandType.Text, ds, 1, 2, "page");
            Assert.Equal(new object[] { "P2", "P3" }, new[] { ds.Tables["page"].Rows[0]["parmid"], ds.Tables["page"].Rows[1]["parmid"] });
        }

        [Fact]
        public void DirectDbHelper_ExecuteBatchNonQuery_IsAllOrNothing()
        {
            // Both statements commit together. The update hits the row that was just inserted, so
            // P1 gets the value "set".
            Assert.True(DirectDbHelper.ExecuteBatchNonQuery("insert into tsysparm (cmpyid, parmid) values ('T005', 'P1')",
                "update tsysparm set parmvalue = 'set' where cmpyid = 'T005'"));
            Assert.Equal("P1=set;", Parms());

            // The second statement repeats P1 and fails, which rolls back the P2 insert as well,
            // so the parameters still read "P1=set;". An empty batch returns false.
            Assert.False(DirectDbHelper.ExecuteBatchNonQuery("insert into tsysparm (cmpyid, parmid) values ('T005', 'P2')",
                "insert into tsysparm (cmpyid, parmid) values ('T005', 'P1')"));
            Assert.Equal("P1=set;", Parms());
            Assert.False(DirectDbHelper.ExecuteBatchNonQuery());
        }

        [Fact]
        public void DalBaseV10_FillDataSet_WithTextAndWithCommandItem()
        {
            DirectDbHelper.ExecuteBatchNonQuery("insert into tsysparm (cmpyid, parmid) values ('T005', 'P1')", "insert into tsysparm (cmpyid, parmid) values ('T005', 'P2')");
            ParmDal dal = new ParmDal();

            // The text overload fills both T005 rows into the table "parm".
            Assert.Equal(2, dal.Fill("select * from tsysparm where cmpyid = 'T005'", new DataSet()).Tables["parm"].Rows.Count);

            // The command-item overload binds the two "?" placeholders in order, Cmpy and then P2,
            // so only the P2 row comes back.
            MyDbCommandItem item = new MyDbCommandItem { MyCommandText = "select * from tsysparm where cmpyid = ? and parmid = ?" };
            item.MyListParameters.Add(Parm(Cmpy));
            item.MyListParameters.Add(Parm("P2"));
            DataSet ds = dal.Fill(new DataSet(), item);
            Assert.Equal("P2", ds.Tables["parm"].Rows[0]["parmid"]);
            Assert.Equal(1, ds.Tables["parm"].Rows.Count);
        }

        [Fact]
        public void DatabaseProcessor_DoUpdateDataSet_SavesListAndFormatTogether()
        {
            // Two tables with the columns dirid and fmtname and one row each. Their insert
            // commands read both values from each row through SourceColumn.
            DataTable list = new DataTable();
            list.Columns.Add("dirid");
            list.Columns.Add("fmtname");
            list.Rows.Add(Cmpy, "F1");
            DataTable formats = list.Clone();
            formats.Rows.Add(Cmpy, "F1");
            DbConnection conn = MyDbProviderManager.GetDbProviderFactory(DBSharedConfig.CurrentDbType).CreateConnection();
            conn.ConnectionString = DBSharedConfig.CurrentDbString;
            DatabaseProcessor p = new DatabaseProcessor { dbType = DBSharedConfig.CurrentDbType };
            // Each structure carries only an insert command on the one shared connection; the
            // other two slots are null.
            DbUpdateStruction listUpdate = new DbUpdateStruction(list, Command(conn, "insert into tsysprtlist (dirid, fmtname) values (?, ?)", "dirid", "fmtname"), null, null);
            DbUpdateStruction formatUpdate = new DbUpdateStruction(formats, Command(conn, "insert into tsysprtformats (dirid, fmtname) values (?, ?)", "dirid", "fmtname"), null, null);

            // Both structures are saved: one row in each table, two in total.
            Assert.True(p.DoUpdateDataSet(listUpdate, formatUpdate));

            Assert.Equal(2L, Convert.ToInt64(DirectDbHelper.ExecuteScalar("select (select count(*) from tsysprtlist where dirid = 'T005') + (select count(*) from tsysprtformats where dirid = 'T005')", CommandType.Text)));

            // a failing structure stops the ones after it
            formats.Rows.Add(Cmpy, "F2");
            // The first structure has no commands and fails, so the insert for the F2 row never
            // runs and tsysprtformats still holds one T005 row. A call with no structures returns
            // false.
            Assert.False(p.DoUpdateDataSet(new DbUpdateStruction(list, null, null, null), formatUpdate));
            Assert.Equal(1L, Convert.ToInt64(DirectDbHelper.ExecuteScalar("select count(*) from tsysprtformats where dirid = 'T005'", CommandType.Text)));
            Assert.False(p.DoUpdateDataSet());
        }

        [Fact]
        public void MyDbUpdateAdapter_Update_InsertsUpdatesAndDeletesInOneTransaction()
        {
            DirectDbHelper.ExecuteBatchNonQuery("insert into tsysparm (cmpyid, parmid, parmvalue) values ('T005', 'P1', 'one')",
                "insert into tsysparm (cmpyid, parmid, parmvalue) values ('T005', 'P2', 'two')");
            DataTable t = DirectDbHelper.FillData("select cmpyid, parmid, parmvalue from tsysparm where cmpyid = 'T005' order by parmid", CommandType.Text, new DataTable());

            // One table with three changes: P1 modified, P2 deleted and P3 added. Update runs the
            // matching update, delete and insert statements.
            t.Rows[0]["parmvalue"] = "changed";
            t.Rows[1].Delete();
            t.Rows.Add(Cmpy, "P3", "three");
            Assert.True(ParmAdapter().Update(t));
            Assert.Equal("P1=changed;P3=three;", Parms());

            // a row that updates nothing rolls back the rows before it
            DirectDbHelper.ExecuteNonQuery("delete from tsysparm where cmpyid = 'T005' and parmid = 'P3'", CommandType.Text);
            t.Rows[0]["parmvalue"] = "again";
            t.Rows[1]["parmvalue"] = "lost";
            Assert.False(ParmAdapter().Update(t));
            Assert.Equal("P1=changed;", Parms());

            // one adapter saves again and again, with a transaction of its own or without one
            MyDbUpdateAdapter adapter = ParmAdapter();
            t = DirectDbHelper.FillData("select cmpyid, parmid, parmvalue from tsysparm where cmpyid = 'T005'", CommandType.Text, new DataTable());
            // Three saves through one adapter on a new fill. A bool formats as True or False, so
            // the last save, made without a transaction, leaves "saved False".
            foreach (bool usingTrans in new[] { true, true, false })
            {
                t.Rows[0]["parmvalue"] = "saved " + usingTrans;
                Assert.True(adapter.Update(t, usingTrans));
            }
            Assert.Equal("P1=saved False;", Parms());
            object id;
            // With NewIdentity set, UpdateAndGetID on a plain update still succeeds but returns
            // null for the id.
            adapter.NewIdentity = 7;
            Assert.True(adapter.UpdateAndGetID(t, true, out id));
            Assert.Null(id);
        }

        [Fact]
        public void DatabaseType_UndefinedValueFallsBackToSqlServer()
        {
            DatabaseInfo info = new DatabaseInfo { DatabaseType = DbProviderType.Odbc };
            // An undefined enum value reads back as SqlServer on DatabaseInfo and on
            // DirectDbManger alike. Before the change, the new manager reports Odbc, and its
            // constructor applies the same fallback.
            info.DatabaseType = (DbProviderType)99;
            Assert.Equal(DbProviderType.SqlServer, info.DatabaseType);

            DirectDbManger m = new DirectDbManger();
            Assert.Equal(DbProviderType.Odbc, m.DatabaseType);
            m.DatabaseType = (DbProviderType)99;
            Assert.Equal(DbProviderType.SqlServer, m.DatabaseType);
            Assert.Equal(DbProviderType.SqlServer, new DirectDbManger("", 30, (DbProviderType)99).DatabaseType);
        }
    }
}
