/*
 * Starts the client. Main builds the main window through Start, runs it, and disposes the cache
 * when the message loop ends. Start creates the Unity container, which registers every service and
 * sets up the database from app.config. It then registers the main window under two interfaces
 * before composing it, because the navigation panel and status bar resolve IServiceContainer while
 * they add themselves. The cache items registered in RegisterServices load when the window loads,
 * if the refresh mode asks for it.
 */
using System;
using System.Configuration;
using System.Windows.Forms;
using Belnevan.CommonService;
using Belnevan.CommonService2;
using Belnevan.DatabaseLibrary;
using Belnevan.IECore;
using Belnevan.MyWebBrowser2;
using Belnevan.MyWebTools;
using Belnevan.PrinterTool;
using Belnevan.PrinterTool.UIReports;
using Belnevan.UIService;
using CachingLibrary;
using ClientMainUIImpl;
using Common.IBLL;
using UIControlLibrary;
using UISkinLibrary;
using Unity;
using Unity.Lifetime;

namespace ClientMain
{
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            // Must run before any window is created.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            MainForm mainForm = Start();
            Application.Run(mainForm);
            // Reached only after the main window has closed and Application.Run has returned.
            CacheHelper.Dispose();
        }

        /// <summary>
        /// Creates the main window on the program's container and composes it.
        /// </summary>
        public static MainForm Start()
        {
            IUnityContainer container = CreateContainer();
            MainForm mainForm = new MainForm(container);
            // Menu forms take this window as their MdiParent through MyAppContext.
            MyAppContext.MainAppForm = mainForm;
            // Must come before UIComposite, where the parts resolve IServiceContainer to add
            // themselves.
            container.RegisterInstance<IServiceContainer>(mainForm);
            container.RegisterInstance<IMainUIPresenter>(mainForm);
            mainForm.UIComposite();
            // The registered cache items load as the main window opens, as the top panel's refresh loads them.
            if ((MyAppContext.CacheRefreshMode & CacheInitMode.WhenAppStartup) == CacheInitMode.WhenAppStartup)
            {
                // Deferred to the window's Load event, so loading starts only when the window is
                // about to show.
                mainForm.Load += delegate { CacheInitHelper.RefreshAll_AllInOneNewThd(false); };
            }
            return mainForm;
        }

        /// <summary>
        /// The program's container, with the parts' services and the database settings of app.config.
        /// </summary>
        public static IUnityContainer CreateContainer()
        {
            IUnityContainer container = new UnityContainer();
            // Published before any service is resolved, because the parts look the container up
            // through MyAppContext.
            MyAppContext.MainAppContainer = container;
            RegisterServices(container);

            // Needs a "ClientMain" connection string and a DbProviderType setting that names an
            // enum member; without them this line throws before any window exists.
            DBSharedConfig.InitConfig(ConfigurationManager.ConnectionStrings["ClientMain"].ConnectionString,
                DBSharedConfig.CurrentCmdTimeout,
                (DbProviderType)Enum.Parse(typeof(DbProviderType), ConfigurationManager.AppSettings["DbProviderType"]));
            return container;
        }

        private static void RegisterServices(IUnityContainer container)
        {
            // ContainerControlledLifetimeManager makes these singletons: every resolve returns the
            // same instance.
            container.RegisterType<IMyCache, MyCacheManager>(new ContainerControlledLifetimeManager());
            container.RegisterType<IUISkin, UISkinImpl>(new ContainerControlledLifetimeManager());
            container.RegisterType<ITopPanel, TopPanelImpControl>(new ContainerControlledLifetimeManager());
            container.RegisterType<INavMenu, NavMenuImpControl>(new ContainerControlledLifetimeManager());
            container.RegisterType<IMainStatusBar, MainStatusBarImpl>(new ContainerControlledLifetimeManager());
            // With no lifetime manager, each resolve creates a new form, so each notice or about
            // box is its own window.
            container.RegisterType<INotifyForm, NotifyForm>();
            container.RegisterType<IAppAbout, AboutForm>();
            container.RegisterType<IAppUpdate, AppUpdateImpl>();
            container.RegisterType<IUserConfig, UserConfigImpl>(new ContainerControlledLifetimeManager());
            // Registered only under the name "TextFile"; resolving IMyLog without that name does
            // not find it.
            container.RegisterType<IMyLog, TextFileLogImpl>("TextFile", new ContainerControlledLifetimeManager());
            container.RegisterType<IQRCode, QRCodeForm>();

            // The web form, the plug-in settings, and the page processors and navigate filter under their keys.
            container.RegisterType<IWebForm2, WebForm>();
            container.RegisterType<IWebForm, WebForm>();
            container.RegisterType<IPlugInConfig, PlugInConfigForm>(new ContainerControlledLifetimeManager());
            foreach (IWebDocCompletedProcessor processor in new IWebDocCompletedProcessor[] { new CompletedProcessor_AutoLogin(), new WebDocCmpl_Login(),
                new CompletedProcessor_MachineInfo(), new CompletedProcessor_DCube(), new CompletedProcessor_Lodop(), new CompletedProcessor_MwRFReader(), new CompletedProcessor_SonicWaveNFC() })
            {
                // Each processor is registered as an instance under its own Key, so two with the
                // same Key would leave only the last.
                container.RegisterInstance(processor.Key, processor);
            }
            IWebNavigateFilter filter = new NavFilter_IECacheProcessor();
            container.RegisterInstance(filter.Key, filter);

            // The business services run on the program's database under every network mode's name:
            // the remote modes' servers can't be had here.
            container.RegisterType<IBLLFinder, BLLFinder>();
            // null is the default, unnamed registration; the same three classes are also
            // registered under each listed name.
            foreach (string name in new string[] { null, "LANDIRECT", "WCFSERVICE", "SQLITELOCAL" })
            {
                container.RegisterType<IBLL_SQLHelper, BLL_SQLHelper>(name);
                container.RegisterType<IBLL_TD_TSysPrtListData, BLL_TD_TSysPrtListData>(name);
                container.RegisterType<IBLL_TD_TSysBillPrintRecordData, BLL_TD_TSysBillPrintRecordData>(name);
            }
            container.RegisterType<IBillPrint, BillPrintImpl>();
            container.RegisterType<IPreformatPrint, PreformatPrintImpl>();
            container.RegisterType<IUIReportPersistenceProvider, DBUIReportPersistenceProvider>();

            // Hands the two cache items to CacheInitHelper, which loads them on refresh.
            CacheInitHelper.Register(new CacheItem_ci_tsysprtlist(), new CacheItem_ci_tsysparm());
        }
    }
}
