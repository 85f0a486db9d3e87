/*
 * Re-registers the DCube3.ocx ActiveX control from the DCube folder beside the executable. The
 * constructor sets the CLSID and key used by the ActiveX base class.
 */
using System.IO;
using System.Windows.Forms;
using Belnevan.IECore;
using Belnevan.UIService;

namespace Belnevan.MyWebBrowser2
{
    /// <summary>
    /// DCube 控件重新注册以重启打印权限
    /// </summary>
    public class CompletedProcessor_DCube : CompletedProcessor_ActiveXBase, IWebDocCompletedProcessor
    {
        public CompletedProcessor_DCube()
        {
            this.ActiveXCLSID = "6d63f73d-3688-3000-9c0f-00a0c90f29fc";
            this.Key = "dcuberegister";
        }

        protected override bool DoRegister(ExtendedWebBrowser browser)
        {
            string dcubeRegPath = Path.Combine(Application.StartupPath, "DCube");
            dcubeRegPath = Path.Combine(dcubeRegPath, "DCube3.ocx");
            if (File.Exists(dcubeRegPath))
            {
                // Registration is skipped when the file is absent, yet the notice below is still
                // shown and true returned.
                Belnevan.CommonService2.COMUtils.Register(dcubeRegPath);
            }
            PromptTextHelper.ShowNotify("DCUBE控件重新注册.");
            return true;
        }
    }
}
