/*
 * Maps a database type to its provider's shared factory instance.
 */
using System.Data.Common;
using System.Data.Odbc;
using System.Data.OleDb;
using System.Data.OracleClient;
using System.Data.SqlClient;

namespace Belnevan.DatabaseLibrary
{
    /// <summary>
    /// 根据数据库类型取得对应的数据提供程序工厂
    /// </summary>
    public class MyDbProviderManager
    {
        public static DbProviderFactory GetDbProviderFactory(DbProviderType dbType)
        {
            switch (dbType)
            {
                case DbProviderType.Oracle:
                    return OracleClientFactory.Instance;
                case DbProviderType.Odbc:
                    return OdbcFactory.Instance;
                case DbProviderType.OleDb:
                    return OleDbFactory.Instance;
                // Any value other than the three above gets SqlClient, so an unlisted type still
                // yields a factory rather than an error.
                default:
                    return SqlClientFactory.Instance;
            }
        }
    }
}
