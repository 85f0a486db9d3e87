/*
 * Holds print templates as a typed data set of two tables: template names with their flags, and
 * template contents, both keyed by DirId and FmtName. Each table's overrides make NewRow create
 * its own typed row class, which the indexers, enumerators and Add methods cast to. The Add
 * methods fill a new row through ItemArray in constructor column order and attach it at once, so
 * the key rules are checked on the add. The data set defines no relation between the two tables;
 * the shared key pair is their only link.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Common.TypedData
{
    /// <summary>
    /// 打印模板列表（TSysPrtList）与模板内容（TSysPrtFormats）
    /// </summary>
    public class TD_TSysPrtListData : DataSet
    {
        public TD_TSysPrtListData()
        {
            this.DataSetName = "TD_TSysPrtListData";
            this.Tables.Add(new TSysPrtListDataTable());
            this.Tables.Add(new TSysPrtFormatsDataTable());
        }

        public TSysPrtListDataTable TSysPrtList
        {
            get { return (TSysPrtListDataTable)this.Tables["TSysPrtList"]; }
        }

        public TSysPrtFormatsDataTable TSysPrtFormats
        {
            get { return (TSysPrtFormatsDataTable)this.Tables["TSysPrtFormats"]; }
        }

        public class TSysPrtListDataTable : DataTable, IEnumerable<TSysPrtListRow>
        {
            public TSysPrtListDataTable()
            {
                this.TableName = "TSysPrtList";
                DataColumn dirId = this.Columns.Add("DirId", typeof(string));
                DataColumn fmtName = this.Columns.Add("FmtName", typeof(string));
                // Defaults let a row built by NewRow read Memo, ReportType and the two flags
                // without hitting DBNull; DirId and FmtName have no default.
                this.Columns.Add("Memo", typeof(string)).DefaultValue = string.Empty;
                this.Columns.Add("ReportType", typeof(string)).DefaultValue = string.Empty;
                this.Columns.Add("IsDefault", typeof(bool)).DefaultValue = false;
                this.Columns.Add("IsInternal", typeof(bool)).DefaultValue = false;
                // The composite key makes both columns non-null and their pair unique, so adding a
                // second row with the same DirId and FmtName throws ConstraintException.
                // CaseSensitive is not set here, so the comparison follows the data set, which
                // ignores case by default.
                this.PrimaryKey = new DataColumn[] { dirId, fmtName };
            }

            public DataColumn DirIdColumn { get { return this.Columns["DirId"]; } }
            public DataColumn FmtNameColumn { get { return this.Columns["FmtName"]; } }
            public DataColumn IsDefaultColumn { get { return this.Columns["IsDefault"]; } }

            public int Count { get { return this.Rows.Count; } }

            public TSysPrtListRow this[int index] { get { return (TSysPrtListRow)this.Rows[index]; } }

            public IEnumerator<TSysPrtListRow> GetEnumerator() { return this.Rows.Cast<TSysPrtListRow>().GetEnumerator(); }
            IEnumerator IEnumerable.GetEnumerator() { return this.GetEnumerator(); }

            public TSysPrtListRow AddTSysPrtListRow(string DirId, string FmtName, string Memo, string ReportType, bool IsDefault, bool IsInternal)
            {
                TSysPrtListRow row = (TSysPrtListRow)this.NewRow();
                // Values must follow the constructor's column order: DirId, FmtName, Memo,
                // ReportType, IsDefault, IsInternal.
                row.ItemArray = new object[] { DirId, FmtName, Memo, ReportType, IsDefault, IsInternal };
                this.Rows.Add(row);
                return row;
            }

            public TSysPrtListRow FindByDirIdFmtName(string DirId, string FmtName)
            {
                // Rows.Find matches the primary key in its declared order, DirId then FmtName, and
                // returns null when no row matches.
                return (TSysPrtListRow)this.Rows.Find(new object[] { DirId, FmtName });
            }

            protected override DataTable CreateInstance() { return new TSysPrtListDataTable(); }
            protected override Type GetRowType() { return typeof(TSysPrtListRow); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new TSysPrtListRow(builder); }
        }

        public class TSysPrtListRow : DataRow
        {
            internal TSysPrtListRow(DataRowBuilder rb) : base(rb) { }

            public string DirId { get { return (string)this["DirId"]; } set { this["DirId"] = value; } }
            public string FmtName { get { return (string)this["FmtName"]; } set { this["FmtName"] = value; } }
            public string Memo { get { return (string)this["Memo"]; } set { this["Memo"] = value; } }
            public string ReportType { get { return (string)this["ReportType"]; } set { this["ReportType"] = value; } }
            /// <summary>
            /// Cast getters throw InvalidCastException on DBNull; the column defaults keep fresh
            /// rows clear of that, but a value loaded as DBNull still throws.
            /// </summary>
            public bool IsDefault { get { return (bool)this["IsDefault"]; } set { this["IsDefault"] = value; } }
            public bool IsInternal { get { return (bool)this["IsInternal"]; } set { this["IsInternal"] = value; } }
        }

        public class TSysPrtFormatsDataTable : DataTable, IEnumerable<TSysPrtFormatsRow>
        {
            public TSysPrtFormatsDataTable()
            {
                this.TableName = "TSysPrtFormats";
                DataColumn dirId = this.Columns.Add("DirId", typeof(string));
                DataColumn fmtName = this.Columns.Add("FmtName", typeof(string));
                this.Columns.Add("PrtFileContent", typeof(string)).DefaultValue = string.Empty;
                // Uses the same key pair as TSysPrtList, so each template has at most one content
                // row.
                this.PrimaryKey = new DataColumn[] { dirId, fmtName };
            }

            public int Count { get { return this.Rows.Count; } }

            public TSysPrtFormatsRow this[int index] { get { return (TSysPrtFormatsRow)this.Rows[index]; } }

            public IEnumerator<TSysPrtFormatsRow> GetEnumerator() { return this.Rows.Cast<TSysPrtFormatsRow>().GetEnumerator(); }
            IEnumerator IEnumerable.GetEnumerator() { return this.GetEnumerator(); }

            public TSysPrtFormatsRow AddTSysPrtFormatsRow(string DirId, string FmtName, string PrtFileContent)
            {
                TSysPrtFormatsRow row = (TSysPrtFormatsRow)this.NewRow();
                // ItemArray order is DirId, FmtName, PrtFileContent, as in the constructor.
                row.ItemArray = new object[] { DirId, FmtName, PrtFileContent };
                this.Rows.Add(row);
                return row;
            }

            /// <summary>
            /// These overrides make Clone, Copy and NewRow produce this typed table and
            /// TSysPrtFormatsRow, which the casts in this class depend on.
            /// </summary>
            protected override DataTable CreateInstance() { return new TSysPrtFormatsDataTable(); }
            protected override Type GetRowType() { return typeof(TSysPrtFormatsRow); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new TSysPrtFormatsRow(builder); }
        }

        public class TSysPrtFormatsRow : DataRow
        {
            internal TSysPrtFormatsRow(DataRowBuilder rb) : base(rb) { }

            public string DirId { get { return (string)this["DirId"]; } set { this["DirId"] = value; } }
            public string FmtName { get { return (string)this["FmtName"]; } set { this["FmtName"] = value; } }
            public string PrtFileContent { get { return (string)this["PrtFileContent"]; } set { this["PrtFileContent"] = value; } }
        }
    }
}
