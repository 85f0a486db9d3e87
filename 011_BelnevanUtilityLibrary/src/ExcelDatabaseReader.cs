/*
 * Reads Excel workbooks through an OLE DB connection and returns either the names of the sheets or
 * one sheet's rows as a DataTable. Both methods build the connection from GetConnectionString, so
 * the two flags must be set before the call that should use them. Errors are not raised. A failed
 * read gives null instead.
 */
using System;
using System.Data.OleDb;
using System.Data;

namespace Belnevan.UtilityLibrary
{
    public class ExcelDatabaseReader
    {
        /// <summary>
        /// Default true means the sheet's first row is used for column names (HDR=Yes).
        /// </summary>
        private bool _firstRowAsColumn = true;
        /// <summary>
        /// Default false keeps the driver's per-column type guess (IMEX=0). True asks it to read
        /// mixed columns as text.
        /// </summary>
        private bool _allColumnAsText = false;

        public bool FirstRowAsColumn
        {
            get { return _firstRowAsColumn; }
            set { _firstRowAsColumn = value; }
        }
        public bool AllColumnAsText
        {
            get { return _allColumnAsText; }
            set { _allColumnAsText = value; }
        }

        private string GetConnectionString(string fileName)
        {
            string con = "Provider=Microsoft.Jet.OLEDB.4.0;"
                    + "Data Source=" + fileName
                    + "; Jet OLEDB:Engine Type=5;"
                    +"Extended Properties=\"Excel 8.0;";
            // With the default flags the extended part ends as "Excel 8.0; HDR=Yes; IMEX=0",
            // closed by the quote appended below.
            con += this.FirstRowAsColumn ? " HDR=Yes;" :" HDR=No;";
            con += this.AllColumnAsText ? " IMEX=1" : " IMEX=0";
            con += "\"";
            return con;
        }
        public DataTable LoadSpecifiedSheet(string fileName, string sheetName)
        {
            using (OleDbConnection conn = new OleDbConnection(GetConnectionString(fileName)))
            {
                DataTable data = new DataTable();
                // Removing ']' keeps the whole name inside the brackets. For example, "Sales$"
                // gives "select * from [Sales$]", and a null name gives "select * from []".
                string query = "select * from [" + (sheetName ?? string.Empty).Replace("]", string.Empty) + "]";
                try
                {
                    conn.Open();
                    OleDbCommand command = new OleDbCommand(query, conn);
                    OleDbDataAdapter adapter = new OleDbDataAdapter();
                    adapter.SelectCommand = command;
                    adapter.Fill(data);
                    return data;
                }
                catch
                {
                    // Any failure, including a missing file or an unknown sheet, is turned into
                    // null, so callers must check for null.
                    return null;
                }
            }
        }
        public string[] LoadSchemaFromFile(string fileName)
        {
            string[] sheetNames = null;
            using (OleDbConnection conn = new OleDbConnection(GetConnectionString(fileName)))
            {
                try
                {
                    conn.Open();
                    // The single null restriction asks for tables of every type. Each sheet or
                    // named range in the workbook is one row here.
                    DataTable schemaTable = conn.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new object[] { null });
                    if (schemaTable.Rows.Count > 0)
                    {
                        sheetNames = new string[schemaTable.Rows.Count];
                        int i = 0;
                        foreach (DataRow dr in schemaTable.Rows)
                        {
                            sheetNames[i] = dr["TABLE_NAME"].ToString();
                            i++;
                        }
                    }
                }
                catch
                {
                   
                }
            }
            // The result stays null when the workbook has no tables or the open or query failed,
            // never an empty array.
            return sheetNames;
        }
       

    }
}
