// Stand-in for DevExpress.Skins and DevExpress.UserSkins (DevExpress is not served by any registry
// here): a skin is a named set of colours; the manager lists the registered ones, the bonus skins
// are registered on demand, and SkinPainter gives the stand-in controls the active skin's colours.
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;

namespace DevExpress.Skins
{
    public class SkinContainer
    {
        public SkinContainer(string skinName, Color backColor, Color foreColor, Color controlColor)
        {
            SkinName = skinName;
            BackColor = backColor;
            ForeColor = foreColor;
            ControlColor = controlColor;
        }

        public string SkinName { get; private set; }
        /// <summary>Forms, panels and bars.</summary>
        public Color BackColor { get; private set; }
        /// <summary>Text.</summary>
        public Color ForeColor { get; private set; }
        /// <summary>Buttons and menus.</summary>
        public Color ControlColor { get; private set; }
    }

    public class SkinContainerCollection : IEnumerable<SkinContainer>
    {
        private readonly List<SkinContainer> skins = new List<SkinContainer>();

        /// <summary>The skin of that name, or null when none is registered under it.</summary>
        public SkinContainer this[string skinName]
        {
            get { return skins.Find(s => s.SkinName == skinName); }
        }

        internal void Add(string skinName, uint back, uint fore, uint control)
        {
            if (this[skinName] == null)
                skins.Add(new SkinContainer(skinName, Argb(back), Argb(fore), Argb(control)));
        }

        private static Color Argb(uint argb)
        {
            return Color.FromArgb(unchecked((int)argb));
        }

        public IEnumerator<SkinContainer> GetEnumerator()
        {
            return skins.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class SkinManager
    {
        internal const string DefaultSkinName = "DevExpress Style";
        private static readonly SkinManager defaultManager = new SkinManager();
        private readonly SkinContainerCollection skins = new SkinContainerCollection();

        private SkinManager()
        {
            skins.Add(DefaultSkinName, 0xFFEFF1F4, 0xFF202020, 0xFFFFFFFF);
            skins.Add("Caramel", 0xFFF3E7D3, 0xFF4B3621, 0xFFE4CFA8);
            skins.Add("Money Twins", 0xFFD9E5F3, 0xFF15428B, 0xFFBCD1EB);
            skins.Add("Lilian", 0xFFF1EEF6, 0xFF3C2E57, 0xFFDCD3EA);
            skins.Add("The Asphalt World", 0xFF5C5F66, 0xFFF0F0F0, 0xFF7A7E87);
            skins.Add("Black", 0xFF2B2B2B, 0xFFE8E8E8, 0xFF454545);
            skins.Add("Blue", 0xFFC3DAF9, 0xFF0B2E5E, 0xFF9EC1F0);
        }

        public static SkinManager Default
        {
            get { return defaultManager; }
        }

        public SkinContainerCollection Skins
        {
            get { return skins; }
        }

        /// <summary>Set by EnableFormSkins; here the window frame itself stays the system's.</summary>
        public static bool AllowFormSkins { get; private set; }

        public static void EnableFormSkins()
        {
            AllowFormSkins = true;
        }
    }

    /// <summary>Gives the stand-in controls the colours of the active skin.</summary>
    internal static class SkinPainter
    {
        internal static void PaintOpenForms()
        {
            foreach (Form form in Application.OpenForms)
                PaintTree(form);
        }

        internal static void PaintTree(Control control)
        {
            Paint(control);
            foreach (Control child in control.Controls)
                PaintTree(child);
        }

        /// <summary>Colours one control of the stand-in; other controls keep their own.</summary>
        internal static void Paint(Control control)
        {
            SkinContainer skin = ActiveSkin;
            Color back = skin != null ? skin.BackColor : SystemColors.Control;
            Color fore = skin != null ? skin.ForeColor : SystemColors.ControlText;
            if (control is SimpleButton)
            {
                control.BackColor = skin != null ? skin.ControlColor : SystemColors.Control;
                control.ForeColor = fore;
            }
            else if (control is LabelControl)
                control.ForeColor = fore;
            else if (control is XtraForm || control is XtraUserControl || control is PanelControl || control is BarDockControl)
            {
                control.BackColor = back;
                control.ForeColor = fore;
            }
            else
                return;
            control.Invalidate();
        }

        /// <summary>Colours a popup menu and its items.</summary>
        internal static void Paint(ToolStripItemCollection items, ToolStrip strip)
        {
            SkinContainer skin = ActiveSkin;
            strip.BackColor = skin != null ? skin.ControlColor : SystemColors.Menu;
            strip.ForeColor = skin != null ? skin.ForeColor : SystemColors.MenuText;
            foreach (ToolStripItem item in items)
            {
                item.BackColor = strip.BackColor;
                item.ForeColor = strip.ForeColor;
            }
        }

        /// <summary>The skin drawn now, or null when the look and feel is not a skin.</summary>
        internal static SkinContainer ActiveSkin
        {
            get
            {
                UserLookAndFeel laf = UserLookAndFeel.Default;
                return laf.ActiveStyle == ActiveLookAndFeelStyle.Skin ? SkinManager.Default.Skins[laf.ActiveSkinName] : null;
            }
        }
    }
}

namespace DevExpress.UserSkins
{
    using DevExpress.Skins;

    public class BonusSkins
    {
        /// <summary>Adds the bonus skins to SkinManager.Default.Skins; registering twice adds nothing.</summary>
        public static void Register()
        {
            SkinContainerCollection skins = SkinManager.Default.Skins;
            skins.Add("Coffee", 0xFFE9DCC9, 0xFF3E2A14, 0xFFCDB391);
            skins.Add("Liquid Sky", 0xFFD6EAF8, 0xFF0E3B5C, 0xFFA9D3F0);
            skins.Add("Glass Oceans", 0xFFCFE8EC, 0xFF11404A, 0xFF9FCFD8);
            skins.Add("Stardust", 0xFF3A3F4B, 0xFFEDEDED, 0xFF565D6E);
            skins.Add("Valentine", 0xFFF9E1E6, 0xFF6B1020, 0xFFF2B8C4);
            skins.Add("Pumpkin", 0xFFF8DFC0, 0xFF4A2500, 0xFFF0B46A);
            skins.Add("Springtime", 0xFFE6F4D7, 0xFF254A10, 0xFFC3E3A0);
            skins.Add("Dark Side", 0xFF1E1E1E, 0xFFD0D0D0, 0xFF3A3A3A);
        }
    }
}
