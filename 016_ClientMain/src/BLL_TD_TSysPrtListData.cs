using System.Data;
using Belnevan.DatabaseLibrary;
using Common.IBLL;
using Common.TypedData;

namespace ClientMain
{
    /// <summary>
    /// IBLL_TD_TSysPrtListData on the program's database: reads through DirectDbHelper, saves the
    /// typed tables' changes in one transaction (TypedDataSaver).
    /// </summary>
    public class BLL_TD_TSysPrtListData : IBLL_TD_TSysPrtListData
    {
        public DataSet GetDataAll_TSysPrtList()
        {
            return GetDataBySql_TSysPrtList("select * from TSysPrtList");
        }

        public DataSet GetDataBySql_TSysPrtList(string sql)
        {
            return DirectDbHelper.FillData(sql, CommandType.Text, new DataSet(), "TSysPrtList");
        }

        public bool SaveData_TSysPrtList_TSysPrtFormats(TD_TSysPrtListData data)
        {
            return TypedDataSaver.Save(data.TSysPrtList, data.TSysPrtFormats);
        }

        public bool SaveData_TSysPrtFormats(TD_TSysPrtListData data)
        {
            return TypedDataSaver.Save(data.TSysPrtFormats);
        }
    }
}
