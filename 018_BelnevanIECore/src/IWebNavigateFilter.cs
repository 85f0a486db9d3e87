namespace Belnevan.IECore
{
    /// <summary>
    /// Runs before each navigation of a web form, and may change its address (innerEventArgs.Url).
    /// </summary>
    public interface IWebNavigateFilter
    {
        string Key { get; }

        bool DoFilter(WebNavigateFilterEventArgs e);
    }
}
