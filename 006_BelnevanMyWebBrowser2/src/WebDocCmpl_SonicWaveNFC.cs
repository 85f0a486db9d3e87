/*
 * Watches loaded pages for an ActiveX control's CLSID and, when a page uses a control that is not
 * registered on the machine, hands off to a registration step. The base class searches the page
 * body's HTML and then, recursively, each frame whose document can be read. The SonicWaveNFC
 * subclass sets the CLSID and key in its constructor and overrides DoRegister to register the
 * control file stored beside the application. A WMI helper reports the processor address width.
 */
using System;
using System.IO;
using System.Windows.Forms;


using Belnevan.IECore;
using Belnevan.CommonService2;
using Belnevan.UIService;
using System.Management;

namespace Belnevan.MyWebBrowser2
{
    /// <summary>
    /// 检查ActiveX控件是否注册
    /// </summary>
    public class CompletedProcessor_ActiveXBase : IWebDocCompletedProcessor
    {
        private string _clsid = string.Empty;
        private string _key = string.Empty;
        public CompletedProcessor_ActiveXBase() 
        { 
        }


        protected virtual string ActiveXCLSID
        {
            get { return _clsid; }
            set { _clsid = value; }
        }

        public virtual string Key
        {
            get
            {
                return _key;
            }

            set
            {
                _key = value;
            }
        }

        public virtual bool DoProcessor(ExtendedWebBrowser browser, WebBrowserDocumentCompletedEventArgs e)
        {
            if (null == browser) return false;
            HtmlDocument doc = browser.Document;
            if (null == doc) return false;

            // A page without the CLSID needs nothing done and counts as handled, so true is
            // returned.
            bool find = IsIncCLSID(doc, this.ActiveXCLSID);
            if (!find) return true;

            bool isHave = COMUtils.IsRegistered(this.ActiveXCLSID);
            if (!isHave)
            {
                // In the base class DoRegister returns false, so a page that uses an unregistered
                // control reports failure unless a subclass overrides it.
                return DoRegister(browser);
            }

            return true;
        }

        /// <summary>
        /// 检查OCX控件CLSID是否存在于当前网页里面
        /// </summary>
        /// <param name="doc">网页文档对象</param>
        private bool IsIncCLSID(HtmlDocument doc, string clsid)
        {
            if (null == doc) return false;
            bool result = false;

            //检查网页中是否包含CLSID
            string strHtml = doc.Body.InnerHtml;
            if (!string.IsNullOrEmpty(strHtml))
            {
                // The match is a plain substring test for ActiveXCLSID in all-lowercase or
                // all-uppercase form, so a mixed-case spelling is not found. The clsid argument is
                // only passed on to the frame searches.
                result = strHtml.Contains(ActiveXCLSID.ToLower()) ||
                    strHtml.Contains(ActiveXCLSID.ToUpper());
            }

            //如果在网页中已检查到CLSID则返回，否则继续检查iframe中的html
            if (result) return result;
            else
            {
                // Frames are searched depth-first, and the loop stops at the first frame or nested
                // frame that contains the CLSID.
                for (int i = 0; i < doc.Window.Frames.Count; i++)
                {
                    // A frame from another domain refuses its document; it is not searched.
                    HtmlDocument f;
                    try
                    {
                        f = doc.Window.Frames[i].Document;
                    }
                    catch (UnauthorizedAccessException)
                    {
                        continue;
                    }
                    result = IsIncCLSID(f, clsid);
                    if (result) { break; }
                }
                return result;
            }
        }

        protected virtual bool DoRegister(ExtendedWebBrowser browser)
        {
            return false;
        }

        ///  <summary>   
        ///获取 操作系统的 位数   
        ///</summary>    
        public static int GetOSBit()
        {
            try
            {
                string addressWidth = string.Empty;
                ConnectionOptions mConn = new ConnectionOptions();
                ManagementScope mScope = new ManagementScope("\\\\localhost", mConn);
                ObjectQuery mQuery = new ObjectQuery("select AddressWidth from Win32_Processor");
                using (ManagementObjectSearcher mSearcher = new ManagementObjectSearcher(mScope, mQuery))
                using (ManagementObjectCollection mObjectCollection = mSearcher.Get())
                {
                    foreach (ManagementObject mObject in mObjectCollection)
                    {
                        // With several processor objects the last one's width is kept. With none,
                        // the string stays empty, int.Parse throws, and the catch returns 32.
                        addressWidth = mObject["AddressWidth"].ToString();
                        mObject.Dispose();
                    }
                }
                return int.Parse(addressWidth);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
                return 32;
            }
        }

    }

    /// <summary>
    /// 检查SonicWaveNFC控件是否注册
    /// </summary>
    public class CompletedProcessor_SonicWaveNFC : CompletedProcessor_ActiveXBase, IWebDocCompletedProcessor
    {
        public CompletedProcessor_SonicWaveNFC()
        {
            this.ActiveXCLSID = "8CA41E00-2D4E-4156-866A-8BCAD1439198";
            Key = "sonicwavenfcregister";
        }

        protected override bool DoRegister(ExtendedWebBrowser browser)
        {
            string fileName = string.Empty;
            // The control is expected at <startup folder>\SonicWaveNFC\SonicWaveNFC.ocx.
            fileName = Path.Combine(Application.StartupPath, "SonicWaveNFC");
            fileName = Path.Combine(fileName, "SonicWaveNFC.ocx");
            if (File.Exists(fileName))
            {
                COMUtils.Register(fileName);
            }
            // The notice is shown and true is returned even when the file is absent and nothing
            // was registered.
            PromptTextHelper.ShowNotify("SonicWaveNFC控件重新注册.");
            
            return true;
        }
    }
}
