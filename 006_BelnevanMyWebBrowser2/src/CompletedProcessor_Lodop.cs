/*
 * The constructor sets ActiveXCLSID and Key for CompletedProcessor_ActiveXBase. DoRegister picks a
 * 64-bit or 32-bit control file under the application's startup folder based on GetOSBit,
 * registers it through COMUtils when the file exists, shows a notification and returns true.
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
    public class CompletedProcessor_Lodop:CompletedProcessor_ActiveXBase, IWebDocCompletedProcessor
    {
        public CompletedProcessor_Lodop()
            : base()
        {
            this.ActiveXCLSID = "2105C259-1E0C-4534-8141-A753534CB4CA";
            this.Key = "lodopregister";
        }

        protected override bool DoRegister(ExtendedWebBrowser browser)
        {
            string filepath = string.Empty;

            // For example, when GetOSBit reports 64 the path becomes the startup folder plus
            // Lodop\64\CAOSOFT_WEB_PRINT_lodop64.ocx; any other value takes the 32-bit folder.
            if (GetOSBit() == 64)
            {
                filepath = Path.Combine(Application.StartupPath, "Lodop\\64");
                filepath = Path.Combine(filepath, "CAOSOFT_WEB_PRINT_lodop64.ocx");
            }
            else
            {
                filepath = Path.Combine(Application.StartupPath, "Lodop\\32");
                filepath = Path.Combine(filepath, "CAOSOFT_WEB_PRINT_lodop.ocx");
            }

            // When the file is absent nothing is registered, yet the notification and the true
            // result still follow.
            if (File.Exists(filepath))
            {
                COMUtils.Register(filepath);
            }

            PromptTextHelper.ShowNotify("LODOP控件重新注册.");

            return true;
        }
        
    }
}
