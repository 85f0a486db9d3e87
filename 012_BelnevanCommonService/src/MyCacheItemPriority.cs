namespace Belnevan.CommonService
{
    /// <summary>缓存项优先级：数值与缓存组件的 CacheItemPriority 一致（经 int 转换）。</summary>
    public enum MyCacheItemPriority
    {
        None = 0,
        Low = 1,
        Normal = 2,
        High = 3,
        NotRemovable = 4
    }
}
