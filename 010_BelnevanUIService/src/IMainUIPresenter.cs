namespace Belnevan.UIService
{
    /// <summary>
    /// 主界面框架构造接口
    /// </summary>
    public interface IMainUIPresenter
    {
        /// <summary>
        /// 构造主界面
        /// </summary>
        void UIComposite();
    }
}
