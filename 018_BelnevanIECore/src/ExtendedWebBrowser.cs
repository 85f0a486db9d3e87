using System;
using System.Windows.Forms;

namespace Belnevan.IECore
{
    /// <summary>
    /// The browser of the web forms. Before each navigation it raises StartNavigate, whose handlers
    /// may replace the address or cancel; a replaced address is navigated to in its place.
    /// </summary>
    public class ExtendedWebBrowser : WebBrowser
    {
        public event EventHandler<BrowserExtendedNavigatingEventArgs> StartNavigate;

        protected override void OnNavigating(WebBrowserNavigatingEventArgs e)
        {
            BrowserExtendedNavigatingEventArgs args = new BrowserExtendedNavigatingEventArgs(e.Url);
            if (null != StartNavigate)
            {
                StartNavigate(this, args);
            }
            if (args.Cancel || args.Url != e.Url)
            {
                e.Cancel = true;
                if (!args.Cancel)
                {
                    if (string.IsNullOrEmpty(e.TargetFrameName)) Navigate(args.Url);
                    else Navigate(args.Url, e.TargetFrameName);
                }
            }
            base.OnNavigating(e);
        }
    }
}
