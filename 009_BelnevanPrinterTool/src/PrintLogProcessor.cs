/*
 * Builds one print-record row from the given values plus the current user, the current time, the
 * machine name and up to three local IP addresses. It then saves the row through the web invoker
 * and returns that call's success flag. GetIPAddress is used only to fill ClientIP.
 */
using System;
using System.Linq;
using System.Net;
using System.Text;
using Belnevan.CommonService;
using Common.IBLL;
using Common.TypedData;

namespace Belnevan.PrinterTool
{
    /// <summary>
    /// 增加打印日志
    /// </summary>
    public class PrintLogProcessor
    {
        /// <summary>
        /// 写日志
        /// </summary>
        /// <param name="dirid">单据目录</param>
        /// <param name="billid">单据编号</param>
        /// <param name="printmode">0—打印 1—预览</param>
        /// <param name="printtype">0—正常 1—补打 2—重打</param>
        /// <param name="prtname">格式名称</param>
        /// <returns></returns>
        public bool Do(string dirid, string billid, int printmode, int printtype, string prtname)
        {
            TD_TSysBillPrintRecordData dataObj = new TD_TSysBillPrintRecordData();
            TD_TSysBillPrintRecordData.TSysBillPrintRecordRow row = dataObj.TSysBillPrintRecord.NewTSysBillPrintRecordRow();
            // Runs before the assignments below, so those values replace any defaults it sets.
            DataRowProcessHelper.SetDefaultValueOfRow(row);
            row.DirId = dirid;
            row.BillId = billid;
            row.PrintMode = printmode;
            row.PrintType = printtype;
            row.PrintEmp = MyAppContext.CurUserInfo.UserId;
            row.PrintTime = DateTime.Now;
            row.ClientName = Environment.MachineName;
            row.ClientIP = GetIPAddress();
            // Keeps at most 220 characters, so a 300-character name is stored as its first 220; a
            // null name throws here.
            row.Memo = (prtname.Length > 220 ? prtname.Substring(0, 220) : prtname);
            dataObj.TSysBillPrintRecord.AddTSysBillPrintRecordRow(row);

            bool suc = InvokerWrapper.SharedInvoke<IBLL_TD_TSysBillPrintRecordData>(DataInvokeMode.Web).SaveData_TSysBillPrintRecord(dataObj);
            return suc;
        }

        private string GetIPAddress()
        {
            IPHostEntry ipHostEntry = Dns.GetHostEntry(Environment.MachineName);
            StringBuilder sbr = new StringBuilder();

            int count = 0;
            for (int i = 0; i < ipHostEntry.AddressList.Length; i++)
            {
                IPAddress ipa = ipHostEntry.AddressList[i];
                // Skips link-local, multicast, site-local and Teredo IPv6 addresses without
                // counting them.
                if (ipa.IsIPv6LinkLocal || ipa.IsIPv6Multicast || ipa.IsIPv6SiteLocal || ipa.IsIPv6Teredo)
                {
                    continue;
                }
                // Stops once three addresses have been added, so the result never holds more than
                // three.
                if (count > 2)
                {
                    break;
                }

                // Puts a semicolon before every added address except the first. For entries A
                // (link-local IPv6), B, C, D and E, the result is B;C;D.
                if (i > 0 && sbr.Length > 0)
                {
                    sbr.Append(";");
                }
                if (count <= 2)
                {
                    sbr.Append(ipa);
                    count++;
                }
            }
            return sbr.ToString();
        }
    }
}
