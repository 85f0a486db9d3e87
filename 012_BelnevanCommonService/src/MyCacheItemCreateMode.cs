namespace Belnevan.CommonService
{
    /// <summary>定义缓存对象的创建方式。</summary>
    public enum MyCacheItemCreateMode
    {
        /// <summary>使用类创建。</summary>
        Class = 1,
        /// <summary>使用方法委托创建。</summary>
        Function = 2
    }
}
