/*
 * Keeps one process-wide set of database settings in static members: provider type, connection
 * string, command timeout, and the server, database, user and password values taken from that
 * string. Assigning CurrentDbString stores it, replaces DirectDbHelper's shared manager and then
 * re-parses the four values. Assigning CurrentCmdTimeout only stores it and replaces the manager.
 * InitConfig applies type, string and timeout in that order, so the manager is replaced once for
 * each of the two setters.
 */
using System;
using Licensing;

namespace Belnevan.DatabaseLibrary
{
    /// <summary>
    /// All members are static, so every caller in the process reads and writes the same
    /// configuration.
    /// </summary>
    public class DBSharedConfig
    {
        #region 共享属性

        /// <summary>
        /// 数据库数据集名称
        /// </summary>
        public const string DataSetName = "FZ_DataSet";

        /// <summary>
        /// 当前执行语句时使用的连接字符串。（用户设置的连接语句）
        /// </summary>
        private static string m_strCurConn = string.Empty;

        /// <summary>
        /// 数据库执行一条语句时(insert update delete)时使用的超时时间
        /// </summary>
        private static int _cmdTimeout = 120;

        /// <summary>
        /// 服务器名
        /// </summary>
        private static string _severname = "";

        /// <summary>
        /// 使用的数据库名
        /// </summary>
        private static string _dataname = "";

        /// <summary>
        /// 数据库访问的用户名
        /// </summary>
        private static string _user = "";

        /// <summary>
        /// 数据库连接的密码
        /// </summary>
        private static string _pwd = "";

        /// <summary>
        /// 获取或设置当前的数据库类型
        /// </summary>
        public static DbProviderType CurrentDbType = DbProviderType.SqlServer;

        /// <summary>
        /// 当前连接的数据库名
        /// </summary>
        public static string CurrentDbName = string.Empty;

        /// <summary>
        /// 获取或设置当前连接字符串
        /// </summary>
        public static string CurrentDbString
        {
            get { return m_strCurConn; }
            set
            {
                // The field is written before the manager is replaced and the string is parsed. A
                // null value is still stored and still replaces the manager, and then Split in
                // InitConnArray throws NullReferenceException.
                m_strCurConn = value;
                DirectDbHelper.ReInit();
                InitConnArray(m_strCurConn);
            }
        }

        /// <summary>
        /// 获取或设置当前连接的超时时间
        /// </summary>
        public static int CurrentCmdTimeout
        {
            get { return _cmdTimeout; }
            set
            {
                // Any int is accepted as given, including zero or negative values. Only the
                // manager is replaced; the parsed connection values are left as they are.
                _cmdTimeout = value;
                DirectDbHelper.ReInit();
            }
        }

        /// <summary>
        /// 连接服务器名
        /// </summary>
        public static string ServerName
        {
            get { return _severname; }
            // Writing this only stores the value. CurrentDbString and the manager stay unchanged,
            // and the next connection string with a matching segment overwrites it.
            set { _severname = value; }
        }

        /// <summary>
        /// 连接数据库名
        /// </summary>
        public static string DatabaseName
        {
            get { return _dataname; }
            set { _dataname = value; }
        }

        /// <summary>
        /// 连接用户名
        /// </summary>
        public static string DbUser
        {
            get { return _user; }
            set { _user = value; }
        }

        /// <summary>
        /// 连接密码
        /// </summary>
        public static string DbPwd
        {
            get { return _pwd; }
            set { _pwd = value; }
        }

        /// <summary>
        /// 根据拼接的连接字符串初始化服务器连接等
        /// </summary>
        /// <param name="inputConnString"></param>
        private static void InitConnArray(string inputConnString)
        {
            // Empty segments, such as the one after a trailing semicolon, match no marker and
            // change nothing.
            string[] connArray = inputConnString.Split(';');

            foreach(string s in connArray)
            {
                // Each segment is checked against all four markers with Contains rather than a
                // prefix test. One segment can therefore set several fields, and a later match
                // overwrites an earlier one. A field with no matching segment keeps its previous
                // value.
                if(s.Contains(LicenseLock.DecodeBase64Unicode("cwBlAHIAdgBlAHIAPQA=")))
                {
                    // The cut is positional: the first seven characters are dropped whatever they
                    // are, so leading spaces shift it. A segment shorter than the cut makes
                    // Substring throw ArgumentOutOfRangeException.
                    _severname = s.Substring(7);
                }
                if(s.Contains(LicenseLock.DecodeBase64Unicode("ZABhAHQAYQBiAGEAcwBlAD0A")))
                {
                    _dataname = s.Substring(9);
                }
                if(s.Contains(LicenseLock.DecodeBase64Unicode("dQBpAGQAPQA=")))
                {
                    _user = s.Substring(4);
                }
                if(s.Contains(LicenseLock.DecodeBase64Unicode("cABhAHMAcwB3AG8AcgBkAD0A")))
                {
                    _pwd = s.Substring(9);
                }
            }
        }

        /// <summary>
        /// 变更数据库连接字符串等
        /// </summary>
        /// <param name="inconnection"></param>
        /// <param name="intimeout"></param>
        /// <param name="intype"></param>
        public static void InitConfig(string inconnection, int intimeout, DbProviderType intype)
        {
            // The type is assigned first, so the manager that both setters rebuild uses it.
            CurrentDbType = intype;
            CurrentDbString = inconnection;
            // Example: InitConfig(s, 30, t) leaves type t, string s and timeout 30. The manager is
            // replaced twice, the last time after the timeout is stored.
            CurrentCmdTimeout = intimeout;
        }

        #endregion
    }
}
