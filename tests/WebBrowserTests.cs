/*
 * Starts the whole client through Program.Start for each test and checks its web part through the
 * dependency container: the plug-in switch list, the test page menu item, the navigate filter that
 * adds extimeticks, the completed-page processors and the ActiveX register processors. Switches
 * are stored by UserConfigHelper under PlugInConfigForm.C_PlugInPrefix plus a processor key, and
 * Dispose deletes the two keys the tests change. Protected handlers such as OnNavigating,
 * OnDocumentCompleted and BarItem.OnClick are invoked by reflection in place of browser and menu
 * events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Belnevan.CommonService;
using Belnevan.CommonService2;
using Belnevan.IECore;
using Belnevan.MyWebBrowser2;
using Belnevan.UIService;
using ClientMain;
using ClientMainUIImpl;
using DevExpress.XtraBars;
using Unity;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The web part as Program.Start registers it: the web form, the plug-in settings, the page processors and the
    /// navigate filter. Mono's WebBrowser has no page engine here, so no page loads or completes.
    /// </summary>
    public class WebBrowserTests : IDisposable
    {
        /// <summary>
        /// Flags for the protected and private members that are invoked or read by reflection
        /// below.
        /// </summary>
        const BindingFlags Hidden = BindingFlags.Instance | BindingFlags.NonPublic;

        // A processor of the test's own, to see when the form runs the processors.
        public class Recorder : IWebDocCompletedProcessor
        {
            /// <summary>
            /// Each DoProcessor call records the browser it ran for and reports success.
            /// </summary>
            public readonly List<ExtendedWebBrowser> Runs = new List<ExtendedWebBrowser>();
            public string Key { get { return "recorder"; } }
            public bool DoProcessor(ExtendedWebBrowser browser, WebBrowserDocumentCompletedEventArgs e) { Runs.Add(browser); return true; }
        }

        /// <summary>
        /// The main form of the current start; it is replaced when a test starts the client again.
        /// </summary>
        MainForm form;

        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets a freshly started client.
        /// </summary>
        public WebBrowserTests()
        {
            Open();
        }

        void Open()
        {
            // The form is shown and messages are pumped so its panels exist before a test resolves
            // them from the container.
            form = Program.Start();
            form.Show();
            Application.DoEvents();
        }

        public void Dispose()
        {
            // The two switch keys are deleted so that a switch turned off here does not carry into
            // the next test's start.
            form.Dispose();
            UserConfigHelper.Delete(PlugInConfigForm.C_PlugInPrefix + "iecacheclear");
            UserConfigHelper.Delete(PlugInConfigForm.C_PlugInPrefix + "recorder");
        }

        // A system menu item of the top panel (a field of TopPanelImpControl), clicked.
        void ClickItem(string field)
        {
            // The top panel is cast to its concrete type so that its private menu item fields can
            // be read by name.
            TopPanelImpControl topPanel = (TopPanelImpControl)form.UnityContainer.Resolve<ITopPanel>();
            BarItem item = (BarItem)typeof(TopPanelImpControl).GetField(field, Hidden).GetValue(topPanel);
            typeof(BarItem).GetMethod("OnClick", Hidden).Invoke(item, new object[] { null });
        }

        // The notices shown, closed once read.
        static List<string> Notices()
        {
            List<NotifyForm> shown = Application.OpenForms.OfType<NotifyForm>().ToList();
            // Each notice holds exactly one label, whose text is read before the form is closed.
            List<string> texts = shown.Select(f => f.Controls.OfType<Label>().Single().Text).ToList();
            shown.ForEach(f => f.Close());
            return texts;
        }

        static string Address(object webForm)
        {
            // The web form's address is the text of the one ToolStripSpringTextBox in its single
            // ToolStrip.
            return ((Form)webForm).Controls.OfType<ToolStrip>().Single().Items.OfType<ToolStripSpringTextBox>().Single().Text;
        }

        [Fact]
        public void PlugInSettings_ListsTheRegisteredKeys_AndASwitchSetThereIsKeptForTheNextStart()
        {
            IPlugInConfig config = form.UnityContainer.Resolve<IPlugInConfig>();
            // The menu item opens the plug-in settings form, and the checks run on that shown
            // form, which is config.PlugForm.
            PrinterToolTests.Modal(() => ClickItem("barButtonItem3"), shown =>
            {
                Assert.Same(config.PlugForm, shown);
                CheckedListBox list = shown.Controls.OfType<CheckedListBox>().Single();
                // The eight registered keys in registration order, all switched on at first.
                Assert.Equal(new[] { "aspxlogin", "phplogin", "machineinfo", "dcuberegister", "lodopregister", "mwrfreaderregister", "sonicwavenfcregister", "iecacheclear" },
                    list.Items.Cast<string>());
                Assert.Equal(8, list.CheckedItems.Count);
                list.SetItemChecked(list.Items.IndexOf("iecacheclear"), false);
                // The form's only button saves the changed switch.
                shown.Controls.OfType<Button>().Single().PerformClick();
            });
            Assert.False(config.GetPlugInStatus("iecacheclear"));
            Assert.True(config.GetPlugInStatus("aspxlogin"));

            // Disposing and starting again shows the switch is read back from the user config,
            // both by GetPlugInStatus and by the list's check state.
            form.Dispose();
            Open();
            config = form.UnityContainer.Resolve<IPlugInConfig>();
            Assert.False(config.GetPlugInStatus("iecacheclear"));
            CheckedListBox again = config.PlugForm.Controls.OfType<CheckedListBox>().Single();
            Assert.False(again.GetItemChecked(again.Items.IndexOf("iecacheclear")));
            Assert.True(again.GetItemChecked(again.Items.IndexOf("aspxlogin")));
        }

        [Fact]
        public void IECoreTest_OpensTheWebFormAsMdiChild_AndHandsItTheText()
        {
            // This menu item opens the web form as the active MDI child at a test address.
            ClickItem("barButtonItem11");

            IWebForm2 webForm = (IWebForm2)form.ActiveMdiChild;
            Assert.IsType<ExtendedWebBrowser>(webForm.ActiveBrowser);
            // The expected address comes from the program's own private decoding method applied to
            // an encoded constant, and the filter appends extimeticks to it.
            string text = (string)typeof(TopPanelImpControl).Assembly.GetType("Licensing.LicenseLock").GetMethod("DecodeBase64Unicode", BindingFlags.Static | BindingFlags.NonPublic)
                .Invoke(null, new object[] { "aAB0AHQAcAA6AC8ALwBzAGUALgAzADYAMAAuAGMAbgAvAHYANQAvAGkAZQBjAG8AcgBlAHQAZQBzAHQALgBoAHQAbQBsAA==" });
            Assert.StartsWith(text + "?extimeticks=", Address(webForm));

            // OpenText puts any text into the address box, even one that is not an address.
            webForm.OpenText("no address");
            Assert.Equal("no address", Address(webForm));
        }

        [Fact]
        public void NavFilter_IECacheProcessor_AddsTimeTicks_AndPassesBlankFilesAndMarkedAddresses()
        {
            // The filter is tested alone: each URL is wrapped in navigate event args, DoFilter
            // returns true for every case here, and the result is the URL as the filter left it.
            NavFilter_IECacheProcessor filter = new NavFilter_IECacheProcessor();
            Func<string, string> run = url =>
            {
                WebNavigateFilterEventArgs e = new WebNavigateFilterEventArgs(new BrowserExtendedNavigatingEventArgs(new Uri(url)));
                Assert.True(filter.DoFilter(e));
                return e.innerEventArgs.Url.AbsoluteUri;
            };
            // The parameter is appended after ? or, when a query exists, after &. about:blank and
            // file URLs pass unchanged, and an address already carrying ExTimeTicks is left as it
            // is.
            Assert.Matches(@"^http://example\.com/a\?extimeticks=\d+$", run("http://example.com/a"));
            Assert.Matches(@"^http://example\.com/a\?b=1&extimeticks=\d+$", run("http://example.com/a?b=1"));
            Assert.Equal("about:blank", run("about:blank"));
            Assert.Equal("file:///tmp/a.html", run("file:///tmp/a.html"));
            Assert.Equal("http://example.com/a?ExTimeTicks=1", run("http://example.com/a?ExTimeTicks=1"));
        }

        [Fact]
        public void WebForm_FiltersEachNavigation_OnlyWhileTheFilterIsOn()
        {
            // This is the web form Program.Start registered; Open goes through the filter, so the
            // shown address gains extimeticks.
            IWebForm webForm = form.UnityContainer.Resolve<IWebForm>();
            WebBrowser browser = ((IWebForm2)webForm).ActiveBrowser;
            MethodInfo navigating = typeof(ExtendedWebBrowser).GetMethod("OnNavigating", Hidden);
            webForm.Open(new Uri("http://example.com/a"));
            Assert.StartsWith("http://example.com/a?extimeticks=", Address(webForm));
            // A navigation that a page starts: a changed address cancels it for the new one.
            WebBrowserNavigatingEventArgs e = new WebBrowserNavigatingEventArgs(new Uri("http://example.com/link"), "");
            navigating.Invoke(browser, new object[] { e });
            Assert.True(e.Cancel);

            // Writing False under the switch key turns the filter off without a restart: Open
            // keeps the address as given, and page navigations are no longer cancelled.
            UserConfigHelper.AddUpdate(PlugInConfigForm.C_PlugInPrefix + "iecacheclear", "False");
            webForm.Open(new Uri("http://example.com/a"));
            Assert.Equal("http://example.com/a", Address(webForm));
            e = new WebBrowserNavigatingEventArgs(new Uri("http://example.com/link"), "");
            navigating.Invoke(browser, new object[] { e });
            Assert.False(e.Cancel);
            ((Form)webForm).Dispose();
        }

        [Fact]
        public void WebForm_RunsTheCompletedProcessors_OnlyWhileTheirSwitchIsOn()
        {
            Recorder recorder = new Recorder();
            // The recorder is registered under its key, as the program's processors are, so the
            // web form resolved afterwards runs it too.
            form.UnityContainer.RegisterInstance<IWebDocCompletedProcessor>(recorder.Key, recorder);
            IWebForm2 webForm = form.UnityContainer.Resolve<IWebForm2>();
            MethodInfo completed = typeof(WebBrowser).GetMethod("OnDocumentCompleted", Hidden);
            // Raised as the browser raises it when a page completes; the page processors find no document.
            completed.Invoke(webForm.ActiveBrowser, new object[] { new WebBrowserDocumentCompletedEventArgs(new Uri("http://example.com/login.aspx?url=a")) });
            Assert.Equal(new[] { webForm.ActiveBrowser }, recorder.Runs);
            // The program's page processors find no document and show no notice.
            Assert.Empty(Notices());

            UserConfigHelper.AddUpdate(PlugInConfigForm.C_PlugInPrefix + "recorder", "False");
            completed.Invoke(webForm.ActiveBrowser, new object[] { new WebBrowserDocumentCompletedEventArgs(new Uri("http://example.com/")) });
            // With its switch set to False, the recorder is skipped on the next completed page and
            // still holds one run.
            Assert.Single(recorder.Runs);
            ((Form)webForm).Dispose();
        }

        [Fact]
        public void ActiveXProcessors_DoNothingWithoutAPage_AndRegisterUnregisteredControlsWithANotice()
        {
            IWebDocCompletedProcessor[] processors = { form.UnityContainer.Resolve<IWebDocCompletedProcessor>("dcuberegister"),
                form.UnityContainer.Resolve<IWebDocCompletedProcessor>("lodopregister"), form.UnityContainer.Resolve<IWebDocCompletedProcessor>("mwrfreaderregister"),
                form.UnityContainer.Resolve<IWebDocCompletedProcessor>("sonicwavenfcregister") };
            using (ExtendedWebBrowser browser = new ExtendedWebBrowser())
            {
                foreach (IWebDocCompletedProcessor processor in processors)
                {
                    // Without a page, every ActiveX processor returns false for a browser with no
                    // document and for a null browser, and shows no notice.
                    Assert.False(processor.DoProcessor(browser, null));
                    Assert.False(processor.DoProcessor(null, null));
                }
                Assert.Empty(Notices());

                // A page that carries the control: the control isn't registered here, so each registers it.
                foreach (IWebDocCompletedProcessor processor in processors)
                {
                    // ActiveXCLSID and DoRegister are reached by reflection on the shared base
                    // class; each control is first confirmed unregistered, then DoRegister reports
                    // success.
                    string clsid = (string)typeof(CompletedProcessor_ActiveXBase).GetProperty("ActiveXCLSID", Hidden).GetValue(processor);
                    Assert.False(COMUtils.IsRegistered(clsid));
                    Assert.True((bool)typeof(CompletedProcessor_ActiveXBase).GetMethod("DoRegister", Hidden).Invoke(processor, new object[] { browser }));
                }
            }
            // Each registration shows one notice, in the order of the processors above.
            Assert.Equal(new[] { "DCUBE控件重新注册.", "LODOP控件重新注册.", "MwRFReader控件重新注册.", "SonicWaveNFC控件重新注册." }, Notices());
        }
    }
}
