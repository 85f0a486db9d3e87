/*
 * Lets a cache item expire by its own rule, queried through HasExpired.
 */
namespace Belnevan.CommonService
{
    /// <summary>自定义缓存过期判断。</summary>
    public interface IMyCacheItemExpiration
    {
        bool HasExpired();

        void Notify();

        void Initialize();
    }
}
