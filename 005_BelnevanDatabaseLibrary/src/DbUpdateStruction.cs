/*
 * Pairs a DataTable with optional insert, update and delete commands and writes the table's
 * pending row changes to the database. DoUpdate checks IsValid and creates a data adapter from the
 * provider factory for the given type. It then hands the adapter only the non-null commands and
 * calls Update, returning the affected row count or -1. The fields are public and are read only
 * when DoUpdate runs.
 */
using System;
using System.Data.Common;
using System.Data;

namespace Belnevan.DatabaseLibrary
{
    /// <summary>
    /// 数据库更新结构
    /// </summary>
    public class DbUpdateStruction
    {
        /// <summary>
        /// 更新表
        /// </summary>
        public DataTable table;
        /// <summary>
        /// 插入语句
        /// </summary>
        public DbCommand insertCommand;
        /// <summary>
        /// 更新语句
        /// </summary>
        public DbCommand updateCommand;
        /// <summary>
        /// 删除语句
        /// </summary>
        public DbCommand deleteCommand;

        /// <summary>
        /// 数据库更新结构初始化
        /// </summary>
        public DbUpdateStruction() { }
        /// <summary>
        /// 数据库更新结构初始化
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="insert"></param>
        /// <param name="update"></param>
        /// <param name="delete"></param>
        public DbUpdateStruction(DataTable dt, DbCommand insert, DbCommand update, DbCommand delete) 
        {
            // References are stored unchecked. A null table or null commands are allowed here and
            // are only rejected later by IsValid.
            table = dt;
            insertCommand = insert;
            updateCommand = update;
            deleteCommand = delete;
        }

        /// <summary>
        /// 该数据库更新机构是否有效
        /// </summary>
        public bool IsValid
        {
            get
            {
                if (null == table)
                    return false;
                // One command is enough to pass. Update still throws when the table holds a kind
                // of changed row that has no matching command, for example added rows when only an
                // update command is set; DoUpdate catches that and returns -1.
                if (null == insertCommand && null == updateCommand && null == deleteCommand)
                    return false;
                return true;
            }
        }

        /// <summary>
        /// 执行数据库更新
        /// </summary>
        /// <param name="dbType"></param>
        /// <returns></returns>
        public int DoUpdate(DbProviderType dbType)
        {
            // -1 covers both an invalid structure and a failed update, while 0 means no row was
            // written.
            if (!IsValid)
                return -1;

            // A new adapter is created and disposed on each call, so nothing carries over between
            // DoUpdate calls except the table and command references.
            using (DbDataAdapter ad = MyDbProviderManager.GetDbProviderFactory(dbType).CreateDataAdapter())
            {
                IDbDataAdapter ida = ad;

                if (null != insertCommand)
                {
                    ida.InsertCommand = insertCommand;
                }

                if (null != updateCommand)
                {
                    ida.UpdateCommand = updateCommand;
                }

                if (null != deleteCommand)
                {
                    ida.DeleteCommand = deleteCommand;
                }

                try
                {
                    // Example: two added rows and one modified row that all succeed return 3.
                    int i = ad.Update(table);
                    return i;
                }
                catch (Exception e)
                {
                    // Only the message and the exception are logged. Rows already sent before the
                    // failing row are not rolled back here.
                    Belnevan.CommonService.LogHelper.RunLogger(e.Message, e);
                    return -1;
                }
            }
        }
    }
}
