/*
 * Holds bill print records as a strongly typed data set with one nine-column table and typed rows.
 * The table's overrides make NewRow build TSysBillPrintRecordRow objects, so the casts in the
 * indexer, the enumerator and NewTSysBillPrintRecordRow hold. The data set finds its table again
 * by the name the table constructor gives it. A row is created detached by
 * NewTSysBillPrintRecordRow, filled through its properties and attached by
 * AddTSysBillPrintRecordRow. The table sets no primary key and no column defaults, so duplicate
 * records are accepted and fresh cells stay DBNull.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Common.TypedData
{
    /// <summary>
    /// 单据打印记录（TSysBillPrintRecord）
    /// </summary>
    public class TD_TSysBillPrintRecordData : DataSet
    {
        public TD_TSysBillPrintRecordData()
        {
            this.DataSetName = "TD_TSysBillPrintRecordData";
            this.Tables.Add(new TSysBillPrintRecordDataTable());
        }

        public TSysBillPrintRecordDataTable TSysBillPrintRecord
        {
            // Looks the table up by the name set in its constructor; if a plain table of that name
            // took its place, the cast throws InvalidCastException.
            get { return (TSysBillPrintRecordDataTable)this.Tables["TSysBillPrintRecord"]; }
        }

        public class TSysBillPrintRecordDataTable : DataTable, IEnumerable<TSysBillPrintRecordRow>
        {
            public TSysBillPrintRecordDataTable()
            {
                this.TableName = "TSysBillPrintRecord";
                this.Columns.Add("DirId", typeof(string));
                this.Columns.Add("BillId", typeof(string));
                this.Columns.Add("PrintMode", typeof(int));
                this.Columns.Add("PrintType", typeof(int));
                this.Columns.Add("PrintEmp", typeof(string));
                this.Columns.Add("PrintTime", typeof(DateTime));
                this.Columns.Add("ClientName", typeof(string));
                this.Columns.Add("ClientIP", typeof(string));
                this.Columns.Add("Memo", typeof(string));
            }

            public int Count { get { return this.Rows.Count; } }

            public TSysBillPrintRecordRow this[int index] { get { return (TSysBillPrintRecordRow)this.Rows[index]; } }

            public IEnumerator<TSysBillPrintRecordRow> GetEnumerator() { return this.Rows.Cast<TSysBillPrintRecordRow>().GetEnumerator(); }
            IEnumerator IEnumerable.GetEnumerator() { return this.GetEnumerator(); }

            public TSysBillPrintRecordRow NewTSysBillPrintRecordRow()
            {
                // NewRow returns the typed row built by NewRowFromBuilder; it is not yet in Rows
                // until AddTSysBillPrintRecordRow adds it.
                return (TSysBillPrintRecordRow)this.NewRow();
            }

            public void AddTSysBillPrintRecordRow(TSysBillPrintRecordRow row)
            {
                this.Rows.Add(row);
            }

            /// <summary>
            /// Lets Clone and Copy produce this typed table instead of a plain DataTable, so its
            /// typed accessors keep working on the copies.
            /// </summary>
            protected override DataTable CreateInstance() { return new TSysBillPrintRecordDataTable(); }
            protected override Type GetRowType() { return typeof(TSysBillPrintRecordRow); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new TSysBillPrintRecordRow(builder); }
        }

        public class TSysBillPrintRecordRow : DataRow
        {
            internal TSysBillPrintRecordRow(DataRowBuilder rb) : base(rb) { }

            /// <summary>
            /// Getters cast the cell directly, so reading a DBNull cell throws
            /// InvalidCastException; DataRowProcessHelper.SetDefaultValueOfRow can fill such cells
            /// first.
            /// </summary>
            public string DirId { get { return (string)this["DirId"]; } set { this["DirId"] = value; } }
            public string BillId { get { return (string)this["BillId"]; } set { this["BillId"] = value; } }
            public int PrintMode { get { return (int)this["PrintMode"]; } set { this["PrintMode"] = value; } }
            public int PrintType { get { return (int)this["PrintType"]; } set { this["PrintType"] = value; } }
            public string PrintEmp { get { return (string)this["PrintEmp"]; } set { this["PrintEmp"] = value; } }
            public DateTime PrintTime { get { return (DateTime)this["PrintTime"]; } set { this["PrintTime"] = value; } }
            public string ClientName { get { return (string)this["ClientName"]; } set { this["ClientName"] = value; } }
            public string ClientIP { get { return (string)this["ClientIP"]; } set { this["ClientIP"] = value; } }
            public string Memo { get { return (string)this["Memo"]; } set { this["Memo"] = value; } }
        }
    }
}
