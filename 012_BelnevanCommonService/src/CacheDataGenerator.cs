/*
 * Builds a DataTable snapshot of the entries in CacheHelper.CacheItems for display.
 * CacheManagerDataTable fixes six typed columns in its constructor, and ConvertToData fills one
 * row per cache entry, storing the two mode enums as their integer values. Each call returns a new
 * table, so later cache changes do not alter a table already returned.
 */
using System;
using System.Data;
using System.Linq;

namespace Belnevan.CommonService
{
    /// <summary>显示缓存内容的类。</summary>
    public class CacheDataGenerator
    {
        /// <summary>创建一个新对象。</summary>
        public CacheDataGenerator()
        {
        }

        /// <summary>将创建的缓存对象转换的数据显示。</summary>
        /// <returns></returns>
        public CacheManagerDataTable ConvertToData()
        {
            CacheManagerDataTable rev = new CacheManagerDataTable();

            DataRow dr = null;
            foreach (var kv in CacheHelper.CacheItems)
            {
                dr = rev.NewRow();

                dr[CacheManagerDataTable.C_Key] = kv.Key;
                // Enums go in as int because the mode columns are typed int; a Function create
                // mode, for example, is stored as 2.
                dr[CacheManagerDataTable.C_ItemGetMode] = (int)kv.Value.ItemGetMode;
                dr[CacheManagerDataTable.C_ItemCreateMode] = (int)kv.Value.ItemCreateMode;
                dr[CacheManagerDataTable.C_ItemRefreshTimeSpan] = kv.Value.ItemRefreshTimeSpan;
                dr[CacheManagerDataTable.C_ItemMemo] = kv.Value.ItemMemo;
                dr[CacheManagerDataTable.C_LoadInSingleThread] = kv.Value.LoadInSingleThread;

                // Rows are added one by one, so an empty cache yields a table with its columns but
                // no rows.
                rev.Rows.Add(dr);
            }

            return rev;
        }
    }

    /// <summary>显示缓存内容的数据表。</summary>
    public class CacheManagerDataTable : DataTable
    {
        public const string C_Key = "Key";
        public const string C_ItemGetMode = "ItemGetMode";
        public const string C_ItemCreateMode = "ItemCreateMode";
        public const string C_ItemRefreshTimeSpan = "ItemRefreshTimeSpan";
        public const string C_ItemMemo = "ItemMemo";
        public const string C_LoadInSingleThread = "LoadInSingleThread";


        public CacheManagerDataTable()
        {
            TableName = "CacheManagerDataTable";

            MyInitColumns();
        }

        /// <summary>列名初始化。</summary>
        public void MyInitColumns()
        {
            MyAddColumn(C_Key, typeof(string));
            MyAddColumn(C_ItemGetMode, typeof(int));
            MyAddColumn(C_ItemCreateMode, typeof(int));
            MyAddColumn(C_ItemRefreshTimeSpan, typeof(TimeSpan));
            MyAddColumn(C_ItemMemo, typeof(string));
            MyAddColumn(C_LoadInSingleThread, typeof(bool));
        }

        /// <summary>添加列设置。</summary>
        /// <param name="colName"></param>
        /// <param name="tp"></param>
        private void MyAddColumn(string colName, Type tp)
        {
            // Skipping existing names lets MyInitColumns run again without DataTable throwing a
            // duplicate column error.
            if (!Columns.Contains(colName))
            {
                Columns.Add(colName, tp);
            }
        }
    }
}
