/*
 * Provides two services. The first encrypts and decrypts connection strings, guarded by a shape
 * test that decides whether a value already looks encrypted. The second is a set of static
 * wrappers around the IUserConfig service, which is resolved from MyAppContext.MainAppContainer on
 * every call. The string constants are key names used with that store. The wrappers return false,
 * an empty string or null when no IUserConfig is resolved.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using Unity;

namespace Belnevan.CommonService
{
    /// <summary>
    /// 用户配置服务：
    /// </summary>
    public sealed class UserConfigHelper
    {
        #region 常量

        /// <summary>
        /// 导航区位置
        /// </summary>
        public const string C_navtreedock = "C_navtreedock";
        /// <summary>
        /// 网络访问模式：除第一次启动外，应从当前配置表中读取配置
        /// </summary>
        public const string C_netmodeconfig = "C_netmodeconfig";
        /// <summary>
        /// 皮肤配置
        /// </summary>
        public const string C_userskinname = "C_userskinname";
        /// <summary>
        /// 侧边Panel隐藏或显示
        /// </summary>
        public const string C_panelvisible = "C_panelvisible";

        /// <summary>
        /// 公司ID
        /// </summary>
        public const string C_companyID = "C_companyID";

        /// <summary>
        /// 操作员账号
        /// </summary>
        public const string C_userCode = "C_userCode";

        /// <summary>
        /// 操作员密码
        /// </summary>
        public const string C_password = "C_password";

        /// <summary>
        /// 操作员登陆仓库ID
        /// </summary>
        public const string C_WHID = "C_WHID";

        /// <summary>
        /// 打印机设置
        /// </summary>
        public const string C_BillPrinter = "C_BillPrinter";

        #endregion

        #region 连接字符串加密

        public static string EncryptConnectionString(string connString)
        {
            if (string.IsNullOrEmpty(connString))
            {
                return connString;
            }

            // This check makes encryption idempotent: a value that already passes the ciphertext
            // test is returned unchanged, so encrypting twice gives the same result as encrypting
            // once.
            if (IsCypherConnValue(connString))
            {
                return connString;
            }

            string connStringEncrypt = DEncryptHelper.Encrypt(connString);

            return connStringEncrypt;
        }
        public static string DecryptConnectionString(string cypherConnString)
        {
            if (string.IsNullOrEmpty(cypherConnString))
            {
                return cypherConnString;
            }

            // Plain connection strings pass through unchanged, so callers can decrypt values that
            // were stored either way.
            if (IsCypherConnValue(cypherConnString))
            {
                string connStringDecrypt = DEncryptHelper.Decrypt(cypherConnString);
                return connStringDecrypt;
            }
            else
            {
                return cypherConnString;
            }
        }
        /// <summary>
        /// Example: "Server=a;Database=b" contains ';' and is treated as plain text. "QUJD" has
        /// length 4, no ';' and no '=', so it is treated as ciphertext. So is a plain value such as
        /// "abcd", which Encrypt would return as-is.
        /// </summary>
        private static bool IsCypherConnValue(string value)
        {
            // Heuristic: a value without ';' whose length is a multiple of 4 counts as ciphertext,
            // unless it holds a '=' before its base64 padding, as a "key=value" pair does.
            bool result = !value.Contains(";") && ((value.Length % 4) == 0) && !value.TrimEnd('=').Contains("=");
            return result;
        }

        #endregion

        #region 用户配置操作API

        public static bool AddUpdate(string key, string value)
        {
            IUserConfig myconfig = ResolveUserConfig();
            // These wrappers only stand in for the service. The value returned on a missing
            // service (false, string.Empty or null) differs by member and matches the return type.
            if (null == myconfig)
            {
                return false;
            }

            return myconfig.AddUpdate(key, value);
        }
        public static bool Delete(string key)
        {
            IUserConfig myconfig = ResolveUserConfig();
            if (null == myconfig)
            {
                return false;
            }

            return myconfig.Delete(key);
        }
        public static string GetValue(string key)
        {
            IUserConfig myconfig = ResolveUserConfig();
            if (null == myconfig)
            {
                return string.Empty;
            }

            return myconfig.GetValue(key);
        }
        public static DataRow GetDataRow(string key)
        {
            IUserConfig myconfig = ResolveUserConfig();
            if (null == myconfig)
            {
                return null;
            }

            return myconfig.GetDataRow(key);
        }
        public static DataTable GetAllTable()
        {
            IUserConfig myconfig = ResolveUserConfig();
            if (null == myconfig)
            {
                return null;
            }

            return myconfig.GetAllTable();
        }
        public static Dictionary<string, string> GetAllValues()
        {
            IUserConfig myconfig = ResolveUserConfig();
            if (null == myconfig)
            {
                return null;
            }

            return myconfig.GetAllValues();
        }

        public static IUserConfig ResolveUserConfig()
        {
            IUnityContainer c = MyAppContext.MainAppContainer;
            // The service is resolved again on each call, so a registration made after startup is
            // used by the next call.
            var userConfigObj = c.Resolve<IUserConfig>();
            return userConfigObj;
        }

        #endregion
    }
}
