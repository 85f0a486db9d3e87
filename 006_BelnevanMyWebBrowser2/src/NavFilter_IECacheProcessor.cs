/*
 * Rewrites each navigation URL to carry an extimeticks query parameter set from the current time,
 * so repeated requests for the same page use differing URLs. DoFilter leaves about:blank, file
 * URLs and already tagged URLs unchanged, and returns true on every path.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Security.Permissions;
using Belnevan.IECore;


namespace Belnevan.MyWebBrowser2
{
    public class NavFilter_IECacheProcessor : IWebNavigateFilter 
    {

        public const string ExTimeTicks = "extimeticks";

        /// <summary>
        /// 筛选器 KEY
        /// </summary>
        public string Key
        {
            get { return "iecacheclear"; }
        }


        /// <summary>
        /// 执行
        /// </summary>
        public bool DoFilter(WebNavigateFilterEventArgs e)
        {
            string newurl = string.Empty;
            // The tick goes before the fragment, which the browser does not send.
            string fragment = e.innerEventArgs.Url.Fragment;
            string oldurl = e.innerEventArgs.Url.AbsoluteUri;
            // For example, a URL ending in page?a=1#top has fragment "#top". The base ends in
            // page?a=1, and the final URL ends in page?a=1&extimeticks=N#top.
            oldurl = oldurl.Substring(0, oldurl.Length - fragment.Length);

            if (oldurl.Contains("about:blank"))  return true;
            if (e.innerEventArgs.Url.IsFile) return true;
            // The check is case-insensitive over the whole URL, so a URL this filter already
            // rewrote is not tagged a second time when it navigates again.
            if (oldurl.ToLower().Contains(ExTimeTicks)) return true;


            string timeticks = string.Format("{0}={1}", ExTimeTicks, DateTime.Now.Ticks.ToString());

            if (oldurl.Contains("?"))
            {
                newurl = oldurl + "&" + timeticks;
            }
            else
            {
                newurl = oldurl + "?" + timeticks;
            }

            e.innerEventArgs.Url = new Uri(newurl + fragment);
            return true;
        }

    }
}
