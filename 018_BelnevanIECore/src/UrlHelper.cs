using System;

namespace Belnevan.IECore
{
    public static class UrlHelper
    {
        /// <summary>
        /// The address typed by the user as an absolute Uri; an address without a scheme is taken
        /// as http. Null when the text is no address.
        /// </summary>
        public static Uri GetUriFromString(string text)
        {
            Uri uri;
            if (Uri.TryCreate(text, UriKind.Absolute, out uri) && !string.IsNullOrEmpty(uri.Host))
            {
                return uri;
            }
            if (Uri.TryCreate("http://" + text, UriKind.Absolute, out uri) && uri.Host.Contains("."))
            {
                return uri;
            }
            return null;
        }
    }
}
