/*
 * Lists every registered page-completed processor and navigation filter by key in a checked list.
 * Each check change is written straight to user config, so the form has no save step. The config
 * key is the prefix plus the plugin key. GetPlugInStatus reads the config on every call, so
 * callers see a change at once.
 */
using System.Drawing;
using System.Windows.Forms;
using Belnevan.CommonService;
using Belnevan.CommonService2;
using Belnevan.IECore;
using Unity;

namespace Belnevan.MyWebBrowser2
{
    /// <summary>
    /// 插件设置：按 Key 列出已注册的网页完成处理器与导航筛选器，逐个开关，保存在用户配置中（未设置过的插件为开）
    /// </summary>
    public class PlugInConfigForm : Form, IPlugInConfig
    {
        /// <summary>
        /// 用户配置中插件开关的键前缀
        /// </summary>
        public const string C_PlugInPrefix = "C_plugin_";

        private readonly CheckedListBox listPlugIns = new CheckedListBox();
        private readonly Button btnClose = new Button();

        public PlugInConfigForm()
        {
            this.Text = "插件设置";
            this.Size = new Size(320, 300);
            this.StartPosition = FormStartPosition.CenterScreen;
            this.MinimizeBox = false;
            this.MaximizeBox = false;
            this.ShowInTaskbar = false;
            this.listPlugIns.Dock = DockStyle.Fill;
            this.listPlugIns.CheckOnClick = true;
            IUnityContainer container = MyAppContext.MainAppContainer;
            foreach (IWebDocCompletedProcessor processor in container.ResolveAll<IWebDocCompletedProcessor>())
            {
                this.listPlugIns.Items.Add(processor.Key, GetPlugInStatus(processor.Key));
            }
            foreach (IWebNavigateFilter filter in container.ResolveAll<IWebNavigateFilter>())
            {
                this.listPlugIns.Items.Add(filter.Key, GetPlugInStatus(filter.Key));
            }
            // Attached after the items are added, so the initial checks write nothing to config.
            // NewValue is used because the checked state changes only after ItemCheck returns.
            this.listPlugIns.ItemCheck += (sender, e) => UserConfigHelper.AddUpdate(C_PlugInPrefix + this.listPlugIns.Items[e.Index],
                (e.NewValue == CheckState.Checked).ToString());
            this.btnClose.Text = "关闭";
            this.btnClose.Dock = DockStyle.Bottom;
            this.btnClose.DialogResult = DialogResult.OK;
            this.AcceptButton = this.btnClose;
            this.CancelButton = this.btnClose;
            // The filled list is added before the docked button, so the button takes its bottom
            // strip first and the list fills the rest.
            this.Controls.Add(this.listPlugIns);
            this.Controls.Add(this.btnClose);
        }

        public Form PlugForm
        {
            get { return this; }
        }

        public bool GetPlugInStatus(string key)
        {
            // Only the exact string "False", as written by bool.ToString, turns a plugin off; a
            // missing key or any other text counts as on.
            return UserConfigHelper.GetValue(C_PlugInPrefix + key) != bool.FalseString;
        }
    }
}
