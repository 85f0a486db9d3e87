/*
 * Receives the key, the old value and the reason when the cache removes an item.
 */
namespace Belnevan.CommonService
{
    /// <summary>缓存项被删除后的刷新动作。</summary>
    public interface IMyCacheItemRefreshAction
    {
        void Refresh(string removedKey, object expiredValue, MyCacheItemRemovedReason removalReason);
    }
}
