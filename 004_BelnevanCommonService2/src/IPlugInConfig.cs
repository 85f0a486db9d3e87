using System.Windows.Forms;

namespace Belnevan.CommonService2
{
    /// <summary>
    /// 插件的属性配置界面的接口
    /// </summary>
    public interface IPlugInConfig
    {
        /// <summary>
        /// 返回配置界面的 Form
        /// </summary>
        /// <value>Form</value>
        Form PlugForm
        {
            // The host reads this form to show the plug-in's settings screen.
            get;
        }

        /// <summary>
        /// According to the key get the current Plug status
        /// </summary>
        /// <param name="key">key : The Status you want get </param>
        /// <returns>bool</returns>
        bool GetPlugInStatus(string key);

    }
}
