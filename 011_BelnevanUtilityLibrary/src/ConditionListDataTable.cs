/*
 * Builds the two-column lookup tables behind the filter and sort condition boxes. It provides
 * fixed tables for sort order, comparison and logic operators, plus one built from a grid's
 * visible bound columns.
 */
using System.Data;
using System.Windows.Forms;

namespace Belnevan.UtilityLibrary
{
    /// <summary>
    /// 过滤和排序条件下拉框的数据：每张表两列，ValueName 显示，Value 写入表达式。
    /// </summary>
    public static class ConditionListDataTable
    {
        /// <summary>
        /// These tables are static and shared by every caller, so rows added to one are seen
        /// everywhere.
        /// </summary>
        public static readonly DataTable OrderTable = NewTable("升序", "ASC", "降序", "DESC");
        public static readonly DataTable CompareTable = NewTable("等于", "=", "不等于", "<>", "大于", ">",
            "大于等于", ">=", "小于", "<", "小于等于", "<=", "包含", "like");
        public static readonly DataTable OperationTable = NewTable("并且", "and", "或者", "or");

        /// <summary>
        /// 表格中绑定了数据的可见列：显示列标题，值为数据列名
        /// </summary>
        public static DataTable GetGridColumnTable(MyDataGridView grid)
        {
            DataTable dt = NewTable();
            foreach (DataGridViewColumn col in grid.Columns)
            {
                // Hidden and unbound columns are skipped; rows follow the order of the grid's
                // column collection.
                if (col.Visible && !string.IsNullOrEmpty(col.DataPropertyName))
                {
                    dt.Rows.Add(col.HeaderText, col.DataPropertyName);
                }
            }
            return dt;
        }

        private static DataTable NewTable(params string[] nameValues)
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("ValueName");
            dt.Columns.Add("Value");
            // Arguments come in name and value pairs, so OrderTable's four arguments give two
            // rows. An odd count throws IndexOutOfRangeException on the last name.
            for (int i = 0; i < nameValues.Length; i += 2)
            {
                dt.Rows.Add(nameValues[i], nameValues[i + 1]);
            }
            return dt;
        }
    }
}
