/*
 * Carries one command's text, type, timeout and parameters so it can be run later.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace Belnevan.DatabaseLibrary
{
    /// <summary>
    /// 一条数据库命令：命令文本、类型、超时时间和参数
    /// </summary>
    public class MyDbCommandItem
    {
        public string MyCommandText = string.Empty;
        public CommandType MyCommandType = CommandType.Text;
        /// <summary>
        /// Read once when the item is created, so a later change to the configured timeout leaves
        /// existing items unchanged.
        /// </summary>
        public int MyCommandTimeout = DBSharedConfig.CurrentCmdTimeout;
        public List<DbParameter> MyListParameters = new List<DbParameter>();
        /// <summary>
        /// 是否使用该命令（MyDbUpdateAdapter 只为使用中的命令项创建命令）
        /// </summary>
        public bool IsUsed = true;
    }
}
