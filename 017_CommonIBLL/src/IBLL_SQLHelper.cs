using System.Data;

namespace Common.IBLL
{
    /// <summary>
    /// 直接执行SQL的业务接口
    /// </summary>
    public interface IBLL_SQLHelper
    {
        /// <summary>在一个事务中依次执行多条语句，全部成功返回true，否则全部回滚</summary>
        bool ExecuteBatchNonQuery(params string[] sqlList);

        /// <summary>返回结果集中第一行第一列的值</summary>
        object ExecuteScalar(string cmdText, CommandType cmdType);

        /// <summary>用查询结果填充数据集中的指定表，返回该数据集</summary>
        DataSet FillData(string cmdText, CommandType cmdType, DataSet data, string tableName);
    }
}
