using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using Belnevan.DatabaseLibrary;

namespace ClientMain
{
    /// <summary>
    /// Saves the added, changed and deleted rows of typed tables to the table of the same name, all
    /// in one transaction, through DatabaseProcessor and DbUpdateStruction. The commands take the
    /// row values as parameters; rows are found by the table's primary key, so a table without one
    /// can only add rows.
    /// </summary>
    internal static class TypedDataSaver
    {
        public static bool Save(params DataTable[] tables)
        {
            DbProviderType dbType = DBSharedConfig.CurrentDbType;
            using (DbConnection conn = MyDbProviderManager.GetDbProviderFactory(dbType).CreateConnection())
            {
                conn.ConnectionString = DBSharedConfig.CurrentDbString;
                conn.Open();
                DbTransaction trans = conn.BeginTransaction();
                DbUpdateStruction[] updates = tables.Select(t => CreateUpdate(conn, trans, dbType, t)).ToArray();
                DatabaseProcessor processor = new DatabaseProcessor();
                processor.dbType = dbType;
                // DoUpdateDataSet stops at the first table that fails; its own scope does not reach
                // this connection, so the transaction here makes the tables commit or roll back together.
                bool ok = processor.DoUpdateDataSet(updates);
                if (ok)
                    trans.Commit();
                else
                    trans.Rollback();
                return ok;
            }
        }

        private static DbUpdateStruction CreateUpdate(DbConnection conn, DbTransaction trans, DbProviderType dbType, DataTable table)
        {
            List<DataColumn> all = table.Columns.Cast<DataColumn>().ToList();
            List<DataColumn> keys = table.PrimaryKey.ToList();
            List<DataColumn> others = all.Except(keys).ToList();
            int n = 0;
            DbCommand insert = CreateCommand(conn, trans, "insert into " + table.TableName + " (" + string.Join(", ", all.Select(c => c.ColumnName)) + ") values ("
                + string.Join(", ", all.Select(c => Marker(dbType, n++))) + ")", all, DataRowVersion.Current);
            if (keys.Count == 0)
                return new DbUpdateStruction(table, insert, null, null);
            n = 0;
            string set = string.Join(", ", others.Select(c => c.ColumnName + " = " + Marker(dbType, n++)));
            string where = " where " + string.Join(" and ", keys.Select(c => c.ColumnName + " = " + Marker(dbType, n++)));
            DbCommand update = CreateCommand(conn, trans, "update " + table.TableName + " set " + set + where, others, DataRowVersion.Current);
            AddParameters(update, keys, DataRowVersion.Original);
            n = 0;
            where = " where " + string.Join(" and ", keys.Select(c => c.ColumnName + " = " + Marker(dbType, n++)));
            DbCommand delete = CreateCommand(conn, trans, "delete from " + table.TableName + where, keys, DataRowVersion.Original);
            return new DbUpdateStruction(table, insert, update, delete);
        }

        /// <summary>
        /// ODBC and OLE DB take positional markers; SQL Server takes named ones.
        /// </summary>
        private static string Marker(DbProviderType dbType, int index)
        {
            if (dbType == DbProviderType.Odbc || dbType == DbProviderType.OleDb)
                return "?";
            return "@p" + index;
        }

        private static DbCommand CreateCommand(DbConnection conn, DbTransaction trans, string text, List<DataColumn> columns, DataRowVersion version)
        {
            DbCommand cmd = conn.CreateCommand();
            cmd.Transaction = trans;
            cmd.CommandTimeout = DBSharedConfig.CurrentCmdTimeout;
            cmd.CommandText = text;
            AddParameters(cmd, columns, version);
            return cmd;
        }

        private static void AddParameters(DbCommand cmd, List<DataColumn> columns, DataRowVersion version)
        {
            foreach (DataColumn c in columns)
            {
                DbParameter p = cmd.CreateParameter();
                p.ParameterName = "@p" + cmd.Parameters.Count;
                p.SourceColumn = c.ColumnName;
                p.SourceVersion = version;
                cmd.Parameters.Add(p);
            }
        }
    }
}
