/*
 * When a page finishes loading, fills the login form with the current user's id and password and
 * clicks its login button. This happens only for a page on the host configured for this processor
 * whose address contains "login".
 */
using System;
using System.Linq;
using Belnevan.IECore;
using System.Windows.Forms;
using Belnevan.CommonService;
using System.Configuration;

namespace Belnevan.MyWebBrowser2
{
    /// <summary>
    /// 网页完成事件主机（例如：密码自动登录）
    /// </summary>
    public class WebDocCmpl_Login : IWebDocCompletedProcessor
    {
        /// <summary>
        /// This value also serves as the prefix of the appSettings entry read by IsAccountHost, so
        /// it selects the "phploginhost" setting.
        /// </summary>
        public string Key
        {
            get { return "phplogin"; }
        }

        /// <summary>
        /// 执行自动登录
        /// </summary>
        public bool DoProcessor(ExtendedWebBrowser browser, WebBrowserDocumentCompletedEventArgs e)
        {
            if (null == browser) return false;
            HtmlDocument doc = browser.Document;
            if (null == doc) return false;

            // The address is lowercased before the test, so "Login" or "LOGIN" in the path or
            // query also match.
            if (IsAccountHost(browser.Url, Key) && browser.Url.ToString().ToLower().Contains("login"))
            {
                // Each element is looked up by its id or name, and a missing one is skipped. A
                // page without the button is filled but not submitted.
                HtmlElement userNameEle = doc.All["user_name"];
                if (null != userNameEle)
                {
                    userNameEle.SetAttribute("value", MyAppContext.CurUserInfo.UserId);
                }
                HtmlElement pwdEle = doc.All["password"];
                if (null != pwdEle)
                {
                    pwdEle.SetAttribute("value", MyAppContext.CurUserInfo.Password);
                }
                HtmlElement loginButtonEle = doc.All["login_button"];
                if (null != loginButtonEle)
                {
                    loginButtonEle.InvokeMember("click");
                }
               
            }
            // True is returned for any loaded document, whether or not the page matched.
            return true;

        }

     
        /// <summary>
        /// Only a page of the host named in appSettings key + "host" ("phploginhost",
        /// "aspxloginhost") gets the user's id and password; no host set, no page gets them.
        /// </summary>
        internal static bool IsAccountHost(Uri url, string key)
        {
            string host = ConfigurationManager.AppSettings[key + "host"];
            return !string.IsNullOrEmpty(host) && url.Host.Equals(host, StringComparison.OrdinalIgnoreCase);
        }

    }
}
