namespace Belnevan.CommonService
{
    /// <summary>缓存项删除原因：数值与缓存组件的 CacheItemRemovedReason 一致（经 int 转换）。</summary>
    public enum MyCacheItemRemovedReason
    {
        Expired = 0,
        Removed = 1,
        Scavenged = 2,
        Unknown = 9999
    }
}
