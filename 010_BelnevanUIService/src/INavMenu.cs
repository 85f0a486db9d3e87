using DevExpress.XtraEditors;
using DevExpress.XtraBars.Docking;

namespace Belnevan.UIService
{
    /// <summary>
    /// Contract for the navigation tree panel hosted in a dock panel.
    /// </summary>
    public interface INavMenu
    {
        /// <summary>
        /// 导航面板树控件, UserControl
        /// </summary>
        XtraUserControl NavControl { get; }

        /// <summary>
        /// 刷新面板的树节点
        /// </summary>
        void RefreshAll();

        /// <summary>
        /// 将控件加入到当前的容器窗体
        /// </summary>
        void AddToContainerForm();

        /// <summary>
        /// 设置面板的可见性, 状态栏菜单使用
        /// </summary>
        /// <param name="dockVisibility"></param>
        void SetPanelVibility(MyDockVisibility dockVisibility);
        /// <summary>
        /// Overload without a visibility argument; the state it applies is left to the
        /// implementation.
        /// </summary>
        void SetPanelVibility();

        /// <summary>
        /// 与本控件的绑定面板对象
        /// </summary>
        DockPanel NavDockPanel { get; }

        /// <summary>
        /// 主菜单项点击事件
        /// </summary>
        /// <param name="dirid">菜单项目录编码</param>
        void MenuItemClick(string dirid);
        /// <summary>
        /// Like MenuItemClick, with a flag to ask for a refresh.
        /// </summary>
        void MenuItemClick_ForceRefresh(string dirid, bool bforceRefresh);
    }
}
