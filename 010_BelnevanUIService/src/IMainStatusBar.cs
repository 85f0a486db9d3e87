using DevExpress.XtraEditors;
using DevExpress.XtraBars;

namespace Belnevan.UIService
{
    /// <summary>
    /// 底部状态条控制器接口
    /// </summary>
    public interface IMainStatusBar
    {
        /// <summary>
        /// 状态条控件
        /// </summary>
        Bar StatusControl { get; }

        /// <summary>
        /// 将状态条控件加入 Container Form 的 Controls 集合
        /// </summary>
        void AddToContainerForm();
    }
}
