using System;
using System.Data;

namespace Belnevan.DatabaseLibrary
{
    /// <summary>
    /// 访问数据库的基类基
    /// </summary>
    public abstract class _SqlDALBase
    {
        /// <summary>
        /// 获取数据集
        /// </summary>
        /// <param name="cmdtext">查询语句</param>
        /// <param name="cmdtype">查询类型</param>
        /// <param name="data">数据集</param>
        /// <param name="tablename">表名</param>
        /// <returns>数据集</returns>
        protected DataSet FillDataSet(String cmdtext, CommandType cmdtype, DataSet data, string tablename)
        {
            // Fills the caller's DataSet in place and returns that same instance, so callers can
            // chain on the result or ignore it.
            DirectDbHelper.FillData(cmdtext, cmdtype, data, tablename);
            return data;
        }
    }
}
