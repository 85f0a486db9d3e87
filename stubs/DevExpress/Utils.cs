// Stand-in for DevExpress.Utils (DevExpress is not served by any registry here): the three-state
// boolean, the appearance object of the editors, and the XP theme check, on Windows Forms.
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public enum DefaultBoolean
    {
        True,
        False,
        Default
    }

    /// <summary>Which appearance settings the control uses.</summary>
    public class AppearanceOptions
    {
        public bool UseImage { get; set; }
        public bool UseFont { get; set; }
    }

    /// <summary>Appearance of one control: its font goes straight to the control.</summary>
    public class AppearanceObject
    {
        private readonly Control owner;
        private readonly AppearanceOptions options = new AppearanceOptions();

        public AppearanceObject(Control owner)
        {
            this.owner = owner;
        }

        public AppearanceOptions Options
        {
            get { return options; }
        }

        public Font Font
        {
            get { return owner.Font; }
            set
            {
                owner.Font = value;
                options.UseFont = value != null;
            }
        }
    }
}

namespace DevExpress.Utils.WXPaint
{
    public class Painter
    {
        /// <summary>True when Windows Forms draws with the system's visual styles.</summary>
        public static bool ThemesEnabled
        {
            get { return Application.RenderWithVisualStyles; }
        }
    }
}
