namespace Belnevan.CommonService2
{
    /// <summary>
    /// Downloads the server's data into the client's local database (the top panel's hidden
    /// download item); true when the download completed.
    /// </summary>
    public interface IDownloadLocalData
    {
        bool DownloadData();
    }
}
