using DevExpress.XtraBars;
using DevExpress.XtraEditors;

namespace Belnevan.UIService
{
    /// <summary>
    /// 菜单控制器接口
    /// </summary>
    public interface IMainMenu
    {
        /// <summary>
        /// 菜单控件
        /// </summary>
        BarManager MenuControl { get; }

        /// <summary>
        /// 将菜单控件加入 Container Form 的 Controls 集合
        /// </summary>
        void AddToContainerForm();
    }
}
