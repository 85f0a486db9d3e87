using System.Windows.Forms;
using Belnevan.CommonService;
using Belnevan.UIService;
using DevExpress.XtraBars;
using Unity;

namespace ClientMainUIImpl
{
	/// <summary>
	/// The main window's status bar: the bar's items are the prompt text, the user name and the
	/// warehouse, shown in that order, with a busy indicator after them.
	/// </summary>
	public class MainStatusBarImpl : StatusStrip, IMainStatusBar
	{
		private readonly Bar bar = new Bar();
		private readonly ToolStripProgressBar progressBar = new ToolStripProgressBar();

		public MainStatusBarImpl()
		{
			for (int i = 0; i < 3; i++)
			{
				this.bar.AddItem(new BarStaticItem());
				ToolStripStatusLabel label = new ToolStripStatusLabel();
				label.Spring = i == 0;
				label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
				this.Items.Add(label);
			}
			this.MinimumSize = new System.Drawing.Size(0, 22);
			this.progressBar.Style = ProgressBarStyle.Marquee;
			this.progressBar.Visible = false;
			this.Items.Add(this.progressBar);
		}

		public Bar StatusControl
		{
			get { return this.bar; }
		}

		public void SetItemText(int index, string text)
		{
			this.bar.ItemLinks[index].Item.Caption = text;
			this.Items[index].Text = text;
		}

		public void SetProcessBar(bool isStopped)
		{
			this.progressBar.Visible = !isStopped;
		}

		public void AddToContainerForm()
		{
			IServiceContainer serviceContainer = MyAppContext.MainAppContainer.Resolve<IServiceContainer>();
			if (!serviceContainer.ContainerForm.Controls.Contains(this))
			{
				this.Dock = DockStyle.Bottom;
				serviceContainer.ContainerForm.Controls.Add(this);
			}
		}
	}
}
