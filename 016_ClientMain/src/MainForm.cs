/*
 * The main window is a borderless MDI container with a tabbed MDI manager, a dock manager and a
 * top bar area, which its constructor only builds. UIComposite resolves the top panel, status bar
 * and navigation panel from the container and lets each add itself, then applies the saved skin
 * and tree side. The status bar methods reach the container's single status bar. The service
 * locator members pass every call straight to the Unity container.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Belnevan.CommonService;
using Belnevan.UIService;
using ClientMainUIImpl;
using CommonServiceLocator;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraEditors;
using DevExpress.XtraTabbedMdi;
using Unity;

namespace ClientMain
{
    /// <summary>
    /// The main window: an MDI container that hosts the top panel, the navigation panel and the
    /// status bar, and serves the parts' services from the program's container.
    /// </summary>
    public class MainForm : XtraForm, IServiceContainer, IMainUIPresenter
    {
        /// <summary>
        /// Holds the top panel's bars, docked at the top.
        /// </summary>
        private readonly StandaloneBarDockControl topStandaloneControl = new StandaloneBarDockControl();
        private readonly DockManager dockManager = new DockManager();
        private readonly XtraTabbedMdiManager tabbedMdiManager = new XtraTabbedMdiManager();

        public MainForm(IUnityContainer container)
        {
            this.UnityContainer = container;
            this.Text = Application.ProductName;
            this.FormBorderStyle = FormBorderStyle.None;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Size = new System.Drawing.Size(1024, 700);
            // Forms whose MdiParent is this window show as tabs.
            this.tabbedMdiManager.MdiParent = this;
            this.dockManager.Form = this;
            this.topStandaloneControl.Dock = DockStyle.Top;
            this.Controls.Add(this.topStandaloneControl);
        }

        public IUnityContainer UnityContainer { get; set; }

        public Form ContainerForm
        {
            get { return this; }
        }

        public StandaloneBarDockControl TopStandaloneControl
        {
            get { return this.topStandaloneControl; }
        }

        /// <summary>
        /// Resolved on each use. The cast relies on IMainStatusBar being registered as
        /// MainStatusBarImpl; Program makes it a singleton, so every call gets the same bar.
        /// </summary>
        private MainStatusBarImpl StatusBar
        {
            get { return (MainStatusBarImpl)this.UnityContainer.Resolve<IMainStatusBar>(); }
        }

        public Bar StatusControl
        {
            get { return this.StatusBar.StatusControl; }
        }

        public DockPanel AddDockPanel(Control ctl, MyDockingStyle dockStyle, string title)
        {
            // MyDockingStyle is cast straight to DockingStyle, so its numeric values decide the
            // side.
            DockPanel panel = this.dockManager.AddPanel((DockingStyle)dockStyle);
            panel.Text = title;
            panel.Controls.Add(ctl);
            // The hosted control fills the whole panel.
            ctl.Dock = DockStyle.Fill;
            return panel;
        }

        public void SetProcessBar(bool IsStopped)
        {
            this.StatusBar.SetProcessBar(IsStopped);
        }

        public void ShowPromptText(string text)
        {
            // Indexes 0, 1 and 2 are the status bar's three labels in creation order: prompt, user
            // name, warehouse.
            this.StatusBar.SetItemText(0, text);
        }

        public void ShowUserName(string text)
        {
            this.StatusBar.SetItemText(1, text);
        }

        public void ShowWareHouse(string text)
        {
            this.StatusBar.SetItemText(2, text);
        }

        /// <summary>
        /// Puts the top panel, the navigation panel and the status bar in the window, then applies
        /// what the top panel saved: the skin and the navigation panel's side.
        /// </summary>
        public void UIComposite()
        {
            this.UnityContainer.Resolve<ITopPanel>().AddToContainerForm();
            this.UnityContainer.Resolve<IMainStatusBar>().AddToContainerForm();
            INavMenu navMenu = this.UnityContainer.Resolve<INavMenu>();
            navMenu.AddToContainerForm();
            // The docked parts were added after the MDI client. Bringing the client to the front
            // makes it dock last, so it fills the space they leave instead of lying under them.
            foreach (Control control in this.Controls)
            {
                if (control is MdiClient)
                {
                    control.BringToFront();
                }
            }

            IUISkin skin = this.UnityContainer.Resolve<IUISkin>();
            skin.Initialize();
            // An empty value, as when no skin was ever saved, keeps the skin Initialize chose.
            string skinName = UserConfigHelper.GetValue(UserConfigHelper.C_userskinname);
            if (!string.IsNullOrEmpty(skinName))
            {
                skin.SetSkinName(skinName);
            }
            int navDock;
            // The saved value is a DockStyle as an integer; for example "3" is Left and "4" is
            // Right. A missing or non-numeric value leaves the tree where AddToContainerForm put
            // it.
            if (int.TryParse(UserConfigHelper.GetValue(UserConfigHelper.C_navtreedock), out navDock))
            {
                // Setting Dock fires NavMenuImpControl.OnDockChanged, which moves its dock panel
                // to the same side.
                navMenu.NavControl.Dock = (DockStyle)navDock;
            }
        }

        #region IServiceLocator

        public object GetService(Type serviceType)
        {
            return this.UnityContainer.Resolve(serviceType);
        }

        public object GetInstance(Type serviceType)
        {
            return this.UnityContainer.Resolve(serviceType);
        }

        public object GetInstance(Type serviceType, string key)
        {
            // Resolves the registration made under that name.
            return this.UnityContainer.Resolve(serviceType, key);
        }

        public IEnumerable<object> GetAllInstances(Type serviceType)
        {
            return this.UnityContainer.ResolveAll(serviceType);
        }

        public TService GetInstance<TService>()
        {
            return this.UnityContainer.Resolve<TService>();
        }

        public TService GetInstance<TService>(string key)
        {
            return this.UnityContainer.Resolve<TService>(key);
        }

        public IEnumerable<TService> GetAllInstances<TService>()
        {
            return this.UnityContainer.ResolveAll<TService>();
        }

        #endregion
    }
}
