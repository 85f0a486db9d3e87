/*
 * Declares setup, a full DataSet fetch, and an obsolete table-and-field lookup.
 */
namespace Belnevan.UIService
{
    public interface IMultiLanguage
    {
        void Initialize();
        System.Data.DataSet GetAllData();
        [System.Obsolete]
        string GetFieldValue(string tblName, string fldName);
    }
}
