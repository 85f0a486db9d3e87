/*
 * Fills form fields on a loaded web page by element id after each completed document. Two fields
 * get a fixed client value and the current subsystem id from MyAppContext. On the account host's
 * login page, AutoLoginWeb also types in the stored user id and password and clicks the login
 * button. The user info and subsystem id must be set in MyAppContext before pages load.
 */
using System;
using System.Linq;
using Belnevan.IECore;
using Belnevan.CommonService;
using System.Windows.Forms;

namespace Belnevan.MyWebBrowser2
{
    /// <summary>
    /// aspx协同系统登录都转给C/S程序控制,主要使C/S端注册一个编号,以便服务器端拆限制一个用户帐户只能一个客户端登录
    /// </summary>
    public class CompletedProcessor_AutoLogin : IWebDocCompletedProcessor
    {
        /// <summary>
        /// Passed to WebDocCmpl_Login.IsAccountHost together with the page URL when deciding
        /// whether to log in.
        /// </summary>
        public string Key { get { return "aspxlogin"; } }

        public bool DoProcessor(ExtendedWebBrowser browser, WebBrowserDocumentCompletedEventArgs e)
        {
            if (null == browser) return false;
            HtmlDocument doc = browser.Document;
            if (null == doc) return false;

            HtmlElement ele_1 = doc.All["textCode_31B3F440_CECB_4f02_B7A0_1EF6DC434184"];
            if (null != ele_1)
            {
                ele_1.SetAttribute("value", "CLIENT_TOKEN_PLACEHOLDER");
            }
            HtmlElement ele_2 = doc.All["textCode_F4B801C5_A90C_4ee5_A5B8_73D754EADD1F"];
            if (null != ele_2)
            {
                ele_2.SetAttribute("value", MyAppContext.CurSubSysId.ToString());
            }
            // Both tests must hold: the host check and a URL containing "login.aspx?url=". Other
            // pages on the host only get the two fields filled.
            if (WebDocCmpl_Login.IsAccountHost(browser.Url, Key) && browser.Url.AbsoluteUri.Contains("login.aspx?url="))
            {
                AutoLoginWeb(doc);
            }

            // Returns false whether or not the login ran.
            return false;
        }

        /// <summary>
        /// 协同系统登录,输入帐户口令,直接登录
        /// </summary>
        private bool AutoLoginWeb(HtmlDocument doc)
        {
            if (null == doc) return false;

            HtmlElement ele_user = doc.All["textUser"];
            if (null != ele_user)
            {
                ele_user.SetAttribute("value", MyAppContext.CurUserInfo.UserId);
            }
            HtmlElement ele_pwd = doc.All["textPassword"];
            if (null != ele_pwd)
            {
                ele_pwd.SetAttribute("value", MyAppContext.CurUserInfo.Password);
            }
            HtmlElement ele_Loginbtn = doc.All["ButtonLogin"];
            if (null != ele_Loginbtn)
            {
                // The button is clicked even when the user or password field was not found,
                // because a missing field is simply skipped.
                ele_Loginbtn.InvokeMember("click");
            }

            return true;
        }
    }
}
