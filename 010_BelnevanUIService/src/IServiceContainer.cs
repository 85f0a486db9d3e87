using System.Windows.Forms;
using CommonServiceLocator;
using DevExpress.XtraTabbedMdi;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraEditors;
using Unity;
using DevExpress.XtraBars;

namespace Belnevan.UIService
{
    /// <summary>
    /// Extends IServiceLocator so main window parts can be looked up alongside the window itself.
    /// </summary>
    public interface IServiceContainer : IServiceLocator
    {
        /// <summary>
        /// Main window that menu, status bar and panels are added to.
        /// </summary>
        Form ContainerForm { get; }

        /// <summary>
        /// IServiceLocator接口的实现类实际上是UnityContainer, IUnityContainer接口包含随后要增加的接口
        /// </summary>
        IUnityContainer UnityContainer { get; set; }

        /// <summary>
        /// 将控件载到停靠面板上
        /// </summary>
        /// <param name="ctl">控件, 必须是 UserControl 的派生类</param>
        /// <param name="dockStyle">停靠位置</param>
        /// <param name="title">面板标题</param>
        /// <returns>控件所在的面板</returns>
        DevExpress.XtraBars.Docking.DockPanel AddDockPanel(Control ctl, MyDockingStyle dockStyle, string title);

        /// <summary>
        /// 顶部工具菜单容器
        /// </summary>
        StandaloneBarDockControl TopStandaloneControl { get; }
        /// <summary>
        /// Same status bar whose first item ShowPromptText writes to.
        /// </summary>
        DevExpress.XtraBars.Bar StatusControl { get; }


        /// <summary>
        /// True stops the progress bar.
        /// </summary>
        void SetProcessBar(bool IsStopped);


        /// <summary>
        /// 状态条显示文字, StatusControl的Items集合的第一项为 BarStaticItem类型
        /// </summary>
        /// <param name="text"></param>
        void ShowPromptText(string text);
        /// <summary>
        /// Status bar text for the signed-in user.
        /// </summary>
        void ShowUserName(string text);
        /// <summary>
        /// Status bar text for the warehouse.
        /// </summary>
        void ShowWareHouse(string text);
    }
}
