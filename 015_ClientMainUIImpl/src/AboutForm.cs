/*
 * Builds the about box in code: a centred label with the program's name and version above an OK
 * button that closes the dialog with OK.
 */
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Belnevan.UIService;

namespace ClientMainUIImpl
{
	/// <summary>
	/// The about box: the program's name and version, read from the assembly that started it.
	/// </summary>
	public class AboutForm : Form, IAppAbout
	{
		public AboutForm()
		{
			// GetEntryAssembly can be null when no managed entry point started the process; this
			// library's own assembly is used then.
			AssemblyName program = (Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly()).GetName();
			Label labelProgram = new Label();
			labelProgram.Dock = DockStyle.Fill;
			labelProgram.TextAlign = ContentAlignment.MiddleCenter;
			labelProgram.Text = program.Name + "\n" + program.Version;
			Button buttonOK = new Button();
			buttonOK.Text = "OK";
			buttonOK.DialogResult = DialogResult.OK;
			buttonOK.Dock = DockStyle.Bottom;
			// The button is added later, so docking places it at the bottom first and the label
			// fills what is left.
			this.Controls.Add(labelProgram);
			this.Controls.Add(buttonOK);
			// Enter presses OK.
			this.AcceptButton = buttonOK;
			this.Text = program.Name;
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Size = new Size(300, 160);
		}

		public Form AppAboutForm
		{
			get { return this; }
		}
	}
}
