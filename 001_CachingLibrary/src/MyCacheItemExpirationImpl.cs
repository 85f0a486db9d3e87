/*
 * Wraps a set of IMyCacheItemExpiration objects as one Enterprise Library ICacheItemExpiration, so
 * an item counts as expired once any one of them reports expiry. Notify and Initialize are
 * forwarded to each wrapped expiration in array order.
 */
using Microsoft.Practices.EnterpriseLibrary.Caching;
using Belnevan.CommonService;

namespace CachingLibrary
{
    public class MyCacheItemExpirationImpl : ICacheItemExpiration
    {
        private IMyCacheItemExpiration[] myCacheItemExpirations;

        public MyCacheItemExpirationImpl(params IMyCacheItemExpiration[] myCacheItemExpirations)
        {
            this.myCacheItemExpirations = myCacheItemExpirations;
        }

      
        public bool HasExpired()
        {
            // A null array means this rule never expires the item; an empty array gives the same
            // false result through the loop.
            if (null == this.myCacheItemExpirations)
                return false;

            foreach (IMyCacheItemExpiration myCacheItemExpiration in this.myCacheItemExpirations)
            {
                // Stops at the first expired entry, so later entries are not asked.
                if (myCacheItemExpiration.HasExpired())
                {
                    return true;
                }
            }

            return false;
        }

        public void Notify()
        {
            if (null == this.myCacheItemExpirations)
                return;

            foreach (var myCacheItemExpiration in myCacheItemExpirations)
            {
                myCacheItemExpiration.Notify();
            }
        }

        public void Initialize(CacheItem owningCacheItem)
        {
            if (null == this.myCacheItemExpirations)
                return;

            foreach (var myCacheItemExpiration in myCacheItemExpirations)
            {
                myCacheItemExpiration.Initialize();
            }
        }
    }
}
