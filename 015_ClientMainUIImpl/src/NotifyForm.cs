/*
 * A small topmost window that shows one message. It appears at the bottom right of the primary
 * screen's working area or just below a given control. ShowAt sets the text and position and shows
 * the form. In the auto-closing variants a timer closes it after AutoCloseMilliseconds; a click on
 * the message closes it in every variant.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Belnevan.UIService;

namespace ClientMainUIImpl
{
	/// <summary>
	/// A notice near the bottom right of the screen, or beside a control, that closes itself after
	/// a few seconds; ShowNotify_ManualClose keeps it until it is clicked.
	/// </summary>
	public class NotifyForm : Form, INotifyForm
	{
		/// <summary>
		/// Four seconds.
		/// </summary>
		public const int AutoCloseMilliseconds = 4000;

		private readonly Label labelMessage = new Label();
		private readonly Timer timerClose = new Timer();

		public NotifyForm()
		{
			this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
			this.ShowInTaskbar = false;
			this.TopMost = true;
			this.StartPosition = FormStartPosition.Manual;
			this.Size = new Size(260, 110);
			this.labelMessage.Dock = DockStyle.Fill;
			this.labelMessage.TextAlign = ContentAlignment.MiddleCenter;
			this.labelMessage.Click += (sender, e) => this.Close();
			this.Controls.Add(this.labelMessage);
			this.timerClose.Interval = AutoCloseMilliseconds;
			this.timerClose.Tick += (sender, e) => this.Close();
		}

		public Form MsgForm
		{
			get { return this; }
		}

		public void ShowNotify(string message)
		{
			Rectangle area = Screen.PrimaryScreen.WorkingArea;
			// Puts the form's right and bottom edges on the working area's corner, so it stays
			// above the taskbar.
			this.ShowAt(message, new Point(area.Right - this.Width, area.Bottom - this.Height), true);
		}

		public void ShowNotify(string message, Control control)
		{
			// (0, Height) in the control's coordinates is its bottom-left corner, so the notice
			// starts just under the control.
			this.ShowAt(message, control.PointToScreen(new Point(0, control.Height)), true);
		}

		public void ShowNotify_ManualClose(string message)
		{
			Rectangle area = Screen.PrimaryScreen.WorkingArea;
			this.ShowAt(message, new Point(area.Right - this.Width, area.Bottom - this.Height), false);
		}

		private void ShowAt(string message, Point location, bool autoClose)
		{
			this.Text = Application.ProductName;
			this.labelMessage.Text = message;
			this.Location = location;
			this.Show();
			if (autoClose)
			{
				this.timerClose.Start();
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// The timer is not in Controls, so it has to be disposed here.
				this.timerClose.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
