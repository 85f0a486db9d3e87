/*
 * Provides toolbar check buttons that each stand for one DevExpress look-and-feel choice.
 * UpdateState sets Down to show whether the given look-and-feel currently matches the item, and
 * ApplyChanges switches the look-and-feel to the item's choice. The base item does nothing in
 * either method; its subclasses handle a plain style, a named skin, and the Windows XP theme.
 */
namespace Belnevan.PrinterTool
{
    using System.ComponentModel;
    using DevExpress.LookAndFeel;
    using DevExpress.Skins;
    using DevExpress.Utils;
    using DevExpress.Utils.WXPaint;
    using DevExpress.XtraBars;

    [ToolboxItem(false)]
    [DesignTimeVisible(false)]
    public class BarLookAndFeelItem : BarButtonItem
    {
        public BarLookAndFeelItem(BarManager manager, bool privateItem)
        {
            fIsPrivateItem = privateItem;
            this.Manager = manager;
            // Check style lets Down show whether this item is the current choice.
            this.ButtonStyle = BarButtonStyle.Check;
        }

        public virtual void UpdateState(UserLookAndFeel lookAndFeel)
        {
        }

        public virtual void ApplyChanges(UserLookAndFeel lookAndFeel)
        {
        }
    }

    public class BarLookAndFeelStyleItem : BarLookAndFeelItem
    {
        private ActiveLookAndFeelStyle activeStyle;
        private LookAndFeelStyle style;

        public BarLookAndFeelStyleItem(BarManager manager, bool privateItem, ActiveLookAndFeelStyle activeStyle, LookAndFeelStyle style)
            : base(manager, privateItem)
        {
            this.style = style;
            this.activeStyle = activeStyle;
        }

        public override void UpdateState(UserLookAndFeel lookAndFeel)
        {
            // Down compares the stored active style, while ApplyChanges sets the separate style
            // value, so the caller must pass a matching pair.
            Down = (lookAndFeel.ActiveStyle == this.activeStyle);
        }

        public override void ApplyChanges(UserLookAndFeel lookAndFeel)
        {
            // The Windows XP theme is switched off first, because while it is on it overrides the
            // chosen style.
            lookAndFeel.UseWindowsXPTheme = false;
            lookAndFeel.Style = style;
        }
    }

    public class BarLookAndFeelSkinNameItem : BarLookAndFeelItem
    {
        private string skinName;

        public BarLookAndFeelSkinNameItem(BarManager manager, bool privateItem, string skinName)
            : base(manager, privateItem)
        {
            this.skinName = skinName;
        }

        public override void UpdateState(UserLookAndFeel lookAndFeel)
        {
            // Both the skin style and the skin name must match, so another active skin leaves this
            // item unchecked.
            Down = ((lookAndFeel.ActiveStyle == ActiveLookAndFeelStyle.Skin) && (lookAndFeel.SkinName == skinName));
        }

        public override void ApplyChanges(UserLookAndFeel lookAndFeel)
        {
            lookAndFeel.UseWindowsXPTheme = false;
            lookAndFeel.Style = LookAndFeelStyle.Skin;
            lookAndFeel.SkinName = skinName;
        }
    }

    public class BarLookAndFeelUseWindowsXPThemeItem : BarLookAndFeelItem
    {
        public BarLookAndFeelUseWindowsXPThemeItem(BarManager manager, bool privateItem)
            : base(manager, privateItem)
        {
        }

        public override void UpdateState(UserLookAndFeel lookAndFeel)
        {
            Down = (lookAndFeel.ActiveStyle == ActiveLookAndFeelStyle.WindowsXP);
            // The item is disabled while the operating system's visual themes are unavailable,
            // since the theme could not be applied.
            Enabled = Painter.ThemesEnabled;
        }

        public override void ApplyChanges(UserLookAndFeel lookAndFeel)
        {
            lookAndFeel.UseWindowsXPTheme = true;
        }
    }
}
