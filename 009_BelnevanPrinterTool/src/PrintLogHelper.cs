/*
 * Writes a print-log record without blocking the caller. DoInsert checks the keys, then hands the
 * values to a background task that runs PrintLogProcessor.Do and logs any exception so it does not
 * escape. Callers get no result and cannot tell when, or whether, the save finished.
 */
using System;
using System.Threading.Tasks;
using Belnevan.CommonService;
using Common.IBLL;
using Common.TypedData;
using System.Data.SqlClient;

namespace Belnevan.PrinterTool
{
    /// <summary>
    /// 打印日志操作
    /// </summary>
    public class PrintLogHelper
    {
        /// <summary>
        /// 打印日志增加
        /// </summary>
        /// <param name="dirid"></param>
        /// <param name="billid"></param>
        /// <param name="prtname"></param>
        public static void DoInsert(string dirid, string billid, string prtname)
        {
            // Uses print mode 0 and print type 0, which the parameter docs describe as print and
            // normal.
            DoInsert(dirid, billid, 0, 0, prtname);
        }

        /// <summary>
        /// 打印日志增加
        /// </summary>
        /// <param name="dirid"></param>
        /// <param name="billid"></param>
        /// <param name="printmode">0—打印 1—预览</param>
        /// <param name="printtype">0—正常 1—补打 2—重打</param>
        /// <param name="prtname"></param>
        public static void DoInsert(string dirid, string billid, int printmode, int printtype, string prtname)
        {
            // A missing directory id or bill id writes nothing and raises no error.
            if (string.IsNullOrEmpty(dirid) || string.IsNullOrEmpty(billid))
            {
                return;
            }

            // The arguments travel as the task's state tuple and are read back as Item1 to Item5
            // in the same order.
            Task.Factory.StartNew(state =>
                {
                    Tuple<string, string, int, int, string> args = (Tuple<string, string, int, int, string>)state;
                    try
                    {
                        bool suc = DoInsertNoThread(args.Item1, args.Item2, args.Item3, args.Item4, args.Item5);
                    }
                    catch (Exception ex)
                    {
                        // Any failure ends here and is logged with all five argument values,
                        // including a null prtname that throws inside Do.
                        LogHelper.RunLogger(ex.Message, ex, args.Item1, args.Item2, args.Item3, args.Item4, args.Item5);
                    }
                }, Tuple.Create(dirid, billid, printmode, printtype, prtname));
        }

        private static bool DoInsertNoThread(string dirid, string billid, int printmode, int printtype, string prtname)
        {
            PrintLogProcessor processor = new PrintLogProcessor();
            bool suc = processor.Do(dirid, billid, printmode, printtype, prtname);
            return suc;
        }
    }
}
