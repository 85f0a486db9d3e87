/*
 * Exercises the whole program through the window that Program.Start returns, reaching the top
 * panel's private fields and handlers and the DevExpress BarItem.OnClick by reflection. Every test
 * starts with the stored skin and navigation dock settings deleted and the cache set to load on
 * first use. Dispose deletes the stored settings again and puts back the program's own cache mode.
 * Reopen disposes the window and starts the program again, which is how tests check what carries
 * over to the next start. Waits on background work pump messages through CacheTests.PumpUntil.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Belnevan.CommonService;
using Belnevan.UIService;
using ClientMain;
using ClientMainUIImpl;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;
using Unity;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The program as Program.Start composes it: the main window, its top panel, navigation panel and status bar.
    /// Message boxes are answered through PrinterToolTests.Modal.
    /// </summary>
    public class StartTests : IDisposable
    {
        /// <summary>
        /// Instance non-public members only: the top panel's fields and handlers, and
        /// BarItem.OnClick.
        /// </summary>
        const BindingFlags Hidden = BindingFlags.NonPublic | BindingFlags.Instance;
        /// <summary>
        /// Setting DialogResult on a modal form closes it with that result.
        /// </summary>
        static readonly Action<Form> Yes = f => f.DialogResult = DialogResult.Yes;
        static readonly Action<Form> No = f => f.DialogResult = DialogResult.No;

        /// <summary>
        /// A static initialiser runs before any constructor changes the mode, so this holds the
        /// program's own setting for Dispose and the cache test to restore.
        /// </summary>
        static readonly CacheInitMode ProgramCacheMode = MyAppContext.CacheRefreshMode;

        MainForm form;

        public StartTests()
        {
            // Deleting the stored skin and dock side before Start keeps one test's choice from
            // appearing in the next test.
            ForgetSavedLayout();
            // The cache is loaded by the tests' own clicks and calls, but in the test of the program's cache mode.
            MyAppContext.CacheRefreshMode = CacheInitMode.WhenFirstUse;
            Open();
        }

        static void ForgetSavedLayout()
        {
            // These are the two keys the skin and dock tests see carried into the next start.
            UserConfigImpl userConfig = new UserConfigImpl();
            userConfig.Delete(UserConfigHelper.C_userskinname);
            userConfig.Delete(UserConfigHelper.C_navtreedock);
        }

        void Open()
        {
            form = Program.Start();
            form.Show();
            // DoEvents runs the messages queued by showing the window before a test inspects it.
            Application.DoEvents();
        }

        void Reopen()
        {
            // Disposing first ensures only one main window is alive when Start runs again.
            form.Dispose();
            Open();
        }

        public void Dispose()
        {
            form.Dispose();
            ForgetSavedLayout();
            MyAppContext.CacheRefreshMode = ProgramCacheMode;
        }

        TopPanelImpControl TopPanel
        {
            // Resolved from the window's own container on every read, so after Reopen this is the
            // new window's panel; the cast fails if ITopPanel resolves to another type.
            get { return (TopPanelImpControl)form.UnityContainer.Resolve<ITopPanel>(); }
        }

        INavMenu NavMenu
        {
            get { return form.UnityContainer.Resolve<INavMenu>(); }
        }

        T Field<T>(string name)
        {
            // Reads a private field of the current top panel; this is how tests reach its buttons
            // and menus.
            return (T)typeof(TopPanelImpControl).GetField(name, Hidden).GetValue(TopPanel);
        }

        static void ClickItem(BarItem item)
        {
            // The protected OnClick is invoked with a null argument, raising the item's click as a
            // menu press would.
            typeof(BarItem).GetMethod("OnClick", Hidden).Invoke(item, new object[] { null });
        }

        /// <summary>The system menu's item at that position of its links.</summary>
        BarItem SystemMenuItem(int index)
        {
            // Items are picked by position, so indexes 2, 6, 9 and 10 used below depend on the
            // order of the menu's links.
            return Field<PopupMenu>("popupMenuSys").ItemLinks[index].Item;
        }

        [Fact]
        public void MainWindow_HoldsTopPanelNavigationTreeAndStatusBar()
        {
            Assert.True(form.IsMdiContainer);
            Assert.Same(form, MyAppContext.MainAppForm);
            Assert.Same(TopPanel, form.TopStandaloneControl.Controls.Cast<Control>().Single());
            Assert.Equal(DockStyle.Top, form.TopStandaloneControl.Dock);
            DockPanel navPanel = NavMenu.NavDockPanel;
            Assert.True(navPanel.Visible);
            Assert.Equal(DockingStyle.Left, navPanel.Dock);
            // Only the Tags of second-level nodes are compared, flattened in tree order, so the
            // tree is expected to hold groups whose children carry the menu ids.
            Assert.Equal(new[] { "1001", "1002", "2001", "2002" },
                NavControlTree().Nodes.Cast<TreeNode>().SelectMany(n => n.Nodes.Cast<TreeNode>()).Select(n => (string)n.Tag).ToArray());
            Control statusBar = (Control)form.UnityContainer.Resolve<IMainStatusBar>();
            Assert.Same(form, statusBar.Parent);
            Assert.Equal(DockStyle.Bottom, statusBar.Dock);
            // The status bar holds three item links; the prompt text test reads the first one's
            // caption.
            Assert.Equal(3, form.StatusControl.ItemLinks.Count);
        }

        TreeView NavControlTree()
        {
            return NavMenu.NavControl.Controls.OfType<TreeView>().Single();
        }

        [Fact]
        public void NavigationItem_OpensItsFormAsMdiChildOnce()
        {
            // A second click on the same id must not open another window; Single fails if there
            // are two MDI children.
            NavMenu.MenuItemClick("1001");
            NavMenu.MenuItemClick("1001");
            Form child = form.MdiChildren.Single();
            Assert.Equal("Belnevan.MyWebTools.QRCodeForm", child.GetType().FullName);

            // A forced refresh disposes the open child and opens a new instance in its place.
            NavMenu.MenuItemClick_ForceRefresh("1001", true);
            Assert.True(child.IsDisposed);
            Assert.NotSame(child, form.MdiChildren.Single());
        }

        [Fact]
        public void Skin_PickedFromItsMenuIsStoredOnCloseAndComesBackAtTheNextStart()
        {
            IUISkin skin = form.UnityContainer.Resolve<IUISkin>();
            PopupMenu skins = Field<PopupMenu>("popupMenuSkins");
            // One menu entry per skin name from IUISkin.
            Assert.Equal(skin.GetAllSkinName().Count, skins.ItemLinks.Count);
            Color before = TopPanel.BackColor;
            // Single fails if no caption, or more than one, ends with ': Coffee'.
            BarItem coffee = skins.ItemLinks.Select(l => l.Item).Single(i => i.Caption.EndsWith(": Coffee"));
            ClickItem(coffee);
            Assert.Equal("Coffee", skin.GetCurrentSkinName());
            Color coffeeColor = TopPanel.BackColor;
            Assert.NotEqual(before, coffeeColor);

            // Answering No to the close prompt keeps the window open and stores nothing, so the
            // stored name is still the empty value left by ForgetSavedLayout.
            SimpleButtonClick("btnClose", No);
            Assert.True(form.Visible);
            Assert.Equal("", UserConfigHelper.GetValue(UserConfigHelper.C_userskinname));
            // Answering Yes closes the window, and the skin name is written on that close.
            SimpleButtonClick("btnClose", Yes);
            Assert.True(form.IsDisposed || !form.Visible);
            Assert.Equal("Coffee", UserConfigHelper.GetValue(UserConfigHelper.C_userskinname));

            // Switching to the first skin before the restart shows that Coffee comes back from
            // storage and not from the running skin.
            skin.SetSkinName(skin.GetAllSkinName()[0]);
            Reopen();
            Assert.Equal("Coffee", form.UnityContainer.Resolve<IUISkin>().GetCurrentSkinName());
            Assert.Equal(coffeeColor, TopPanel.BackColor);
        }

        void SimpleButtonClick(string name, params Action<Form>[] answers)
        {
            Button button = Field<Button>(name);
            PrinterToolTests.Modal(() => button.PerformClick(), answers);
        }

        /// <summary>
        /// Mono reads a shown window's state back from the X server, where it stays Normal; a window not yet shown
        /// keeps the state set, so the panel's buttons act on one here.
        /// </summary>
        [Fact]
        public void TopPanel_MinimisesMaximisesRestoresAndDragsTheWindow()
        {
            form.Dispose();
            // Started again without Show, as the summary above requires.
            form = Program.Start();
            Invoke("OnMaximizeClick", null, EventArgs.Empty);
            Assert.Equal(FormWindowState.Maximized, form.WindowState);
            Invoke("OnMaximizeClick", null, EventArgs.Empty);
            Assert.Equal(FormWindowState.Normal, form.WindowState);
            Invoke("OnPanelDoubleClick", null, EventArgs.Empty);
            Assert.Equal(FormWindowState.Maximized, form.WindowState);
            Invoke("OnPanelDoubleClick", null, EventArgs.Empty);
            Assert.Equal(FormWindowState.Normal, form.WindowState);
            Invoke("OnMinimizeClick", null, EventArgs.Empty);
            Assert.Equal(FormWindowState.Minimized, form.WindowState);
            Invoke("OnMaximizeClick", null, EventArgs.Empty);
            Assert.Equal(FormWindowState.Minimized, form.WindowState);

            form.WindowState = FormWindowState.Maximized;
            // A mouse down at panel point (100, 10) starts a drag. The move event's own
            // coordinates are zero, so the expected location comes from Cursor.Position: with the
            // cursor at (500, 300), the restored window sits at 500 − 100 = 400 and 300 − 10 =
            // 290, keeping the grabbed point under the cursor.
            Invoke("OnPanelMouseDown", null, new MouseEventArgs(MouseButtons.Left, 1, 100, 10, 0));
            Cursor.Position = new Point(500, 300);
            Invoke("OnPanelMouseMove", null, new MouseEventArgs(MouseButtons.Left, 0, 0, 0, 0));
            Assert.Equal(FormWindowState.Normal, form.WindowState);
            Assert.Equal(new Point(400, 290), form.Location);
        }

        void Invoke(string handler, params object[] args)
        {
            // Calls a private handler of the current panel; args must match its parameters, here
            // sender and event args.
            typeof(TopPanelImpControl).GetMethod(handler, Hidden).Invoke(TopPanel, args);
        }

        [Fact]
        public void NavigationIcon_HidesAndShowsThePanel_DockSideIsKeptForTheNextStart()
        {
            // The same button toggles the navigation panel's visibility each time it is clicked.
            SimpleButtonClick("btnFormIcon");
            Assert.False(NavMenu.NavDockPanel.Visible);
            SimpleButtonClick("btnFormIcon");
            Assert.True(NavMenu.NavDockPanel.Visible);

            ClickItem(Field<BarItem>("barButtonRight"));
            Assert.Equal(DockingStyle.Right, NavMenu.NavDockPanel.Dock);
            // The dock side chosen from the menu comes back at the next start, and is then set
            // back to left for later tests.
            Reopen();
            Assert.Equal(DockingStyle.Right, NavMenu.NavDockPanel.Dock);
            ClickItem(Field<BarItem>("barButtonLeft"));
            Assert.Equal(DockingStyle.Left, NavMenu.NavDockPanel.Dock);
        }

        [Fact]
        public void SystemMenu_RefreshCacheAsksThenReloadsEveryRegisteredItem_AboutShows_ExitAsks()
        {
            // Flushing first makes the count meaningful: after answering No, the cache must still
            // be empty.
            CacheHelper.Flush();
            PrinterToolTests.Modal(() => ClickItem(SystemMenuItem(2)), No);
            Assert.Equal(0, CacheHelper.Count);
            PrinterToolTests.Modal(() => ClickItem(SystemMenuItem(2)), Yes);
            // After Yes the reload runs in the background, so messages are pumped for up to 10
            // seconds until every registered key is present.
            CacheTests.PumpUntil(CacheItemsLoaded, 10000);
            AssertCacheItemsLoaded();

            Form about = null;
            // The About item opens a modal form, which the hook captures and closes.
            PrinterToolTests.Modal(() => ClickItem(SystemMenuItem(9)), f => { about = f; f.Close(); });
            Assert.IsType<AboutForm>(about);

            // Exit asks first; answering No keeps the window open.
            PrinterToolTests.Modal(() => ClickItem(SystemMenuItem(10)), No);
            Assert.True(form.Visible);
        }

        static bool CacheItemsLoaded()
        {
            // True once every key registered in CacheInitHelper.CacheItems is in the cache; an
            // empty registry counts as loaded.
            return CacheInitHelper.CacheItems.Keys.All(CacheHelper.Contains);
        }

        static void AssertCacheItemsLoaded()
        {
            // Asserting key by key puts the missing key into the failure message.
            Assert.All(CacheInitHelper.CacheItems.Keys, k => Assert.True(CacheHelper.Contains(k), k));
        }

        [Fact]
        public void CacheItems_LoadAsTheWindowOpens_ARefreshThatWaitsReturnsOnTheWindowsThreadWithThemLoaded()
        {
            Assert.Contains("ci_tsysparm", CacheInitHelper.CacheItems.Keys);
            Assert.Contains("ci_tsysprtlist", CacheInitHelper.CacheItems.Keys);
            // Only this test uses the program's own cache mode, so after Reopen the items load as
            // the window opens instead of on first use.
            MyAppContext.CacheRefreshMode = ProgramCacheMode;
            CacheHelper.Flush();
            Reopen();
            CacheTests.PumpUntil(CacheItemsLoaded, 10000);
            AssertCacheItemsLoaded();

            CacheHelper.Flush();
            // With true, the refresh waits, so items are checked immediately without pumping.
            CacheInitHelper.RefreshAll_AllInOneNewThd(true);
            AssertCacheItemsLoaded();
        }

        [Fact]
        public void CheckForUpdate_StartsTheUpdaterWithTheProgramPathWhenItsFileExists()
        {
            // The updater's folder and file name come from the app settings.
            string folder = System.Configuration.ConfigurationManager.AppSettings["updatepath"];
            string updater = Path.Combine(folder, System.Configuration.ConfigurationManager.AppSettings["updatefilename"]);
            string ran = Path.Combine(folder, "ran.txt");
            Directory.CreateDirectory(folder);
            File.Delete(ran);
            // With no updater file present, the menu item starts nothing, so no ran.txt exists
            // after half a second.
            File.Delete(updater);
            ClickItem(SystemMenuItem(6));
            Thread.Sleep(500);
            Assert.False(File.Exists(ran));

            // The updater is a shell script that writes its arguments to ran.txt; chmod makes it
            // executable, so this test needs a Unix-like system.
            File.WriteAllText(updater, "#!/bin/sh\necho \"$@\" > " + ran + "\n");
            System.Diagnostics.Process.Start("chmod", "+x " + updater).WaitForExit();
            ClickItem(SystemMenuItem(6));
            CacheTests.PumpUntil(() => File.Exists(ran), 10000);
            // The updater is started with the running program's path as its arguments.
            Assert.Equal(Application.ExecutablePath, File.ReadAllText(ran).Trim());
        }

        [Fact]
        public void PromptText_WritesTheStatusBarWithoutNewlinesAndPopsTheNotice()
        {
            // The status bar caption has the newline removed, while the notice keeps it.
            PromptTextHelper.Show("第一行\n第二行");
            Assert.Equal("第一行第二行", form.StatusControl.ItemLinks[0].Item.Caption);
            NotifyForm notice = Application.OpenForms.OfType<NotifyForm>().Last();
            Assert.True(notice.Visible);
            Assert.Contains("第一行\n第二行", notice.Controls.OfType<Label>().Select(l => l.Text));
            // The notice closes by itself; the wait allows three seconds beyond its
            // AutoCloseMilliseconds.
            CacheTests.PumpUntil(() => notice.IsDisposed, NotifyForm.AutoCloseMilliseconds + 3000);
            Assert.True(notice.IsDisposed);
        }
    }
}
