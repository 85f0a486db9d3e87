/*
 * Keeps per-user key/value settings in an XML file. Each call builds a fresh two-column table
 * keyed on the key column and reads the file into it when the file exists. After a change the
 * whole table is written back. AddUpdate and Delete hold one static lock across load, change and
 * save, so two instances in one process can't interleave their read-modify-write; reads lock only
 * while loading. Nothing is cached between calls, so the next call sees whatever the file holds
 * then.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;

namespace Belnevan.CommonService
{
    /// <summary>
    /// 用户配置：键/值行保存在用户配置目录下的 XML 文件中（每次操作读写该文件）。
    /// </summary>
    public class UserConfigImpl : IUserConfig
    {
        /// <summary>键列名</summary>
        public const string C_Key = "ConfigKey";
        /// <summary>值列名</summary>
        public const string C_Value = "ConfigValue";

        /// <summary>
        /// Static, so it is shared by every instance, even ones whose ConfigFile points elsewhere.
        /// </summary>
        private static readonly object fLock = new object();

        public UserConfigImpl()
        {
            // Only a default: callers may set ConfigFile to another path before using the
            // instance.
            ConfigFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Belnevan", "UserConfig.xml");
        }

        /// <summary>
        /// 配置文件，默认为 %APPDATA%\Belnevan\UserConfig.xml
        /// </summary>
        public string ConfigFile { get; set; }

        #region IUserConfig 成员

        public bool AddUpdate(string key, string value)
        {
            lock (fLock)
            {
                DataTable table = Load();
                // Find works because Load makes the key column the primary key; a key that is not
                // in the file gives null.
                DataRow row = table.Rows.Find(key);
                if (null == row)
                {
                    table.Rows.Add(key, value);
                }
                else
                {
                    // Only the value changes; the row keeps its place, so the file's row order
                    // stays as it was.
                    row[C_Value] = value;
                }
                Save(table);
                return true;
            }
        }

        public bool Delete(string key)
        {
            lock (fLock)
            {
                DataTable table = Load();
                DataRow row = table.Rows.Find(key);
                if (null == row)
                {
                    // An absent key writes nothing and reports false.
                    return false;
                }
                table.Rows.Remove(row);
                Save(table);
                return true;
            }
        }

        /// <summary>
        /// 未配置的键返回空字符串
        /// </summary>
        public string GetValue(string key)
        {
            DataRow row = GetDataRow(key);
            // Convert.ToString turns a stored DBNull into an empty string too, so a missing key
            // and an empty value look the same.
            return null == row ? string.Empty : Convert.ToString(row[C_Value]);
        }

        public DataRow GetDataRow(string key)
        {
            // Each call loads a new table, so the returned row belongs to a copy; changing it does
            // not touch the file.
            return GetAllTable().Rows.Find(key);
        }

        public DataTable GetAllTable()
        {
            lock (fLock)
            {
                return Load();
            }
        }

        public Dictionary<string, string> GetAllValues()
        {
            Dictionary<string, string> values = new Dictionary<string, string>();
            foreach (DataRow row in GetAllTable().Rows)
            {
                // Keys are unique under the primary key, so no entry is overwritten here.
                values[(string)row[C_Key]] = Convert.ToString(row[C_Value]);
            }
            return values;
        }

        #endregion

        private DataTable Load()
        {
            DataTable table = new DataTable("UserConfig");
            table.Columns.Add(C_Key, typeof(string));
            table.Columns.Add(C_Value, typeof(string));
            table.PrimaryKey = new DataColumn[] { table.Columns[C_Key] };
            if (File.Exists(ConfigFile))
            {
                table.ReadXml(ConfigFile);
            }
            return table;
        }

        private void Save(DataTable table)
        {
            // Creates the folder on the first save; an existing folder is left as it is.
            Directory.CreateDirectory(Path.GetDirectoryName(ConfigFile));
            table.WriteXml(ConfigFile);
        }
    }
}
