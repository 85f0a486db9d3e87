/*
 * The three dock panel visibility states passed to INavMenu.SetPanelVibility.
 */
namespace Belnevan.UIService
{
    /// <summary>
    /// 停靠面板的可见性
    /// </summary>
    public enum MyDockVisibility
    {
        Visible,
        Hidden,
        AutoHide
    }
}
