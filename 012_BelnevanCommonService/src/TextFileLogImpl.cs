/*
 * Writes log entries as UTF-8 text, appended to one file per day under LogFolder. Each WriteLog
 * overload builds a timestamped entry with an optional title, priority, parameters and exception
 * text. The entry is then appended under a lock shared by every instance, and a failed write is
 * only reported to the debug output.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;

namespace Belnevan.CommonService
{
    /// <summary>
    /// 文本文件日志：每天一个文件（LogFolder\yyyyMMdd.log），追加写入。
    /// </summary>
    public class TextFileLogImpl : IMyLog
    {
        /// <summary>
        /// The lock is static, so every instance in the process takes turns writing, even instances
        /// that use different folders.
        /// </summary>
        private static readonly object fLock = new object();

        public TextFileLogImpl()
        {
            LogFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log");
        }

        /// <summary>
        /// 日志目录，默认为程序目录下的 Log
        /// </summary>
        public string LogFolder { get; set; }

        #region IMyLog 成员

        public void WriteLog(string message)
        {
            Write(null, message, 0, null, null);
        }

        public void WriteLog(string message, Exception e, params object[] parameters)
        {
            Write(null, message, 0, e, parameters);
        }

        public void WriteLog(string title, string message, int priority, Exception e, params object[] parameters)
        {
            Write(title, message, priority, e, parameters);
        }

        #endregion

        private void Write(string title, string message, int priority, Exception e, object[] parameters)
        {
            DateTime now = DateTime.Now;
            StringBuilder sb = new StringBuilder();
            sb.Append(now.ToString("yyyy-MM-dd HH:mm:ss.fff"));
            if (!string.IsNullOrEmpty(title))
            {
                sb.Append(" [").Append(title).Append("]");
            }
            // Priority 0 is what the two shorter overloads pass and is left out; priority 3 adds "
            // (3)".
            if (priority != 0)
            {
                sb.Append(" (").Append(priority).Append(")");
            }
            sb.Append(" ").AppendLine(message);
            if (null != parameters && parameters.Length > 0)
            {
                // Parameters are joined by ", ", so the parameters 5 and "A01" give the line "5,
                // A01".
                sb.AppendLine(string.Join(", ", parameters));
            }
            if (null != e)
            {
                sb.AppendLine(e.ToString());
            }

            // 日志写入失败不影响调用方（日志常在异常处理中调用）
            try
            {
                lock (fLock)
                {
                    // CreateDirectory does nothing when the folder already exists, so it can run
                    // on every write.
                    Directory.CreateDirectory(LogFolder);
                    // The file name uses the same now as the entry's timestamp, so an entry and
                    // its file always agree on the day.
                    File.AppendAllText(Path.Combine(LogFolder, now.ToString("yyyyMMdd") + ".log"), sb.ToString(), Encoding.UTF8);
                }
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.Message);
            }
        }
    }
}
