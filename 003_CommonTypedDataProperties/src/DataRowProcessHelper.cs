/*
 * Fills the null cells of a row with a default for the column's type, leaving auto-increment,
 * read-only and already set columns alone.
 */
using System;
using System.Data;

namespace Common.TypedData
{
    /// <summary>
    /// 数据行处理
    /// </summary>
    public static class DataRowProcessHelper
    {
        /// <summary>
        /// 给行中为空的列按列类型赋默认值：字符串为空串，数值为0，布尔为false，时间为当前时间
        /// </summary>
        public static void SetDefaultValueOfRow(DataRow row)
        {
            foreach (DataColumn col in row.Table.Columns)
            {
                if (col.AutoIncrement || col.ReadOnly || !row.IsNull(col))
                    continue;
                Type t = col.DataType;
                if (t == typeof(string))
                    row[col] = string.Empty;
                else if (t == typeof(DateTime))
                    row[col] = DateTime.Now;
                else if (t == typeof(bool))
                    row[col] = false;
                else if (t.IsPrimitive || t == typeof(decimal))
                    row[col] = Convert.ChangeType(0, t);
            }
        }
    }
}
