using System;

namespace Belnevan.IECore
{
    /// <summary>
    /// What an IWebNavigateFilter gets: the browser's navigating arguments, whose Url it may replace.
    /// </summary>
    public class WebNavigateFilterEventArgs : EventArgs
    {
        public readonly BrowserExtendedNavigatingEventArgs innerEventArgs;

        public WebNavigateFilterEventArgs(BrowserExtendedNavigatingEventArgs innerEventArgs)
        {
            this.innerEventArgs = innerEventArgs;
        }
    }
}
