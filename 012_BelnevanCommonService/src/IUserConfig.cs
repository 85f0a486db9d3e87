/*
 * Declares key/value user settings: add or update, delete, read one value or row, and read
 * everything as a table or a dictionary.
 */
using System.Collections.Generic;
using System.Data;

namespace Belnevan.CommonService
{
    /// <summary>用户配置（键/值）服务。</summary>
    public interface IUserConfig
    {
        bool AddUpdate(string key, string value);

        bool Delete(string key);

        string GetValue(string key);

        DataRow GetDataRow(string key);

        DataTable GetAllTable();

        Dictionary<string, string> GetAllValues();
    }
}
