/*
 * Draws a custom title bar for the main form and runs its window, skin and system-menu actions.
 * The constructor builds the controls through InitializeComponent and hooks application exit.
 * OnLoad assigns images, fills the skin popup and sets which system-menu items are visible.
 * AddToContainerForm places the bar in the container's top host. Most handlers resolve a service
 * from MyAppContext.MainAppContainer at click time. Window actions go through TopPanelParentForm,
 * so the control must sit on an XtraForm before they run. Dragging relies on MouseDown filling
 * mouseOffset and isMouseDown before MouseMove reads them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using Belnevan.CommonService;
using Belnevan.CommonService2;
using Belnevan.IECore;
using Belnevan.UIService;
using Licensing;
using Unity;
using Unity.Resolution;
using UIControlLibrary;

namespace ClientMainUIImpl
{
	/// <summary>
	/// Implements ITopPanel; TopPanelControl returns the instance itself, so the host embeds this
	/// control directly.
	/// </summary>
	public class TopPanelImpControl : XtraUserControl, ITopPanel
	{
		/// <summary>
		/// Static, so it is shared by every instance. It holds the press point in panel
		/// coordinates, which MouseMove subtracts from the screen cursor position to place the
		/// form.
		/// </summary>
		private static Point mouseOffset;

		private PanelControl panelControl;
		private SimpleButton btnClose;
		private SimpleButton btnMax;
		private SimpleButton btnMin;
		private SimpleButton btnFormIcon;
		private PopupMenu popupMenuSys;
		private BarManager barManager;
		private BarDockControl barDockControlTop;
		private BarDockControl barDockControlBottom;
		private BarDockControl barDockControlLeft;
		private BarDockControl barDockControlRight;
		private SimpleButton btnMenu;
		private SimpleButton btnSkin;
		private BarSubItem myPaintStyle;
		private PopupMenu popupMenuSkins;
		private BarButtonItem barButtonLeft;
		private BarButtonItem barButtonRight;
		private BarButtonItem barButtonItem1;
		private BarButtonItem barButtonItem2;
		private BarStaticItem barStaticItem1;
		private BarToolbarsListItem barToolbarsListItem1;
		private BarSubItem barSubItem1;
		private BarLinkContainerItem barLinkContainerItem1;
		private BarButtonItem barButtonItem3;
		private BarButtonItem barButtonItem4;
		private BarButtonItem barButtonItem5;
		private BarButtonItem barButtonItem6;
		private BarButtonItem barButtonItem7;
		private BarButtonItem barButtonItem8;
		private PictureBox picCorpLogo;
		private BarButtonItem barButtonItem9;
		private BarButtonItem barButtonItem10;
		private BarButtonItem barButtonItem11;
		private BarButtonItem barButtonItem12;
		private BarButtonItem barButtonItem13;
		private BarButtonItem barButtonItem14;
		private Belnevan.UtilityLibrary.MyTextBox textUrl;
		private BarSubItem barItemFavorites;

		/// <summary>
		/// Added in front of each skin name in the skin popup and stripped again in the click
		/// handler, so both sides must use this same field.
		/// </summary>
		private string skinCaptionPrefix = "皮肤: ";
		private bool restartOnExit = false;
		/// <summary>
		/// Set by OnPanelMouseDown; MouseMove moves the form only when this is true and the left
		/// button is held.
		/// </summary>
		private bool isMouseDown = false;

		private IContainer components = null;

		public TopPanelImpControl()
		{
			InitializeComponent();
			// Subscribes to the static ApplicationExit event. When restartOnExit is true, the
			// handler starts a new process from the current executable's path.
			Application.ApplicationExit += (sender, args) =>
			{
				if (this.restartOnExit)
				{
					Process process = new Process();
					process.StartInfo.FileName = Application.ExecutablePath;
					process.Start();
				}
			};
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// In the designer the method stops after the base load, so no resources, skin menu or
			// favorites are set up.
			if (this.DesignMode) return;

			this.picCorpLogo.Image = MyResource.CorpLogo;
			this.btnFormIcon.Image = MyResource.ControlNavMenu;
			this.btnSkin.Image = MyResource.ChangeSkin;
			this.btnMenu.Image = MyResource.SysMenu;
			this.btnMin.Image = MyResource.WindowMin;
			this.btnMax.Image = MyResource.WindowMax;
			this.btnClose.Image = MyResource.WindowClose;
			this.InitSkinMenu();
			// These visibility settings override the item states from InitializeComponent and
			// decide which entries the system popup shows at run time.
			this.barButtonItem10.Visibility = BarItemVisibility.Always;
			this.barButtonItem14.Visibility = BarItemVisibility.Never;
			this.barButtonItem12.Visibility = BarItemVisibility.Never;
			this.barButtonItem8.Visibility = BarItemVisibility.Never;
			this.barItemFavorites.Visibility = BarItemVisibility.Never;
			// Adds two fixed links to the favorites submenu. OnFavoritesPopup relies on that count
			// of two.
			this.AddFavoriteItems();
		}

		/// <summary>
		/// The items are created without a BarManager and linked straight into the favorites
		/// submenu. The first shows the current page address; the second only shows a message box.
		/// </summary>
		private void AddFavoriteItems()
		{
			BarButtonItem barButtonItem = new BarButtonItem();
			barButtonItem.Caption = LicenseLock.DecodeBase64Unicode("+22gUjBSNmXPhTlZ");
			barButtonItem.ItemClick += new ItemClickEventHandler(this.OnShowCurrentPageUrl);
			this.barItemFavorites.ItemLinks.Add(barButtonItem);
			BarButtonItem barButtonItem2 = new BarButtonItem();
			barButtonItem2.Caption = LicenseLock.DecodeBase64Unicode("dGUGdDZlz4U5WQ==");
			barButtonItem2.ItemClick += new ItemClickEventHandler(this.OnOrganizeFavoritesClick);
			this.barItemFavorites.ItemLinks.Add(barButtonItem2);
		}

		/// <summary>
		/// Acts only when the container's active MDI child implements IWebForm2. With no active
		/// child, the type test fails and nothing happens. The page title is formatted into a
		/// yes/no prompt, and on Yes the browser's Url is shown.
		/// </summary>
		private void OnShowCurrentPageUrl(object sender, ItemClickEventArgs e)
		{
			IServiceContainer serviceContainer = MyAppContext.MainAppContainer.Resolve<IServiceContainer>(new ResolverOverride[0]);
			if (serviceContainer.ContainerForm.ActiveMdiChild is IWebForm2)
			{
				IWebForm2 webForm = serviceContainer.ContainerForm.ActiveMdiChild as IWebForm2;
				string documentTitle = webForm.ActiveBrowser.DocumentTitle;
				if (MessageBox.Show(string.Format(LicenseLock.DecodeBase64Unicode("bniaW6BSZVE2Zc+FOVka/3sAMAB9AB//"), documentTitle), LicenseLock.DecodeBase64Unicode("0GM6eQ=="), MessageBoxButtons.YesNo) == DialogResult.Yes)
				{
					MessageBox.Show(webForm.ActiveBrowser.Url.ToString());
				}
			}
		}

		private void OnOrganizeFavoritesClick(object sender, ItemClickEventArgs e)
		{
			MessageBox.Show(LicenseLock.DecodeBase64Unicode("VABPAEQATwA="));
		}

		public DevExpress.XtraEditors.LabelControl TopTitle
		{
			get { return new LabelControl(); }
		}

		/// <summary>
		/// Finds the first bar item whose Description equals the controller's current
		/// PaintStyleName and copies its image index, caption and description into myPaintStyle. If
		/// nothing matches, myPaintStyle stays as it was.
		/// </summary>
		private void UpdateSkinMenuCaption()
		{
			string paintStyleName = this.barManager.GetController().PaintStyleName;
			for (int i = 0; i < this.barManager.Items.Count; i++)
			{
				if (this.barManager.Items[i].Description == paintStyleName)
				{
					BarItem barItem = this.barManager.Items[i];
					this.myPaintStyle.ImageIndex = barItem.ImageIndex;
					this.myPaintStyle.Caption = barItem.Caption;
					this.myPaintStyle.Hint = barItem.Description;
					break;
				}
			}
		}

		private void InitSkinMenu()
		{
			// ForceInitialize finishes setting up the manager before items are created with it.
			// BeginUpdate and EndUpdate then batch the additions.
			this.barManager.ForceInitialize();
			IUISkin iUISkin = MyAppContext.MainAppContainer.Resolve<IUISkin>(new ResolverOverride[0]);
			List<string> allSkinName = iUISkin.GetAllSkinName();
			this.barManager.BeginUpdate();
			using (List<string>.Enumerator enumerator = allSkinName.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					string text = enumerator.Current;
					// Example: skin "Blue" gets the caption skinCaptionPrefix + "Blue". The click
					// handler removes the prefix and passes "Blue" to SetSkinStyle.
					BarButtonItem barButtonItem = new BarButtonItem(this.barManager, this.skinCaptionPrefix + text);
					this.popupMenuSkins.AddItem(barButtonItem);
					barButtonItem.ItemClick += (sender, args) =>
					{
						// The skin name is read back from the clicked item's caption, not from the
						// loop variable.
						string text2 = args.Item.Caption.Replace(this.skinCaptionPrefix, "");
						// Sets the skin on UserLookAndFeel.Default, which applies to every control
						// that uses the default look and feel. The caption is then shown on
						// myPaintStyle, and its image index is cleared to -1.
						UserLookAndFeel.Default.SetSkinStyle(text2);
						this.barManager.GetController().PaintStyleName = LicenseLock.DecodeBase64Unicode("UwBrAGkAbgA=");
						this.myPaintStyle.Caption = args.Item.Caption;
						this.myPaintStyle.Hint = this.myPaintStyle.Caption;
						this.myPaintStyle.ImageIndex = -1;
					};
				}
			}
			this.barManager.EndUpdate();
		}

		private void RefreshBarManager()
		{
			this.barManager.BeginUpdate();
			this.barManager.EndUpdate();
		}

		private void OnPanelMouseDown(object sender, MouseEventArgs e)
		{
			// Any mouse button records the offset, but MouseMove checks for the left button.
			TopPanelImpControl.mouseOffset = new Point(e.X, e.Y);
			this.isMouseDown = true;
		}

		private void OnPanelMouseMove(object sender, MouseEventArgs e)
		{
			if (this.isMouseDown && e.Button == MouseButtons.Left)
			{
				// A maximized form is restored first; only then does setting Location move it.
				if (this.TopPanelParentForm.WindowState == FormWindowState.Maximized)
				{
					this.RestoreWindow();
				}
				Point point = Control.MousePosition;
				// Example: with the press at (100, 10) and the cursor at screen (600, 300), the
				// form's Location becomes (500, 290), so the grabbed point stays under the cursor.
				point.Offset(-TopPanelImpControl.mouseOffset.X, -TopPanelImpControl.mouseOffset.Y);
				this.TopPanelParentForm.Location = point;
			}
		}

		private void OnMinimizeClick(object sender, EventArgs e)
		{
			this.TopPanelParentForm.WindowState = FormWindowState.Minimized;
		}

		private void OnMaximizeClick(object sender, EventArgs e)
		{
			// Toggles between Maximized and Normal. A Minimized form matches neither branch and is
			// left alone.
			if (FormWindowState.Maximized == this.TopPanelParentForm.WindowState)
			{
				this.RestoreWindow();
				return;
			}
			if (FormWindowState.Normal == this.TopPanelParentForm.WindowState)
			{
				this.MaximizeWindow();
			}
		}

		private void OnCloseClick(object sender, EventArgs e)
		{
			// Only on Yes is the current skin name saved through IUserConfig.AddUpdate, and then
			// the parent form is closed. OnExitClick calls this method, so the menu exit asks for
			// the same confirmation.
			if (DevMsgBox.Show(LicenseLock.DecodeBase64Unicode("bniaWwCQ+lH7fN9+H/8="), LicenseLock.DecodeBase64Unicode("SQBuAGYAbwByAG0AYQB0AGkAbwBuAA=="), MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes)
			{
				IUISkin iUISkin = MyAppContext.MainAppContainer.Resolve<IUISkin>(new ResolverOverride[0]);
				IUserConfig iUserConfig = MyAppContext.MainAppContainer.Resolve<IUserConfig>(new ResolverOverride[0]);
				iUserConfig.AddUpdate(LicenseLock.DecodeBase64Unicode("QwBfAHUAcwBlAHIAcwBrAGkAbgBuAGEAbQBlAA=="), iUISkin.GetCurrentSkinName());
				this.TopPanelParentForm.Close();
			}
		}

		private void MaximizeWindow()
		{
			this.TopPanelParentForm.WindowState = FormWindowState.Maximized;
		}

		private void RestoreWindow()
		{
			this.TopPanelParentForm.WindowState = FormWindowState.Normal;
		}

		private void OnPanelDoubleClick(object sender, EventArgs e)
		{
			// Any state other than Maximized is maximized, unlike OnMaximizeClick, which changes
			// only Normal.
			if (this.TopPanelParentForm.WindowState == FormWindowState.Maximized)
			{
				this.RestoreWindow();
				return;
			}
			this.MaximizeWindow();
		}

		public DevExpress.XtraEditors.XtraUserControl TopPanelControl
		{
			get { return this; }
		}

		public void AddToContainerForm()
		{
			// Returns quietly when there is no container or no IServiceContainer. When the control
			// is already hosted, the call changes nothing, so it can be repeated.
			if (null == MyAppContext.MainAppContainer)
			{
				return;
			}
			IServiceContainer iServiceContainer = MyAppContext.MainAppContainer.Resolve<IServiceContainer>(new ResolverOverride[0]);
			if (null == iServiceContainer)
			{
				return;
			}
			if (!iServiceContainer.TopStandaloneControl.Controls.Contains(this))
			{
				// The host is made one pixel taller than this control (49 gives 50). Its other
				// children are removed, so this control becomes its only child, filling it.
				iServiceContainer.TopStandaloneControl.Height = base.Height + 1;
				base.Dock = DockStyle.Fill;
				iServiceContainer.TopStandaloneControl.Controls.Clear();
				iServiceContainer.TopStandaloneControl.Controls.Add(this);
			}
		}

		public DevExpress.XtraEditors.XtraForm TopPanelParentForm
		{
			// A direct cast: it throws InvalidCastException when the parent form is not an
			// XtraForm, and returns null when there is no parent form. Either case makes the
			// window handlers fail.
			get { return (DevExpress.XtraEditors.XtraForm)base.ParentForm; }
		}

		private void OnMenuButtonClick(object sender, EventArgs e)
		{
			// Places the popup below the button, shifted left by one button width. The button's
			// coordinates are relative to panelControl, which sits at (0,0) and fills this
			// control, so PointToScreen on this control converts them. Example: btnMenu at
			// (643,5), 22x18, gives (621,23).
			Point point = new Point(this.btnMenu.Left - this.btnMenu.Width, this.btnMenu.Top + this.btnMenu.Height);
			this.popupMenuSys.ShowPopup(base.PointToScreen(point));
		}

		private void OnNavIconClick(object sender, EventArgs e)
		{
			// Asks the navigation menu to toggle its panel. If no INavMenu is resolved, nothing
			// happens.
			INavMenu iNavMenu = MyAppContext.MainAppContainer.Resolve<INavMenu>(new ResolverOverride[0]);
			if (null == iNavMenu)
			{
				return;
			}
			iNavMenu.SetPanelVibility();
		}

		private void OnSkinButtonClick(object sender, EventArgs e)
		{
			Point point = new Point(this.btnSkin.Left - this.btnSkin.Width, this.btnSkin.Top + this.btnSkin.Height);
			this.popupMenuSkins.ShowPopup(base.PointToScreen(point));
		}

		private void OnDockRightClick(object sender, ItemClickEventArgs e)
		{
			INavMenu iNavMenu = MyAppContext.MainAppContainer.Resolve<INavMenu>(new ResolverOverride[0]);
			if (iNavMenu != null)
			{
				iNavMenu.NavControl.Dock = DockStyle.Right;
				// Stores the integer value of DockStyle under the same key as OnDockLeftClick: "4"
				// for Right here and "3" for Left there.
				UserConfigHelper.AddUpdate(LicenseLock.DecodeBase64Unicode("QwBfAG4AYQB2AHQAcgBlAGUAZABvAGMAawA="), ((int)iNavMenu.NavControl.Dock).ToString());
			}
		}

		private void OnDockLeftClick(object sender, ItemClickEventArgs e)
		{
			INavMenu iNavMenu = MyAppContext.MainAppContainer.Resolve<INavMenu>(new ResolverOverride[0]);
			if (iNavMenu != null)
			{
				iNavMenu.NavControl.Dock = DockStyle.Left;
				UserConfigHelper.AddUpdate(LicenseLock.DecodeBase64Unicode("QwBfAG4AYQB2AHQAcgBlAGUAZABvAGMAawA="), ((int)iNavMenu.NavControl.Dock).ToString());
			}
		}

		private void OnRefreshCacheClick(object sender, ItemClickEventArgs e)
		{
			// Answering No cancels. Otherwise CacheInitHelper.RefreshAll_AllInOneNewThd is called
			// with false.
			if (DevMsgBox.ShowQuestion(LicenseLock.DecodeBase64Unicode("bniaWzdSsGVoUeiQE39YW+FPb2Af/w=="), MessageBoxButtons.YesNo) == DialogResult.No)
			{
				return;
			}
			CacheInitHelper.RefreshAll_AllInOneNewThd(false);
		}

		private void OnPlugInConfigClick(object sender, ItemClickEventArgs e)
		{
			IPlugInConfig iPlugInConfig = MyAppContext.MainAppContainer.Resolve<IPlugInConfig>(new ResolverOverride[0]);
			// Shows the plug-in form as a modal dialog only when both the service and its form
			// exist.
			if (null != iPlugInConfig && null != iPlugInConfig.PlugForm)
			{
				iPlugInConfig.PlugForm.ShowDialog();
			}
		}

		private void OnCheckUpdateClick(object sender, ItemClickEventArgs e)
		{
			IAppUpdate iAppUpdate = MyAppContext.MainAppContainer.Resolve<IAppUpdate>(new ResolverOverride[0]);
			iAppUpdate.CheckVersionAsync();
		}

		private void OnAboutClick(object sender, ItemClickEventArgs e)
		{
			IAppAbout iAppAbout = MyAppContext.MainAppContainer.Resolve<IAppAbout>(new ResolverOverride[0]);
			if (null == iAppAbout)
				return;
			iAppAbout.AppAboutForm.ShowDialog();
		}

		private void OnExitClick(object sender, ItemClickEventArgs e)
		{
			OnCloseClick(sender, e);
		}

		private void OnRefreshNavMenuClick(object sender, ItemClickEventArgs e)
		{
			if (DevMsgBox.ShowQuestion(LicenseLock.DecodeBase64Unicode("bniaW82RsGWgUn2PEWgf/w=="), MessageBoxButtons.YesNo) == DialogResult.No)
			{
				return;
			}
			// The confirmation comes before resolution. The completion prompt appears only if the
			// menu was resolved and refreshed.
			INavMenu iNavMenu = MyAppContext.MainAppContainer.Resolve<INavMenu>(new ResolverOverride[0]);
			if (null == iNavMenu)
			{
				return;
			}
			iNavMenu.RefreshAll();
			PromptTextHelper.Show(LicenseLock.DecodeBase64Unicode("3INVUzdSsGWMWxBiLgA="));
		}

		private void OnChromeTestClick(object sender, ItemClickEventArgs e)
		{
		}

		private void OnIECoreTestClick(object sender, ItemClickEventArgs e)
		{
			IWebForm2 webForm = MyAppContext.MainAppContainer.Resolve<IWebForm2>(new ResolverOverride[0]);
			// The form's Tag is set to null, the form is made an MDI child of MainAppForm, and it
			// is shown and activated before OpenText loads the fixed address into it.
			Form form = webForm as Form;
			form.Tag = null;
			form.MdiParent = MyAppContext.MainAppForm;
			form.Show();
			form.Activate();
			webForm.OpenText(LicenseLock.DecodeBase64Unicode("aAB0AHQAcAA6AC8ALwBzAGUALgAzADYAMAAuAGMAbgAvAHYANQAvAGkAZQBjAG8AcgBlAHQAZQBzAHQALgBoAHQAbQBsAA=="));
		}

		private void OnChatClick(object sender, ItemClickEventArgs e)
		{
			try
			{
				IServiceYcTalk iServiceYcTalk = MyAppContext.MainAppContainer.Resolve<IServiceYcTalk>(new ResolverOverride[0]);
				if (null == iServiceYcTalk)
				{
					return;
				}
				iServiceYcTalk.StartFTalkExe();
			}
			catch (System.Exception ex)
			{
				LogHelper.RunLogger(ex.Message, ex, new object[]
				{
					LicenseLock.DecodeBase64Unicode("SQBTAGUAcgB2AGkAYwBlAFkAYwBUAGEAbABrAA==")
				});
			}
		}

		private void OnDownloadDataClick(object sender, ItemClickEventArgs e)
		{
			if (DevMsgBox.ShowInformation(LicenseLock.DecodeBase64Unicode("bniaWwtOfY9wZW5jH/8="), MessageBoxButtons.YesNo) == DialogResult.No)
			{
				return;
			}
			try
			{
				// Set before the download runs and not reset in this method.
				MyAppContext.CoerceRefreshClientDB = true;
				IDownloadLocalData iDownloadLocalData = MyAppContext.MainAppContainer.Resolve<IDownloadLocalData>(new ResolverOverride[0]);
				bool flag = iDownloadLocalData.DownloadData();
				if (flag)
				{
					IUserConfig iUserConfig = MyAppContext.MainAppContainer.Resolve<IUserConfig>(new ResolverOverride[0]);
					iUserConfig.AddUpdate(LicenseLock.DecodeBase64Unicode("bABhAHMAdABkAG8AdwBuAGwAbwBhAGQAdABpAG0AZQA="), DateTime.Now.ToString(LicenseLock.DecodeBase64Unicode("eQB5AHkAeQAtAE0ATQAtAGQAZAAgAEgASAA6AG0AbQA6AHMAcwA=")));
					PromptTextHelper.ShowNotify(LicenseLock.DecodeBase64Unicode("cGVuYwtOfY+MWxBiLgA="));
					if (DevMsgBox.ShowInformation(LicenseLock.DecodeBase64Unicode("8l0LTn2PjFsQYgz/L2YmVGyaCk43UrBlE39YW3BlbmMf/w=="), MessageBoxButtons.YesNo) == DialogResult.Yes)
					{
						CacheInitHelper.RefreshAll_AllInOneNewThd(false);
					}
				}
			}
			catch (System.Exception ex)
			{
				LogHelper.RunLogger(ex.Message, ex, new object[0]);
			}
		}

		private void OnUrlKeyPress(object sender, KeyPressEventArgs e)
		{
			// Blank input (after trimming) and every key other than Enter ('\r') are ignored.
			if (string.IsNullOrEmpty(this.textUrl.Text.Trim()))
			{
				return;
			}
			if (e.KeyChar != '\r')
			{
				return;
			}
			Uri uriFromString = UrlHelper.GetUriFromString(this.textUrl.Text.Trim());
			// When UrlHelper cannot build a Uri, a notification is anchored to the text box and
			// nothing opens.
			if (null == uriFromString)
			{
				INotifyForm iNotifyForm = MyAppContext.MainAppContainer.Resolve<INotifyForm>(new ResolverOverride[0]);
				iNotifyForm.ShowNotify(LicenseLock.DecodeBase64Unicode("MFdAVw1OCFTVbA=="), this.textUrl);
				return;
			}
			IServiceContainer iServiceContainer = MyAppContext.MainAppContainer.Resolve<IServiceContainer>(new ResolverOverride[0]);
			// An active IWebForm child whose Tag is still null is reused: setting Tag to the Uri
			// marks it as taken. Otherwise a newly resolved IWebForm is tagged, made an MDI child,
			// shown and then opened.
			if (iServiceContainer.ContainerForm.ActiveMdiChild != null && iServiceContainer.ContainerForm.ActiveMdiChild is IWebForm && null == iServiceContainer.ContainerForm.ActiveMdiChild.Tag)
			{
				iServiceContainer.ContainerForm.ActiveMdiChild.Tag = uriFromString;
				(iServiceContainer.ContainerForm.ActiveMdiChild as IWebForm).Open(uriFromString);
				return;
			}
			IWebForm webForm = MyAppContext.MainAppContainer.Resolve<IWebForm>(new ResolverOverride[0]);
			Form form = webForm as Form;
			form.Tag = uriFromString;
			form.MdiParent = MyAppContext.MainAppForm;
			form.Show();
			form.Activate();
			webForm.Open(uriFromString);
		}

		private void OnFavoritesPopup(object sender, EventArgs e)
		{
			// Runs on every opening of the submenu. The first time, the two fixed links give Count
			// 2 and the test item is added. After that Count is 3, so it is never added again.
			if (this.barItemFavorites.ItemLinks.Count > 2)
			{
				return;
			}
			BarButtonItem barButtonItem = new BarButtonItem();
			barButtonItem.Caption = string.Format(LicenseLock.DecodeBase64Unicode("dABlAHMAdAAgAGYAYQB2AG8AdQByAGkAdABlAA=="));
			barButtonItem.Tag = LicenseLock.DecodeBase64Unicode("dwB3AHcALgBiAGEAaQBkAHUALgBjAG8AbQA=");
			barButtonItem.ItemClick += new ItemClickEventHandler(this.OnFavoriteItemClick);
			// BeginGroup separates the added item from the fixed links. Its Tag holds the address
			// that OnFavoriteItemClick opens.
			this.barItemFavorites.AddItem(barButtonItem).BeginGroup = true;
		}

		private void OnFavoriteItemClick(object sender, ItemClickEventArgs e)
		{
			// Items without a Tag are ignored; the fixed entries have their own handlers and never
			// reach this one.
			if (null != e.Item.Tag)
			{
				string url = Convert.ToString(e.Item.Tag);
				IWebForm2 webForm = MyAppContext.MainAppContainer.Resolve<IWebForm2>(new ResolverOverride[0]);
				Form form = webForm as Form;
				form.Tag = null;
				form.MdiParent = MyAppContext.MainAppForm;
				form.Show();
				form.Activate();
				webForm.OpenText(url);
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				// barManager and both popup menus were created with this container, so disposing
				// it releases them too.
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the 770x49 layout. panelControl fills the control, holds the buttons and raises
		/// the drag and double-click events. Buttons anchored right keep their gap to the right
		/// edge as the control resizes. Each bar item is registered with an Id, and the true flags
		/// in the system menu links start new groups. The BeginInit and SuspendLayout calls are
		/// paired with EndInit and ResumeLayout at the end.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new Container();
			this.panelControl = new PanelControl();
			this.textUrl = new Belnevan.UtilityLibrary.MyTextBox();
			this.btnMin = new SimpleButton();
			this.picCorpLogo = new PictureBox();
			this.btnMax = new SimpleButton();
			this.btnFormIcon = new SimpleButton();
			this.btnSkin = new SimpleButton();
			this.btnClose = new SimpleButton();
			this.btnMenu = new SimpleButton();
			this.barManager = new BarManager(this.components);
			this.barDockControlTop = new BarDockControl();
			this.barDockControlBottom = new BarDockControl();
			this.barDockControlLeft = new BarDockControl();
			this.barDockControlRight = new BarDockControl();
			this.myPaintStyle = new BarSubItem();
			this.barButtonLeft = new BarButtonItem();
			this.barButtonRight = new BarButtonItem();
			this.barButtonItem1 = new BarButtonItem();
			this.barButtonItem2 = new BarButtonItem();
			this.barStaticItem1 = new BarStaticItem();
			this.barToolbarsListItem1 = new BarToolbarsListItem();
			this.barSubItem1 = new BarSubItem();
			this.barLinkContainerItem1 = new BarLinkContainerItem();
			this.barButtonItem3 = new BarButtonItem();
			this.barButtonItem4 = new BarButtonItem();
			this.barButtonItem5 = new BarButtonItem();
			this.barButtonItem6 = new BarButtonItem();
			this.barButtonItem7 = new BarButtonItem();
			this.barButtonItem8 = new BarButtonItem();
			this.barButtonItem9 = new BarButtonItem();
			this.barButtonItem10 = new BarButtonItem();
			this.barButtonItem11 = new BarButtonItem();
			this.barButtonItem12 = new BarButtonItem();
			this.barButtonItem13 = new BarButtonItem();
			this.barButtonItem14 = new BarButtonItem();
			this.barItemFavorites = new BarSubItem();
			this.popupMenuSys = new PopupMenu(this.components);
			this.popupMenuSkins = new PopupMenu(this.components);
			((ISupportInitialize)this.panelControl).BeginInit();
			this.panelControl.SuspendLayout();
			((ISupportInitialize)this.picCorpLogo).BeginInit();
			((ISupportInitialize)this.barManager).BeginInit();
			((ISupportInitialize)this.popupMenuSys).BeginInit();
			((ISupportInitialize)this.popupMenuSkins).BeginInit();
			base.SuspendLayout();
			this.panelControl.Controls.Add(this.textUrl);
			this.panelControl.Controls.Add(this.btnMin);
			this.panelControl.Controls.Add(this.picCorpLogo);
			this.panelControl.Controls.Add(this.btnMax);
			this.panelControl.Controls.Add(this.btnFormIcon);
			this.panelControl.Controls.Add(this.btnSkin);
			this.panelControl.Controls.Add(this.btnClose);
			this.panelControl.Controls.Add(this.btnMenu);
			this.panelControl.Dock = DockStyle.Fill;
			this.panelControl.Location = new Point(0, 0);
			this.panelControl.Name = LicenseLock.DecodeBase64Unicode("cABhAG4AZQBsAEMAbwBuAHQAcgBvAGwAMQA=");
			this.panelControl.Size = new Size(770, 49);
			this.panelControl.TabIndex = 0;
			this.panelControl.DoubleClick += this.OnPanelDoubleClick;
			this.panelControl.MouseDown += this.OnPanelMouseDown;
			this.panelControl.MouseMove += this.OnPanelMouseMove;
			this.textUrl.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
			this.textUrl.IsCloseImeFull = false;
			this.textUrl.IsUsedEnterNext = false;
			this.textUrl.Location = new Point(198, 9);
			this.textUrl.Name = LicenseLock.DecodeBase64Unicode("dABlAHgAdABVAHIAbAA=");
			this.textUrl.Size = new Size(227, 22);
			this.textUrl.TabIndex = 11;
			this.textUrl.Visible = false;
			this.textUrl.KeyPress += this.OnUrlKeyPress;
			this.btnMin.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
			this.btnMin.Appearance.Options.UseImage = true;
			this.btnMin.BackgroundImageLayout = ImageLayout.Stretch;
			this.btnMin.ImageLocation = ImageLocation.MiddleCenter;
			this.btnMin.Location = new Point(675, 5);
			this.btnMin.Name = LicenseLock.DecodeBase64Unicode("YgB0AG4ATQBpAG4A");
			this.btnMin.Size = new Size(22, 18);
			this.btnMin.TabIndex = 1;
			this.btnMin.ToolTip = LicenseLock.DecodeBase64Unicode("AGcPXBZT");
			this.btnMin.Click += new EventHandler(this.OnMinimizeClick);
			this.picCorpLogo.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
			this.picCorpLogo.Location = new Point(485, 5);
			this.picCorpLogo.Name = LicenseLock.DecodeBase64Unicode("UABpAGMAQwBvAHIAcABMAG8AZwBvAA==");
			this.picCorpLogo.Size = new Size(121, 18);
			this.picCorpLogo.TabIndex = 10;
			this.picCorpLogo.TabStop = false;
			this.btnMax.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
			this.btnMax.BackgroundImageLayout = ImageLayout.Stretch;
			this.btnMax.ImageLocation = ImageLocation.MiddleCenter;
			this.btnMax.Location = new Point(704, 5);
			this.btnMax.Name = LicenseLock.DecodeBase64Unicode("YgB0AG4ATQBhAHgA");
			this.btnMax.Size = new Size(22, 18);
			this.btnMax.TabIndex = 2;
			this.btnMax.ToolTip = LicenseLock.DecodeBase64Unicode("EVQLTtiPn1M=");
			this.btnMax.Click += new EventHandler(this.OnMaximizeClick);
			this.btnFormIcon.BackgroundImageLayout = ImageLayout.Stretch;
			this.btnFormIcon.ImageLocation = ImageLocation.MiddleCenter;
			this.btnFormIcon.Location = new Point(9, 6);
			this.btnFormIcon.Name = LicenseLock.DecodeBase64Unicode("RgBvAHIAbQBJAGMAbwA=");
			this.btnFormIcon.Size = new Size(44, 39);
			this.btnFormIcon.TabIndex = 5;
			this.btnFormIcon.Click += new EventHandler(this.OnNavIconClick);
			this.btnSkin.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
			this.btnSkin.BackgroundImageLayout = ImageLayout.Stretch;
			this.btnSkin.ImageLocation = ImageLocation.MiddleCenter;
			this.btnSkin.Location = new Point(612, 5);
			this.btnSkin.Name = LicenseLock.DecodeBase64Unicode("YgB0AG4AUwBrAGkAbgA=");
			this.btnSkin.Size = new Size(22, 18);
			this.btnSkin.TabIndex = 9;
			this.btnSkin.ToolTip = LicenseLock.DecodeBase64Unicode("rnakgL6Lbn8=");
			this.btnSkin.Click += new EventHandler(this.OnSkinButtonClick);
			this.btnClose.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
			this.btnClose.BackgroundImageLayout = ImageLayout.Stretch;
			this.btnClose.ImageLocation = ImageLocation.MiddleCenter;
			this.btnClose.Location = new Point(733, 5);
			this.btnClose.Name = LicenseLock.DecodeBase64Unicode("YgB0AG4AQwBsAG8AcwBlAA==");
			this.btnClose.Size = new Size(22, 18);
			this.btnClose.TabIndex = 3;
			this.btnClose.ToolTip = LicenseLock.DecodeBase64Unicode("c1HtlQ==");
			this.btnClose.Click += new EventHandler(this.OnCloseClick);
			this.btnMenu.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
			this.btnMenu.BackgroundImageLayout = ImageLayout.Stretch;
			this.btnMenu.ImageLocation = ImageLocation.MiddleCenter;
			this.btnMenu.Location = new Point(643, 5);
			this.btnMenu.Name = LicenseLock.DecodeBase64Unicode("YgB0AG4ATQBlAG4AdQA=");
			this.btnMenu.Size = new Size(22, 18);
			this.btnMenu.TabIndex = 6;
			this.btnMenu.ToolTip = LicenseLock.DecodeBase64Unicode("+3zfftyDVVM=");
			this.btnMenu.Click += new EventHandler(this.OnMenuButtonClick);
			this.barManager.DockControls.Add(this.barDockControlTop);
			this.barManager.DockControls.Add(this.barDockControlBottom);
			this.barManager.DockControls.Add(this.barDockControlLeft);
			this.barManager.DockControls.Add(this.barDockControlRight);
			this.barManager.Form = this;
			this.barManager.Items.AddRange(new BarItem[]
			{
				this.myPaintStyle,
				this.barButtonLeft,
				this.barButtonRight,
				this.barButtonItem1,
				this.barButtonItem2,
				this.barStaticItem1,
				this.barToolbarsListItem1,
				this.barSubItem1,
				this.barLinkContainerItem1,
				this.barButtonItem3,
				this.barButtonItem4,
				this.barButtonItem5,
				this.barButtonItem6,
				this.barButtonItem7,
				this.barButtonItem8,
				this.barButtonItem9,
				this.barButtonItem10,
				this.barButtonItem11,
				this.barButtonItem12,
				this.barButtonItem13,
				this.barButtonItem14,
				this.barItemFavorites
			});
			this.barManager.MaxItemId = 37;
			this.barDockControlTop.CausesValidation = false;
			this.barDockControlTop.Dock = DockStyle.Top;
			this.barDockControlTop.Location = new Point(0, 0);
			this.barDockControlTop.Size = new Size(770, 0);
			this.barDockControlBottom.CausesValidation = false;
			this.barDockControlBottom.Dock = DockStyle.Bottom;
			this.barDockControlBottom.Location = new Point(0, 49);
			this.barDockControlBottom.Size = new Size(770, 0);
			this.barDockControlLeft.CausesValidation = false;
			this.barDockControlLeft.Dock = DockStyle.Left;
			this.barDockControlLeft.Location = new Point(0, 0);
			this.barDockControlLeft.Size = new Size(0, 49);
			this.barDockControlRight.CausesValidation = false;
			this.barDockControlRight.Dock = DockStyle.Right;
			this.barDockControlRight.Location = new Point(770, 0);
			this.barDockControlRight.Size = new Size(0, 49);
			this.myPaintStyle.Caption = LicenseLock.DecodeBase64Unicode("UwBlAHQAUwBrAGkAbgA=");
			this.myPaintStyle.Description = LicenseLock.DecodeBase64Unicode("rnakgL6Lbn8=");
			this.myPaintStyle.Id = 3;
			this.myPaintStyle.Name = LicenseLock.DecodeBase64Unicode("TQB5AFAAYQBpAG4AdABTAHQAeQBsAGUA");
			this.barButtonLeft.Caption = LicenseLock.DecodeBase64Unicode("5l25jw==");
			this.barButtonLeft.Id = 4;
			this.barButtonLeft.Name = LicenseLock.DecodeBase64Unicode("YgBhAHIAQgB1AHQAdABvAG4ATABlAGYAdAA=");
			this.barButtonLeft.ItemClick += new ItemClickEventHandler(this.OnDockLeftClick);
			this.barButtonRight.Caption = LicenseLock.DecodeBase64Unicode("81O5jw==");
			this.barButtonRight.Id = 5;
			this.barButtonRight.Name = LicenseLock.DecodeBase64Unicode("YgBhAHIAQgB1AHQAdABvAG4AUgBpAGcAaAB0AA==");
			this.barButtonRight.ItemClick += new ItemClickEventHandler(this.OnDockRightClick);
			this.barButtonItem1.Caption = LicenseLock.DecodeBase64Unicode("N1KwZRN/WFs=");
			this.barButtonItem1.Id = 6;
			this.barButtonItem1.Name = LicenseLock.DecodeBase64Unicode("YgBhAHIAQgB1AHQAdABvAG4ASQB0AGUAbQAxAA==");
			this.barButtonItem1.ItemClick += new ItemClickEventHandler(this.OnRefreshCacheClick);
			this.barButtonItem2.Caption = LicenseLock.DecodeBase64Unicode("LQA=");
			this.barButtonItem2.Id = 7;
			this.barButtonItem2.Name = LicenseLock.DecodeBase64Unicode("YgBhAHIAQgB1AHQAdABvAG4ASQB0AGUAbQAyAA==");
			this.barStaticItem1.Caption = LicenseLock.DecodeBase64Unicode("LQA=");
			this.barStaticItem1.Id = 8;
			this.barStaticItem1.Name = LicenseLock.DecodeBase64Unicode("YgBhAHIAUwB0AGEAdABpAGMASQB0AGUAbQAxAA==");
			this.barStaticItem1.TextAlignment = StringAlignment.Near;
			this.barToolbarsListItem1.Caption = LicenseLock.DecodeBase64Unicode("YgBhAHIAVABvAG8AbABiAGEAcgBzAEwAaQBzAHQASQB0AGUAbQAxAA==");
			this.barToolbarsListItem1.Id = 9;
			this.barToolbarsListItem1.Name = LicenseLock.DecodeBase64Unicode("YgBhAHIAVABvAG8AbABiAGEAcgBzAEwAaQBzAHQASQB0AGUAbQAxAA==");
			this.barSubItem1.Caption = LicenseLock.DecodeBase64Unicode("LQA=");
			this.barSubItem1.Id = 10;
			this.barSubItem1.Name = LicenseLock.DecodeBase64Unicode("YgBhAHIAUwB1AGIASQB0AGUAbQAxAA==");
			this.barLinkContainerItem1.Caption = LicenseLock.DecodeBase64Unicode("LQA=");
			this.barLinkContainerItem1.Id = 11;
			this.barLinkContainerItem1.Name = LicenseLock.DecodeBase64Unicode("YgBhAHIATABpAG4AawBDAG8AbgB0AGEAaQBuAGUAcgBJAHQAZQBtADEA");
			this.barButtonItem3.Caption = LicenseLock.DecodeBase64Unicode("CZB5mA==");
			this.barButtonItem3.Id = 12;
			this.barButtonItem3.Name = LicenseLock.DecodeBase64Unicode("YgBhAHIAQgB1AHQAdABvAG4ASQB0AGUAbQAzAA==");
			this.barButtonItem3.ItemClick += new ItemClickEventHandler(this.OnPlugInConfigClick);
			this.barButtonItem4.Caption = LicenseLock.DecodeBase64Unicode("wGjlZ/RmsGU=");
			this.barButtonItem4.Id = 13;
			this.barButtonItem4.Name = LicenseLock.DecodeBase64Unicode("YgBhAHIAQgB1AHQAdABvAG4ASQB0AGUAbQA0AA==");
			this.barButtonItem4.ItemClick += new ItemClickEventHandler(this.OnCheckUpdateClick);
			this.barButtonItem5.Caption = LicenseLock.DecodeBase64Unicode("c1GOTg==");
			this.barButtonItem5.Id = 14;
			this.barButtonItem5.Name = LicenseLock.DecodeBase64Unicode("YgBhAHIAQgB1AHQAdABvAG4ASQB0AGUAbQA1AA==");
			this.barButtonItem5.ItemClick += new ItemClickEventHandler(this.OnAboutClick);
			this.barButtonItem6.Caption = LicenseLock.DecodeBase64Unicode("AJD6UQ==");
			this.barButtonItem6.Id = 15;
			this.barButtonItem6.Name = LicenseLock.DecodeBase64Unicode("YgBhAHIAQgB1AHQAdABvAG4ASQB0AGUAbQA2AA==");
			this.barButtonItem6.ItemClick += new ItemClickEventHandler(this.OnExitClick);
			this.barButtonItem7.Caption = LicenseLock.DecodeBase64Unicode("YgBhAHIAQgB1AHQAdABvAG4ASQB0AGUAbQA3AA==");
			this.barButtonItem7.Id = 16;
			this.barButtonItem7.Name = LicenseLock.DecodeBase64Unicode("YgBhAHIAQgB1AHQAdABvAG4ASQB0AGUAbQA3AA==");
			this.barButtonItem8.Caption = LicenseLock.DecodeBase64Unicode("N1KwZRFo3INVUw==");
			this.barButtonItem8.Id = 17;
			this.barButtonItem8.Name = LicenseLock.DecodeBase64Unicode("YgBhAHIAQgB1AHQAdABvAG4ASQB0AGUAbQA4AA==");
			this.barButtonItem8.ItemClick += new ItemClickEventHandler(this.OnRefreshNavMenuClick);
			this.barButtonItem9.Caption = LicenseLock.DecodeBase64Unicode("YgBhAHIAQgB1AHQAdABvAG4ASQB0AGUAbQA5AA==");
			this.barButtonItem9.Id = 18;
			this.barButtonItem9.Name = LicenseLock.DecodeBase64Unicode("YgBhAHIAQgB1AHQAdABvAG4ASQB0AGUAbQA5AA==");
			this.barButtonItem10.Caption = LicenseLock.DecodeBase64Unicode("QwBoAHIAbwBtAGUAS23Viw==");
			this.barButtonItem10.Id = 19;
			this.barButtonItem10.Name = LicenseLock.DecodeBase64Unicode("YgBhAHIAQgB1AHQAdABvAG4ASQB0AGUAbQAxADAA");
			this.barButtonItem10.ItemClick += new ItemClickEventHandler(this.OnChromeTestClick);
			this.barButtonItem11.Caption = LicenseLock.DecodeBase64Unicode("T23IiWhWhVE4aEtt1Ys=");
			this.barButtonItem11.Id = 20;
			this.barButtonItem11.Name = LicenseLock.DecodeBase64Unicode("YgBhAHIAQgB1AHQAdABvAG4ASQB0AGUAbQAxADEA");
			this.barButtonItem11.ItemClick += new ItemClickEventHandler(this.OnIECoreTestClick);
			this.barButtonItem12.Caption = LicenseLock.DecodeBase64Unicode("SoApWW+P9k4=");
			this.barButtonItem12.Id = 24;
			this.barButtonItem12.Name = LicenseLock.DecodeBase64Unicode("YgBhAHIAQgB1AHQAdABvAG4ASQB0AGUAbQAxADIA");
			this.barButtonItem12.ItemClick += new ItemClickEventHandler(this.OnChatClick);
			this.barButtonItem13.Caption = LicenseLock.DecodeBase64Unicode("YgBhAHIAQgB1AHQAdABvAG4ASQB0AGUAbQAxADMA");
			this.barButtonItem13.Id = 21;
			this.barButtonItem13.Name = LicenseLock.DecodeBase64Unicode("YgBhAHIAQgB1AHQAdABvAG4ASQB0AGUAbQAxADMA");
			this.barButtonItem14.Caption = LicenseLock.DecodeBase64Unicode("C059j3BlbmM=");
			this.barButtonItem14.Id = 22;
			this.barButtonItem14.Name = LicenseLock.DecodeBase64Unicode("YgBhAHIAQgB1AHQAdABvAG4ASQB0AGUAbQAxADQA");
			this.barButtonItem14.ItemClick += new ItemClickEventHandler(this.OnDownloadDataClick);
			this.barItemFavorites.Caption = LicenseLock.DecodeBase64Unicode("NmXPhTlZ");
			this.barItemFavorites.Id = 23;
			this.barItemFavorites.Name = LicenseLock.DecodeBase64Unicode("YgBhAHIASQB0AGUAbQBfAEsASgBKAA==");
			this.barItemFavorites.Popup += new EventHandler(this.OnFavoritesPopup);
			LinksInfo linksInfo = this.popupMenuSys.LinksPersistInfo;
			linksInfo.AddRange(new LinkPersistInfo[]
			{
				new LinkPersistInfo(this.barButtonItem10),
				new LinkPersistInfo(this.barButtonItem14, true),
				new LinkPersistInfo(this.barButtonItem1),
				new LinkPersistInfo(this.barButtonItem8),
				new LinkPersistInfo(this.barButtonItem3, true),
				new LinkPersistInfo(this.barButtonItem12),
				new LinkPersistInfo(this.barButtonItem4, true),
				new LinkPersistInfo(this.barItemFavorites),
				new LinkPersistInfo(this.barButtonItem11, true),
				new LinkPersistInfo(this.barButtonItem5),
				new LinkPersistInfo(this.barButtonItem6, true)
			});
			this.popupMenuSys.Manager = this.barManager;
			this.popupMenuSys.Name = LicenseLock.DecodeBase64Unicode("cABvAHAAdQBwAE0AZQBuAHUAUwB5AHMA");
			this.popupMenuSkins.Manager = this.barManager;
			this.popupMenuSkins.Name = LicenseLock.DecodeBase64Unicode("cABvAHAAdQBwAE0AZQBuAHUAUwBrAGkAbgBzAA==");
			base.AutoScaleDimensions = new SizeF(7f, 14f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.Controls.Add(this.panelControl);
			base.Controls.Add(this.barDockControlLeft);
			base.Controls.Add(this.barDockControlRight);
			base.Controls.Add(this.barDockControlBottom);
			base.Controls.Add(this.barDockControlTop);
			base.Name = LicenseLock.DecodeBase64Unicode("VABvAHAAUABhAG4AZQBsAEkAbQBwAEMAbwBuAHQAcgBvAGwA");
			base.Size = new Size(770, 49);
			((ISupportInitialize)this.panelControl).EndInit();
			this.panelControl.ResumeLayout(false);
			this.panelControl.PerformLayout();
			((ISupportInitialize)this.picCorpLogo).EndInit();
			((ISupportInitialize)this.barManager).EndInit();
			((ISupportInitialize)this.popupMenuSys).EndInit();
			((ISupportInitialize)this.popupMenuSkins).EndInit();
			base.ResumeLayout(false);
		}
	}
}
