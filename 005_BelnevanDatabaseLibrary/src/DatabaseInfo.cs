/*
 * Holds the settings for one database connection: connection string, command timeout, provider
 * type and a free-form extra string. The DatabaseType setter turns any value outside the
 * DbProviderType enum into SqlServer, so the stored type is always a defined member. CopyFrom
 * overwrites this instance from another one through the setters, while GetCopy builds a new
 * instance holding the same four values.
 */
using System;

namespace Belnevan.DatabaseLibrary
{
    using System;

    //数据库的信息
    public class DatabaseInfo
    {
        string myConnectionString = string.Empty;
        /// <summary>
        /// The timeout of 600 applies until CommandTimeout is set; its setter accepts any int,
        /// including zero or negative values.
        /// </summary>
        int myCommandTimeout = 600;
        DbProviderType myDatabaseType = DbProviderType.SqlServer;
        string myExInfo = string.Empty;

        public DatabaseInfo()
        {
        }

        public string ConnectionString
        {
            get { return myConnectionString; }
            set
            {
                myConnectionString = value;
            }
        }

        public int CommandTimeout
        {
            get { return myCommandTimeout; }
            set { myCommandTimeout = value; }
        }

        /// <summary>
        /// 获取或设置当前数据库连接中间件的类型
        /// </summary>
        /// <remarks>
        /// 本属性主要用于获取或设置当前数据库连接中间件的类型。
        /// 在程序启动时，从配置文件中获取配置字符串，在本类构造函数中赋值。允许在程序中修改这个值
        /// 
        /// 如果传入的值不在预定义集合中，则采用默认设定，SqlServer
        /// </remarks>
        public DbProviderType DatabaseType
        {
            get { return myDatabaseType; }
            set
            {
                // Enum.IsDefined catches casts such as (DbProviderType)99, which would otherwise
                // be stored; such a value becomes SqlServer.
                if (System.Enum.IsDefined(typeof(DbProviderType), value))
                {
                    myDatabaseType = value;
                }
                else
                {
                    myDatabaseType = DbProviderType.SqlServer;
                }
            }
        }

        /// <summary>
        /// 用于供下一个开发团队写超出预想状况的，临时的数据库使用信息
        /// </summary>
        public string ExInfo
        {
            get { return myExInfo; }
            set { myExInfo = value; }
        }

        /// <summary>
        /// 当某个库给另外一个库赋值时，用此方法方便代码的编写。并能防止无知的人更改了关键信息
        /// </summary>
        /// <param name="inDBI"></param>
        public void CopyFrom(DatabaseInfo inDBI)
        {
            // Copying through the properties runs the DatabaseType check again; a null argument
            // throws NullReferenceException here, before any field changes.
            this.ConnectionString = inDBI.ConnectionString;
            this.CommandTimeout = inDBI.CommandTimeout;
            this.DatabaseType = inDBI.DatabaseType;
            this.ExInfo = inDBI.ExInfo;
        }

        public DatabaseInfo GetCopy()
        {
            DatabaseInfo resultDBI = new DatabaseInfo();

            // Only strings, an int and an enum value are transferred, so later edits to either
            // object do not affect the other.
            resultDBI.ConnectionString = this.myConnectionString;
            resultDBI.CommandTimeout = this.myCommandTimeout;
            resultDBI.DatabaseType = this.myDatabaseType;
            resultDBI.ExInfo = this.myExInfo;

            return resultDBI;
        }
    }
}
