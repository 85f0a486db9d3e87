/*
 * The constructor sets ActiveXCLSID and Key for CompletedProcessor_ActiveXBase. DoRegister
 * registers MwRFReader.dll from the MwRFReader folder under the startup path through COMUtils when
 * the file exists, then shows a notification and returns true whether or not registration ran.
 */
using System.IO;
using System.Windows.Forms;
using System.Security.Permissions;
using Belnevan.CommonService;
using Belnevan.CommonService2;
using Belnevan.IECore;
using Belnevan.UIService;


namespace Belnevan.MyWebBrowser2
{
    public class CompletedProcessor_MwRFReader:CompletedProcessor_ActiveXBase, IWebDocCompletedProcessor
    {
        public CompletedProcessor_MwRFReader()
            : base()
        {
            this.ActiveXCLSID = "524BFA54-1715-4436-B2B9-DC5E248BC1C3";
            this.Key = "mwrfreaderregister";
        }

        protected override bool DoRegister(ExtendedWebBrowser browser)
        {
            string filepath = string.Empty;

            filepath = Path.Combine(Application.StartupPath, "MwRFReader");
            filepath = Path.Combine(filepath, "MwRFReader.dll");
            
            if (File.Exists(filepath))
            {
                COMUtils.Register(filepath);
            }

            PromptTextHelper.ShowNotify("MwRFReader控件重新注册.");

            return true;
        }

    }
}
