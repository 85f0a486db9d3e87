using System.Data;
using System.IO;

namespace Common.TypedData
{
    /// <summary>
    /// 类型化数据集的扩展方法
    /// </summary>
    public static class _Extender
    {
        /// <summary>
        /// 把数据源中的表行合并到类型化数据集的同名表中（按列名对应，有主键时按主键覆盖）
        /// </summary>
        /// <param name="data">类型化数据集</param>
        /// <param name="tableName">目标表名</param>
        /// <param name="source">数据源（同名表，没有同名表时取第一张表）</param>
        public static void MyMerge(this DataSet data, string tableName, DataSet source)
        {
            if (source == null || source.Tables.Count == 0)
                return;
            DataTable from = source.Tables.Contains(tableName) ? source.Tables[tableName] : source.Tables[0];
            DataTable to = data.Tables[tableName];
            // Columns are matched by name; IndexOf falls back to a case-insensitive match, so the
            // lower-case names a database returns still find the typed columns.
            int[] map = new int[to.Columns.Count];
            for (int i = 0; i < map.Length; i++)
                map[i] = from.Columns.IndexOf(to.Columns[i].ColumnName);
            to.BeginLoadData();
            foreach (DataRow fromRow in from.Rows)
            {
                object[] values = new object[map.Length];
                for (int i = 0; i < map.Length; i++)
                    values[i] = map[i] < 0 ? null : fromRow[map[i]];
                to.LoadDataRow(values, LoadOption.OverwriteChanges);
            }
            to.EndLoadData();
        }

        /// <summary>
        /// 读出流中余下的全部字节
        /// </summary>
        public static byte[] ReadFully(this Stream stream)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                stream.CopyTo(ms);
                return ms.ToArray();
            }
        }
    }
}
