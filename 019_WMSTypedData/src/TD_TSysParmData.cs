/*
 * A typed DataSet with one table, TSysParm, whose string columns CmpyId, ParmId and ParmValue are
 * keyed on the CmpyId and ParmId pair. The nested table overrides the DataTable factory methods,
 * so copies of the table and its new rows come out as the typed classes.
 */
using System;
using System.Data;

namespace WMS.TypedData
{
    /// <summary>
    /// 系统参数（TSysParm）
    /// </summary>
    public class TD_TSysParmData : DataSet
    {
        public TD_TSysParmData()
        {
            this.DataSetName = "TD_TSysParmData";
            this.Tables.Add(new TSysParmDataTable());
        }

        public TSysParmDataTable TSysParm
        {
            get { return (TSysParmDataTable)this.Tables["TSysParm"]; }
        }

        public class TSysParmDataTable : DataTable
        {
            public TSysParmDataTable()
            {
                this.TableName = "TSysParm";
                DataColumn cmpyId = this.Columns.Add("CmpyId", typeof(string));
                DataColumn parmId = this.Columns.Add("ParmId", typeof(string));
                this.Columns.Add("ParmValue", typeof(string));
                // With this two-column key, adding a second row with the same CmpyId and ParmId
                // pair throws, and Rows.Find can search by the pair.
                this.PrimaryKey = new DataColumn[] { cmpyId, parmId };
            }

            public DataColumn ParmValueColumn
            {
                get { return this.Columns["ParmValue"]; }
            }

            /// <summary>按主键（公司、参数）查找；没有时返回 null。</summary>
            public TSysParmRow FindByCmpyIdParmId(string CmpyId, string ParmId)
            {
                // Find takes key values in PrimaryKey order, CmpyId first, then ParmId.
                return (TSysParmRow)this.Rows.Find(new object[] { CmpyId, ParmId });
            }

            protected override DataTable CreateInstance() { return new TSysParmDataTable(); }
            protected override Type GetRowType() { return typeof(TSysParmRow); }
            /// <summary>
            /// NewRow builds rows through this, so the cast in FindByCmpyIdParmId holds.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new TSysParmRow(builder); }
        }

        public class TSysParmRow : DataRow
        {
            internal TSysParmRow(DataRowBuilder rb) : base(rb) { }
        }
    }
}
