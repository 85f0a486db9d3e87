using System.Data;
using Common.TypedData;

namespace Common.IBLL
{
    /// <summary>
    /// 打印模板（TSysPrtList、TSysPrtFormats）的业务接口
    /// </summary>
    public interface IBLL_TD_TSysPrtListData
    {
        /// <summary>取全部模板列表，表名TSysPrtList</summary>
        DataSet GetDataAll_TSysPrtList();

        /// <summary>按查询语句取模板列表，表名TSysPrtList</summary>
        DataSet GetDataBySql_TSysPrtList(string sql);

        /// <summary>在一个事务中保存模板列表与模板内容的增删改</summary>
        bool SaveData_TSysPrtList_TSysPrtFormats(TD_TSysPrtListData data);

        /// <summary>保存模板内容的增删改</summary>
        bool SaveData_TSysPrtFormats(TD_TSysPrtListData data);
    }
}
