/*
 * Names the four database providers that the library's code selects between.
 */
namespace Belnevan.DatabaseLibrary
{
    public enum DbProviderType
    {
        SqlServer, Oracle, Odbc, OleDb
    }
}
