/*
 * Base DataSet for print data sets, guaranteeing a system table named _SYS_ with a string
 * _SYS_KEYID column alongside any tables a subclass adds. A subclass can reshape that table by
 * overriding InitSysTable. It can fill the table from a source row by overriding
 * _SYS_TableTransform, which SetSysTableValue calls; SetSysTableValueById instead writes a single
 * key row. Both setters recreate the table if it was removed, clear its rows and accept changes,
 * so the result reads as unchanged data. The attribute class beside it carries a table name and a
 * display name for marking tables.
 */
using System;
using System.Data;

namespace Belnevan.PrinterTool
{
    /// <summary>
    /// 所有报表的数据集都必须从这个类继承
    /// </summary>
    public class PrintDataBase : DataSet
    {
        public const string _SYSTABLENAME_ = "_SYS_";
        public const string _SYS_KEYID = "_SYS_KEYID";

        public PrintDataBase()
        {
            if (!this.Tables.Contains(_SYSTABLENAME_))
            {
                DataTable tbl = InitSysTable();
                this.Tables.Add(tbl);
            }
        }

        #region Print System Table .
        /// <summary>
        /// The Init method can create empty System Table .
        /// The virtual method can create empty System Table
        /// the best way :override this method.
        /// </summary>
        protected virtual DataTable InitSysTable()
        {
            DataTable sysTable = new DataTable(_SYSTABLENAME_)
            {
                Columns = { { _SYS_KEYID, typeof(string) } }
            };
            return sysTable;
        }

        protected void SetSysTableValue(DataRow srcRow)
        {
            if (!this.Tables.Contains(_SYSTABLENAME_))
            {
                DataTable tbl = InitSysTable();
                this.Tables.Add(tbl);
            }

            // Old rows are cleared before the transform so the table reflects only the current
            // source row; with the base transform, the table simply ends up empty.
            this.Tables[_SYSTABLENAME_].Clear();
            _SYS_TableTransform(this.Tables[_SYSTABLENAME_], srcRow);
            // AcceptChanges marks the new rows as Unchanged.
            this.Tables[_SYSTABLENAME_].AcceptChanges();
        }

        protected void SetSysTableValueById(string inKeyId)
        {
            if (!this.Tables.Contains(_SYSTABLENAME_))
            {
                DataTable sysTbl = InitSysTable();
                this.Tables.Add(sysTbl);
            }

            DataTable tt = this.Tables[_SYSTABLENAME_];
            if (null == tt) return;

            tt.Clear();
            // BeginLoadData turns off notifications, index maintenance and constraints until
            // EndLoadData.
            tt.BeginLoadData();
            DataRow newRow = tt.NewRow();
            // Any failure to set the key, for example an overridden table lacking a _SYS_KEYID
            // column, is swallowed, and the row is still added without the key.
            try
            {
                newRow[_SYS_KEYID ] = inKeyId;
            }
            catch
            { }
            // After this step the table holds exactly one row.
            tt.Rows.Add(newRow);
            tt.EndLoadData();
            this.Tables[_SYSTABLENAME_].AcceptChanges();
        }
        #endregion

        #region [Virtual method :_SYS_TableTransform]
        /// <summary>
        /// Does nothing in the base class, whether srcRow is null or not; overrides decide how
        /// srcRow populates destTbl.
        /// </summary>
        protected virtual void _SYS_TableTransform(System.Data.DataTable destTbl, System.Data.DataRow srcRow)
        {
            if (null == srcRow) return;            
        }
        #endregion
    }

    /// <summary>
    /// 打印用的数据集表结构标识,表示当前的表将作为打印的一个数据表源,参与报表的数据提供.
    /// </summary>
    public class PrintDataTableAttribute : System.Attribute
    {
        #region [add property]
        /// <summary>
        /// Backing fields for TableName and DisplayName; both stay null unless the properties are
        /// set.
        /// </summary>
        private string _tableName;
        private string _displayName;
        #endregion
        #region [construct ]
        public PrintDataTableAttribute()
        {
        }

        public PrintDataTableAttribute(string tableName, string displayName)
            : this()
        {
        }
        #endregion

        #region [property]
        public string TableName
        {
            get { return _tableName; }
            set { _tableName = value; }
        }

        public string DisplayName
        {
            get { return _displayName; }
            set { _displayName = value; }
        }
        #endregion
    }
}
