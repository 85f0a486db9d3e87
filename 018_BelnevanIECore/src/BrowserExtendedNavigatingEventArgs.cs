using System;
using System.ComponentModel;

namespace Belnevan.IECore
{
    /// <summary>
    /// A navigation about to start: its address, which a handler may replace, and Cancel.
    /// </summary>
    public class BrowserExtendedNavigatingEventArgs : CancelEventArgs
    {
        public BrowserExtendedNavigatingEventArgs(Uri url)
        {
            Url = url;
        }

        public Uri Url { get; set; }
    }
}
