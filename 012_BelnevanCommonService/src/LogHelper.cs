/*
 * Forwards each log call to every IMyLog implementation that is registered in
 * MyAppContext.MainAppContainer. The message also goes to Debug.WriteLine first, so debug output
 * appears even when no logger is registered. Null entries in the resolved list are skipped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using Unity;

namespace Belnevan.CommonService
{
    /// <summary>
    /// 日志助手
    /// </summary>
    public class LogHelper
    {
        public static void RunLogger(string message)
        {
            Debug.WriteLine(message);//无论是否显示业务日志，都记录调试日志
            List<IMyLog> list = GetLogList();
            for (int i = 0; i < list.Count; i++)
            {
                if (null == list[i])
                {
                    continue;
                }

                list[i].WriteLog(message);
            }
        }
        public static void RunLogger(string message, Exception e, params object[] parameters)
        {
            Debug.WriteLine(message);//无论是否显示业务日志，都记录调试日志
            var list = GetLogList();
            for (int i = 0; i < list.Count; i++)
            {
                if (null == list[i])
                {
                    continue;
                }

                list[i].WriteLog(message, e, parameters);
            }
        }
        public static void RunLogger(string title, string message, int priority, Exception e, params object[] parameters)
        {
            // Only the message, not the title, reaches the debug output.
            Debug.WriteLine(message);//无论是否显示业务日志，都记录调试日志
            var list = GetLogList();
            for (int i = 0; i < list.Count; i++)
            {
                if (null == list[i])
                {
                    continue;
                }

                list[i].WriteLog(title, message, priority, e, parameters);
            }
        }

        private static List<IMyLog> GetLogList()
        {
            IUnityContainer c = MyAppContext.MainAppContainer;
            // The loggers are resolved again on every call, so loggers registered after startup
            // receive later messages.
            var list = c.ResolveAll<IMyLog>().ToList();
            return list;
        }
    }
}
