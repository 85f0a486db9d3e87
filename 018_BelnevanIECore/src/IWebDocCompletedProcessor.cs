using System.Windows.Forms;

namespace Belnevan.IECore
{
    /// <summary>
    /// Runs when a document of a web form's browser has completed (fills the page, checks its controls).
    /// </summary>
    public interface IWebDocCompletedProcessor
    {
        string Key { get; }

        bool DoProcessor(ExtendedWebBrowser browser, WebBrowserDocumentCompletedEventArgs e);
    }
}
