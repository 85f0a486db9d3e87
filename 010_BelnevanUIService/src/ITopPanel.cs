using DevExpress.XtraEditors;

namespace Belnevan.UIService
{
    /// <summary>
    /// Top panel hosted in a docking panel of the main window.
    /// </summary>
    public interface ITopPanel
    {
        /// <summary>
        /// 位于停靠面板的用户控件
        /// </summary>
        XtraUserControl TopPanelControl { get; }

        /// <summary>
        /// 将控件加入到 Container Form 中去
        /// </summary>
        void AddToContainerForm();

        /// <summary>
        /// 停靠面板所在窗体
        /// </summary>
        XtraForm TopPanelParentForm { get; }

    }
}
