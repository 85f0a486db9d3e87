/*
 * Declares a log sink with three WriteLog overloads, from a message alone up to title, priority,
 * exception and extra parameters.
 */
using System;

namespace Belnevan.CommonService
{
    /// <summary>日志记录器：在主容器中按名称注册，LogHelper 写入每一个。</summary>
    public interface IMyLog
    {
        void WriteLog(string message);

        void WriteLog(string message, Exception e, params object[] parameters);

        void WriteLog(string title, string message, int priority, Exception e, params object[] parameters);
    }
}
