/*
 * Saves the print record table's added, changed and deleted rows in one transaction through
 * TypedDataSaver and returns its success flag.
 */
using Common.IBLL;
using Common.TypedData;

namespace ClientMain
{
    /// <summary>
    /// IBLL_TD_TSysBillPrintRecordData on the program's database.
    /// </summary>
    public class BLL_TD_TSysBillPrintRecordData : IBLL_TD_TSysBillPrintRecordData
    {
        public bool SaveData_TSysBillPrintRecord(TD_TSysBillPrintRecordData data)
        {
            return TypedDataSaver.Save(data.TSysBillPrintRecord);
        }
    }
}
