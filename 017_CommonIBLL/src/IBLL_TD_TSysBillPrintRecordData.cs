using Common.TypedData;

namespace Common.IBLL
{
    /// <summary>
    /// 单据打印记录的业务接口
    /// </summary>
    public interface IBLL_TD_TSysBillPrintRecordData
    {
        /// <summary>保存打印记录的增删改</summary>
        bool SaveData_TSysBillPrintRecord(TD_TSysBillPrintRecordData data);
    }
}
