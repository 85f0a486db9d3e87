using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Belnevan.CommonService;
using Belnevan.CommonService2;
using Belnevan.IECore;
using Belnevan.MyWebBrowser2;
using Belnevan.UIService;
using ClientMainUIImpl;
using Unity;
using Unity.Lifetime;
using Xunit;

namespace Tests
{
    public class WebBrowserTests : IDisposable
    {
        const BindingFlags Hidden = BindingFlags.Instance | BindingFlags.NonPublic;

        // A processor of the test's own, to see when the form runs the processors.
        public class Recorder : IWebDocCompletedProcessor
        {
            public readonly List<ExtendedWebBrowser> Runs = new List<ExtendedWebBrowser>();
            public string Key { get { return "recorder"; } }
            public bool DoProcessor(ExtendedWebBrowser browser, WebBrowserDocumentCompletedEventArgs e) { Runs.Add(browser); return true; }
        }

        readonly IUnityContainer previous = MyAppContext.MainAppContainer;
        readonly Form previousForm = MyAppContext.MainAppForm;
        readonly string dir = Path.Combine(Path.GetTempPath(), "webbrowsertests-" + Guid.NewGuid().ToString("N"));
        readonly IUnityContainer c = new UnityContainer();
        readonly Form mainForm = new Form { IsMdiContainer = true };

        public WebBrowserTests()
        {
            c.RegisterInstance<IUserConfig>(new UserConfigImpl { ConfigFile = Path.Combine(dir, "UserConfig.xml") });
            c.RegisterType<INotifyForm, NotifyForm>();
            // Registered as the program's start registers them.
            c.RegisterType<IWebForm2, WebForm>();
            c.RegisterType<IWebForm, WebForm>();
            c.RegisterType<IPlugInConfig, PlugInConfigForm>(new ContainerControlledLifetimeManager());
            foreach (IWebDocCompletedProcessor processor in new IWebDocCompletedProcessor[] { new CompletedProcessor_AutoLogin(), new WebDocCmpl_Login(),
                new CompletedProcessor_MachineInfo(), new CompletedProcessor_DCube(), new CompletedProcessor_Lodop(), new CompletedProcessor_MwRFReader(), new CompletedProcessor_SonicWaveNFC() })
            {
                c.RegisterInstance(processor.Key, processor);
            }
            IWebNavigateFilter filter = new NavFilter_IECacheProcessor();
            c.RegisterInstance(filter.Key, filter);
            MyAppContext.MainAppContainer = c;
            MyAppContext.MainAppForm = mainForm;
            mainForm.Show();
        }

        public void Dispose()
        {
            MyAppContext.MainAppContainer = previous;
            MyAppContext.MainAppForm = previousForm;
            mainForm.Dispose();
            c.Dispose();
            if (Directory.Exists(dir)) Directory.Delete(dir, true);
        }

        // The notices shown, closed once read.
        static List<string> Notices()
        {
            List<NotifyForm> shown = Application.OpenForms.OfType<NotifyForm>().ToList();
            List<string> texts = shown.Select(f => f.Controls.OfType<Label>().Single().Text).ToList();
            shown.ForEach(f => f.Close());
            return texts;
        }

        // A system menu item of the top panel, clicked.
        static void Click(string handler)
        {
            using (TopPanelImpControl topPanel = new TopPanelImpControl())
            {
                typeof(TopPanelImpControl).GetMethod(handler, Hidden).Invoke(topPanel, new object[] { null, null });
            }
        }

        static string Address(IWebForm2 form)
        {
            return ((Form)form).Controls.OfType<ToolStrip>().Single().Items.OfType<ToolStripSpringTextBox>().Single().Text;
        }

        [Fact]
        public void PlugInConfig_ListsTheRegisteredKeys_AndASwitchSetThereIsKeptAndReadBack()
        {
            IPlugInConfig config = c.Resolve<IPlugInConfig>();
            CheckedListBox list = config.PlugForm.Controls.OfType<CheckedListBox>().Single();
            PrinterToolTests.Modal(() => Click("OnPlugInConfigClick"), form =>
            {
                Assert.Same(config.PlugForm, form);
                Assert.Equal(new[] { "aspxlogin", "phplogin", "machineinfo", "dcuberegister", "lodopregister", "mwrfreaderregister", "sonicwavenfcregister", "iecacheclear" },
                    list.Items.Cast<string>());
                Assert.Equal(8, list.CheckedItems.Count);
                list.SetItemChecked(list.Items.IndexOf("iecacheclear"), false);
                form.Controls.OfType<Button>().Single().PerformClick();
            });

            Assert.False(config.GetPlugInStatus("iecacheclear"));
            Assert.True(config.GetPlugInStatus("aspxlogin"));
            Assert.Same(config, c.Resolve<IPlugInConfig>());
            Assert.Equal("False", new UserConfigImpl { ConfigFile = Path.Combine(dir, "UserConfig.xml") }.GetValue(PlugInConfigForm.C_PlugInPrefix + "iecacheclear"));
            using (PlugInConfigForm again = new PlugInConfigForm())
            {
                CheckedListBox list2 = again.Controls.OfType<CheckedListBox>().Single();
                Assert.False(list2.GetItemChecked(list2.Items.IndexOf("iecacheclear")));
                Assert.True(list2.GetItemChecked(list2.Items.IndexOf("aspxlogin")));
            }
        }

        [Fact]
        public void IECoreTest_OpensTheWebFormAsMdiChild_AndHandsItTheText()
        {
            Click("OnIECoreTestClick");

            IWebForm2 webForm = (IWebForm2)mainForm.ActiveMdiChild;
            Assert.IsType<ExtendedWebBrowser>(webForm.ActiveBrowser);
            string text = (string)typeof(TopPanelImpControl).Assembly.GetType("Licensing.LicenseLock").GetMethod("DecodeBase64Unicode", BindingFlags.Static | BindingFlags.NonPublic)
                .Invoke(null, new object[] { "aAB0AHQAcAA6AC8ALwBzAGUALgAzADYAMAAuAGMAbgAvAHYANQAvAGkAZQBjAG8AcgBlAHQAZQBzAHQALgBoAHQAbQBsAA==" });
            Assert.StartsWith(text + "?extimeticks=", Address(webForm));

            webForm.OpenText("no address");
            Assert.Equal("no address", Address(webForm));
        }

        [Fact]
        public void NavFilter_IECacheProcessor_AddsTimeTicks_AndPassesBlankFilesAndMarkedAddresses()
        {
            NavFilter_IECacheProcessor filter = new NavFilter_IECacheProcessor();
            Func<string, string> run = url =>
            {
                WebNavigateFilterEventArgs e = new WebNavigateFilterEventArgs(new BrowserExtendedNavigatingEventArgs(new Uri(url)));
                Assert.True(filter.DoFilter(e));
                return e.innerEventArgs.Url.AbsoluteUri;
            };
            Assert.Matches(@"^http://example\.com/a\?extimeticks=\d+$", run("http://example.com/a"));
            Assert.Matches(@"^http://example\.com/a\?b=1&extimeticks=\d+$", run("http://example.com/a?b=1"));
            Assert.Equal("about:blank", run("about:blank"));
            Assert.Equal("file:///tmp/a.html", run("file:///tmp/a.html"));
            Assert.Equal("http://example.com/a?ExTimeTicks=1", run("http://example.com/a?ExTimeTicks=1"));
        }

        [Fact]
        public void WebForm_FiltersEachNavigation_OnlyWhileTheFilterIsOn()
        {
            IWebForm webForm = c.Resolve<IWebForm>();
            webForm.Open(new Uri("http://example.com/a"));
            Assert.StartsWith("http://example.com/a?extimeticks=", Address((IWebForm2)webForm));

            // A navigation that the page starts: a changed address cancels it for the new one.
            WebBrowserNavigatingEventArgs e = new WebBrowserNavigatingEventArgs(new Uri("http://example.com/link"), "");
            typeof(ExtendedWebBrowser).GetMethod("OnNavigating", Hidden).Invoke(((IWebForm2)webForm).ActiveBrowser, new object[] { e });
            Assert.True(e.Cancel);

            UserConfigHelper.AddUpdate(PlugInConfigForm.C_PlugInPrefix + "iecacheclear", "False");
            webForm.Open(new Uri("http://example.com/a"));
            Assert.Equal("http://example.com/a", Address((IWebForm2)webForm));
            e = new WebBrowserNavigatingEventArgs(new Uri("http://example.com/link"), "");
            typeof(ExtendedWebBrowser).GetMethod("OnNavigating", Hidden).Invoke(((IWebForm2)webForm).ActiveBrowser, new object[] { e });
            Assert.False(e.Cancel);
            ((Form)webForm).Dispose();
        }

        [Fact]
        public void WebForm_RunsTheCompletedProcessors_OnlyWhileTheirSwitchIsOn()
        {
            Recorder recorder = new Recorder();
            c.RegisterInstance<IWebDocCompletedProcessor>(recorder.Key, recorder);
            IWebForm2 webForm = c.Resolve<IWebForm2>();
            MethodInfo completed = typeof(WebBrowser).GetMethod("OnDocumentCompleted", Hidden);
            // Here no page completes: the event is raised as the browser raises it. The page processors find no document.
            completed.Invoke(webForm.ActiveBrowser, new object[] { new WebBrowserDocumentCompletedEventArgs(new Uri("http://example.com/login.aspx?url=a")) });
            Assert.Equal(new[] { webForm.ActiveBrowser }, recorder.Runs);
            Assert.Empty(Notices());

            UserConfigHelper.AddUpdate(PlugInConfigForm.C_PlugInPrefix + "recorder", "False");
            completed.Invoke(webForm.ActiveBrowser, new object[] { new WebBrowserDocumentCompletedEventArgs(new Uri("http://example.com/")) });
            Assert.Single(recorder.Runs);
            ((Form)webForm).Dispose();
        }

        [Fact]
        public void ActiveXProcessors_DoNothingWithoutAPage_AndRegisterUnregisteredControlsWithANotice()
        {
            CompletedProcessor_ActiveXBase[] processors = { new CompletedProcessor_DCube(), new CompletedProcessor_Lodop(), new CompletedProcessor_MwRFReader(), new CompletedProcessor_SonicWaveNFC() };
            using (ExtendedWebBrowser browser = new ExtendedWebBrowser())
            {
                foreach (CompletedProcessor_ActiveXBase processor in processors)
                {
                    Assert.False(processor.DoProcessor(browser, null));
                    Assert.False(processor.DoProcessor(null, null));
                }
                Assert.Empty(Notices());

                // A page that carries the control: the control isn't registered here, so each registers it.
                foreach (CompletedProcessor_ActiveXBase processor in processors)
                {
                    string clsid = (string)typeof(CompletedProcessor_ActiveXBase).GetProperty("ActiveXCLSID", Hidden).GetValue(processor);
                    Assert.False(COMUtils.IsRegistered(clsid));
                    Assert.True((bool)typeof(CompletedProcessor_ActiveXBase).GetMethod("DoRegister", Hidden).Invoke(processor, new object[] { browser }));
                }
            }
            Assert.Equal(new[] { "DCUBE控件重新注册.", "LODOP控件重新注册.", "MwRFReader控件重新注册.", "SonicWaveNFC控件重新注册." }, Notices());
        }
    }
}
