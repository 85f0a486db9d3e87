// Stand-in for DevExpress.XtraEditors (DevExpress is not served by any registry here): the form,
// user control, panel, button and label, as the Windows Forms controls they extend, drawn in the
// colours of the active skin (DevExpress.LookAndFeel.UserLookAndFeel.Default).
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Skins;
using DevExpress.Utils;

namespace DevExpress.XtraEditors
{
    public class XtraForm : Form
    {
        public XtraForm()
        {
            SkinPainter.Paint(this);
        }

        /// <summary>A form made before the skin changed takes the active skin as it opens.</summary>
        protected override void OnLoad(System.EventArgs e)
        {
            SkinPainter.PaintTree(this);
            base.OnLoad(e);
        }
    }

    public class XtraUserControl : UserControl
    {
        public XtraUserControl()
        {
            SkinPainter.Paint(this);
        }
    }

    public class PanelControl : Panel, ISupportInitialize
    {
        public PanelControl()
        {
            SkinPainter.Paint(this);
        }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }
    }

    public enum ImageLocation
    {
        Default,
        MiddleCenter
    }

    public class SimpleButton : Button
    {
        private readonly AppearanceObject appearance;
        private ImageLocation imageLocation;
        private System.Windows.Forms.ToolTip toolTip;

        public SimpleButton()
        {
            appearance = new AppearanceObject(this);
            SkinPainter.Paint(this);
        }

        public AppearanceObject Appearance
        {
            get { return appearance; }
        }

        /// <summary>MiddleCenter puts the image alone in the middle; Default puts it left of the text.</summary>
        public ImageLocation ImageLocation
        {
            get { return imageLocation; }
            set
            {
                imageLocation = value;
                ImageAlign = value == ImageLocation.MiddleCenter ? ContentAlignment.MiddleCenter : ContentAlignment.MiddleLeft;
            }
        }

        /// <summary>Text shown when the mouse rests on the button.</summary>
        public string ToolTip
        {
            get { return toolTip == null ? "" : toolTip.GetToolTip(this); }
            set
            {
                if (toolTip == null)
                    toolTip = new System.Windows.Forms.ToolTip();
                toolTip.SetToolTip(this, value);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && toolTip != null)
                toolTip.Dispose();
            base.Dispose(disposing);
        }
    }

    /// <summary>A label that sizes itself to its text, on a transparent background.</summary>
    public class LabelControl : Label
    {
        private readonly AppearanceObject appearance;

        public LabelControl()
        {
            appearance = new AppearanceObject(this);
            AutoSize = true;
            BackColor = Color.Transparent;
            SkinPainter.Paint(this);
        }

        public AppearanceObject Appearance
        {
            get { return appearance; }
        }
    }
}
