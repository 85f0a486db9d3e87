/*
 * Hosts one browser page with an address bar and runs plugins around it. The constructor resolves
 * the plugin config, the filters and the processors once from the main container. Filters run when
 * the browser raises StartNavigate and when OpenUri is called; processors run after each completed
 * document; each runs only while GetPlugInStatus reports its key as on. Typed text goes through
 * OpenText, which opens it only when UrlHelper turns it into a Uri. OpenUri then navigates after
 * the filters unless they cancel.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Belnevan.CommonService;
using Belnevan.CommonService2;
using Belnevan.IECore;
using Unity;

namespace Belnevan.MyWebBrowser2
{
    /// <summary>
    /// 网页窗体（MDI子窗体）：地址栏与浏览器。导航前执行已注册的导航筛选器，网页完成后执行已注册的网页完成处理器，
    /// 各自只在插件设置（IPlugInConfig）中开启时执行
    /// </summary>
    public class WebForm : Form, IWebForm, IWebForm2
    {
        private readonly ToolStrip toolStrip = new ToolStrip();
        private readonly ToolStripSpringTextBox textUrl = new ToolStripSpringTextBox();
        private readonly ExtendedWebBrowser browser = new ExtendedWebBrowser();
        private readonly IPlugInConfig plugInConfig;
        private readonly IWebNavigateFilter[] filters;
        private readonly IWebDocCompletedProcessor[] processors;

        public WebForm()
        {
            IUnityContainer container = MyAppContext.MainAppContainer;
            plugInConfig = container.Resolve<IPlugInConfig>();
            // ToArray fixes the plugin lists at construction, so plugins registered later do not
            // reach this form.
            filters = container.ResolveAll<IWebNavigateFilter>().ToArray();
            processors = container.ResolveAll<IWebDocCompletedProcessor>().ToArray();

            this.Size = new Size(800, 540);
            this.textUrl.KeyPress += OnUrlKeyPress;
            this.toolStrip.Items.Add(this.textUrl);
            this.toolStrip.GripStyle = ToolStripGripStyle.Hidden;
            // Mono's tool strip keeps a hosted control's own width in a wider item: give it the item's width.
            this.toolStrip.LayoutCompleted += (sender, e) => this.textUrl.TextBox.Width = this.textUrl.Width;
            this.browser.Dock = DockStyle.Fill;
            this.browser.ScriptErrorsSuppressed = !SettingsHelper.Current.ShowScriptErrors;
            this.browser.StartNavigate += OnStartNavigate;
            this.browser.Navigated += (sender, e) => this.textUrl.Text = e.Url.ToString();
            this.browser.DocumentTitleChanged += (sender, e) => this.Text = this.browser.DocumentTitle;
            this.browser.DocumentCompleted += OnDocumentCompleted;
            this.Controls.Add(this.browser);
            this.Controls.Add(this.toolStrip);
        }

        public WebBrowser ActiveBrowser
        {
            get { return this.browser; }
        }

        public void Open(Uri uri)
        {
            OpenUri(uri);
        }

        public void OpenUri(Uri _uri)
        {
            BrowserExtendedNavigatingEventArgs e = new BrowserExtendedNavigatingEventArgs(_uri);
            // Filters run here directly on a fresh args object, and Cancel and Url are read back
            // from it afterwards, so navigation goes to the address left after filtering.
            OnStartNavigate(this.browser, e);
            if (e.Cancel) return;
            this.Text = e.Url.ToString();
            this.textUrl.Text = e.Url.ToString();
            this.browser.Navigate(e.Url);
        }

        /// <summary>
        /// 文本放入地址栏，是网址时打开
        /// </summary>
        public void OpenText(string text)
        {
            // The bar shows the text even when it is not a URL and nothing opens.
            this.textUrl.Text = text;
            Uri uri = UrlHelper.GetUriFromString(text.Trim());
            if (null != uri)
            {
                OpenUri(uri);
            }
        }

        private void OnUrlKeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                // Handled stops the Enter character from reaching the text box.
                e.Handled = true;
                OpenText(this.textUrl.Text);
            }
        }

        private void OnStartNavigate(object sender, BrowserExtendedNavigatingEventArgs e)
        {
            WebNavigateFilterEventArgs args = new WebNavigateFilterEventArgs(e);
            foreach (IWebNavigateFilter filter in filters)
            {
                // Status is asked on every event rather than cached, so switching a plugin in the
                // settings applies from the next navigation.
                if (plugInConfig.GetPlugInStatus(filter.Key))
                {
                    filter.DoFilter(args);
                }
            }
        }

        private void OnDocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            foreach (IWebDocCompletedProcessor processor in processors)
            {
                if (plugInConfig.GetPlugInStatus(processor.Key))
                {
                    processor.DoProcessor(this.browser, e);
                }
            }
        }
    }
}
