using System;

namespace Belnevan.IECore
{
    /// <summary>
    /// A window that shows web pages: the top panel's address box opens its address in one.
    /// </summary>
    public interface IWebForm
    {
        void Open(Uri uri);
    }
}
