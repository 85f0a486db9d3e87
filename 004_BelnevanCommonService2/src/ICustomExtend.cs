namespace Belnevan.CommonService2
{
    /// <summary>
    /// 自定义扩展的接口
    /// </summary>
    public interface ICustomExtend
    {
        /// <summary>
        /// 获取主页
        /// </summary>
        string  GetHomeConfig();

        /// <summary>
        /// 打开主页
        /// </summary>
        /// <param name="iwf">容器窗体</param>
        void GoHomeConfig(IWebForm2 iwf);
    }
}
