// Stand-in for DevExpress.LookAndFeel (DevExpress is not served by any registry here): the one
// look-and-feel setting of the application. Choosing a skin or a style repaints every open form in
// the colours of the active skin (see DevExpress.Skins.SkinPainter).
using System;
using DevExpress.Skins;
using DevExpress.Utils.WXPaint;

namespace DevExpress.LookAndFeel
{
    public enum LookAndFeelStyle
    {
        Flat,
        Skin
    }

    public enum ActiveLookAndFeelStyle
    {
        Flat,
        WindowsXP,
        Skin
    }

    public class UserLookAndFeel
    {
        private static readonly UserLookAndFeel defaultLookAndFeel = new UserLookAndFeel();
        private string skinName = SkinManager.DefaultSkinName;
        private LookAndFeelStyle style = LookAndFeelStyle.Skin;
        private bool useWindowsXPTheme;

        /// <summary>The application-wide look and feel that every control follows.</summary>
        public static UserLookAndFeel Default
        {
            get { return defaultLookAndFeel; }
        }

        public event EventHandler StyleChanged;

        public string SkinName
        {
            get { return skinName; }
            set { skinName = value; OnStyleChanged(); }
        }

        public LookAndFeelStyle Style
        {
            get { return style; }
            set { style = value; OnStyleChanged(); }
        }

        public bool UseWindowsXPTheme
        {
            get { return useWindowsXPTheme; }
            set { useWindowsXPTheme = value; OnStyleChanged(); }
        }

        /// <summary>The XP theme wins over the style while the system draws themes.</summary>
        public ActiveLookAndFeelStyle ActiveStyle
        {
            get
            {
                if (useWindowsXPTheme && Painter.ThemesEnabled)
                    return ActiveLookAndFeelStyle.WindowsXP;
                return style == LookAndFeelStyle.Skin ? ActiveLookAndFeelStyle.Skin : ActiveLookAndFeelStyle.Flat;
            }
        }

        /// <summary>The skin in use: the chosen one when it is registered, else the default skin.</summary>
        public string ActiveSkinName
        {
            get { return SkinManager.Default.Skins[skinName] != null ? skinName : SkinManager.DefaultSkinName; }
        }

        public void SetSkinStyle(string skinName)
        {
            this.skinName = skinName;
            this.style = LookAndFeelStyle.Skin;
            this.useWindowsXPTheme = false;
            OnStyleChanged();
        }

        private void OnStyleChanged()
        {
            if (this == defaultLookAndFeel)
                SkinPainter.PaintOpenForms();
            if (StyleChanged != null)
                StyleChanged(this, EventArgs.Empty);
        }
    }
}
