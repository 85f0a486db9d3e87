/*
 * Adapts Enterprise Library's default CacheManager to the IMyCache interface. Every Add method
 * wraps the value in a MyCacheStoredItem. All of them except Add and AddWithNeverExpired attach a
 * fresh MyCacheItemRefreshActionImpl plus one expiration. Overloads taking an EventHandler put it
 * on the item's ItemRefreshEvent and build the action without an adapter; overloads taking an
 * IMyCacheItemRefreshAction hand that to the action instead. GetData unwraps the stored item back
 * to the caller's value, and Dispose releases the underlying manager.
 */
using System;
using Microsoft.Practices.EnterpriseLibrary.Caching;
using Belnevan.CommonService;
using System.Threading;
using Microsoft.Practices.EnterpriseLibrary.Caching.Expirations;

namespace CachingLibrary
{
    public class MyCacheManager : IMyCache
    {
        private CacheManager cacheManager;

        public MyCacheManager()
        {
            this.Init();
        }

        private void Init()
        {
            // CacheFactory supplies the default cache manager from configuration; the as-cast
            // leaves the field null if that default is not a CacheManager.
            this.cacheManager = CacheFactory.GetCacheManager() as CacheManager;
        }

        #region IMyCache Members

        public void Add(string key, object value)
        {
            var item = new MyCacheStoredItem(key, value);

            // No refresh action and no expiration are given, so none of this library's callbacks
            // run when the item leaves the cache.
            this.cacheManager.Add(key, item, CacheItemPriority.Normal, null);

        }


        public void AddWithAbsoluteTime(string key, object value, DateTime expiredTime, MyCacheItemPriority cacheItemPriority, EventHandler expiredRefreshHanlder)
        {
            var item = new MyCacheStoredItem(key, value);
            if (null != expiredRefreshHanlder)
            {
                item.ItemRefreshEvent += expiredRefreshHanlder;
            }
            // Priority is cast by numeric value, so MyCacheItemPriority must match
            // CacheItemPriority value for value. The refresh action is built on the calling
            // thread, so expiry callbacks for this item are marshalled back to that thread.
            this.cacheManager.Add(key,
                item,
                (CacheItemPriority)cacheItemPriority,
                new MyCacheItemRefreshActionImpl(),
                new AbsoluteTime(expiredTime));
        }

        public void AddWithAbsoluteTime(string key, object value, DateTime expiredTime, MyCacheItemPriority cacheItemPriority, IMyCacheItemRefreshAction refreshObj)
        {
            var item = new MyCacheStoredItem(key, value);
            // No ItemRefreshEvent is set here; on removal only refreshObj.Refresh runs, and if
            // refreshObj is null nothing is called before the action disposes itself.
            this.cacheManager.Add(key,
                item,
                (CacheItemPriority)cacheItemPriority,
                new MyCacheItemRefreshActionImpl(refreshObj),
                new AbsoluteTime(expiredTime));
        }

        public void AddWithIntervalTime(string key, object value, TimeSpan timeFromNow, MyCacheItemPriority cacheItemPriority, EventHandler expiredRefreshHanlder)
        {
            var item = new MyCacheStoredItem(key, value);
            if (null != expiredRefreshHanlder)
            {
                item.ItemRefreshEvent += expiredRefreshHanlder;
            }
            // AbsoluteTime built from a TimeSpan fixes expiry at the current time plus
            // timeFromNow, e.g. 00:05:00 added at 10:00 expires at 10:05 however often the item is
            // read.
            this.cacheManager.Add(key,
                item,
                (CacheItemPriority)cacheItemPriority,
                new MyCacheItemRefreshActionImpl(),
                new AbsoluteTime(timeFromNow));
        }

        public void AddWithIntervalTime(string key, object value, TimeSpan timeFromNow, MyCacheItemPriority cacheItemPriority, IMyCacheItemRefreshAction refreshObj)
        {
            var item = new MyCacheStoredItem(key, value);

            cacheManager.Add(key,
                item,
                (CacheItemPriority)cacheItemPriority,
                new MyCacheItemRefreshActionImpl(refreshObj),
                new AbsoluteTime(timeFromNow));
        }


        public void AddWithSlidingTime(string key, object value, TimeSpan slidingExpiration, MyCacheItemPriority cacheItemPriority, System.EventHandler expiredRefreshHanlder)
        {
            var item = new MyCacheStoredItem(key, value);
            if (null != expiredRefreshHanlder)
            {
                item.ItemRefreshEvent += expiredRefreshHanlder;
            }
            // SlidingTime restarts its window on each access, so an item read every minute with a
            // five-minute span stays cached.
            this.cacheManager.Add(key,
                item,
                (CacheItemPriority)cacheItemPriority,
                new MyCacheItemRefreshActionImpl(),
                new SlidingTime(slidingExpiration));
        }

        public void AddWithSlidingTime(string key, object value, TimeSpan slidingExpiration, MyCacheItemPriority cacheItemPriority, IMyCacheItemRefreshAction refreshObj)
        {
            var item = new MyCacheStoredItem(key, value);

            cacheManager.Add(key,
                item,
                (CacheItemPriority)cacheItemPriority,
                new MyCacheItemRefreshActionImpl(refreshObj),
                new SlidingTime(slidingExpiration));
        }
        #endregion


        public void AddWithNeverExpired(string key, object value)
        {
            var item = new MyCacheStoredItem(key, value);

            // With NeverExpired and no refresh action, the item stays until it is removed, flushed
            // or scavenged.
            this.cacheManager.Add(key,
                item,
                CacheItemPriority.Normal,
                null,
                new NeverExpired());
        }

        public void AddWithPersonalExpiredMethod(string key, object value, MyCacheItemPriority cacheItemPriority, System.EventHandler expiredRefreshHanlder, params IMyCacheItemExpiration[] myCacheItemExpirations)
        {
            var item = new MyCacheStoredItem(key, value);
            if (null != expiredRefreshHanlder)
            {
                item.ItemRefreshEvent += expiredRefreshHanlder;
            }
            // Combines the supplied expirations so any single one reporting expiry removes the
            // item; calling with none gives an empty array that never expires.
            this.cacheManager.Add(key,
                item,
                (CacheItemPriority)cacheItemPriority,
                new MyCacheItemRefreshActionImpl(),
                new MyCacheItemExpirationImpl(myCacheItemExpirations));
        }

        public void AddWithPersonalExpiredMethod(string key, object value, MyCacheItemPriority cacheItemPriority, IMyCacheItemRefreshAction refreshObj, params IMyCacheItemExpiration[] myCacheItemExpirations)
        {
            var item = new MyCacheStoredItem(key, value);

            cacheManager.Add(key,
                item,
                (CacheItemPriority)cacheItemPriority,
                new MyCacheItemRefreshActionImpl(refreshObj),
                new MyCacheItemExpirationImpl(myCacheItemExpirations));
        }



        #region IMyCache Members


        public bool Contains(string key)
        {
            return this.cacheManager.Contains(key);
        }

        #endregion

        #region IMyCache Members


        public int Count
        {
            get { return this.cacheManager.Count; }
        }

        #endregion

        #region IMyCache Members


        public void Flush()
        {
            this.cacheManager.Flush();
        }

        #endregion

        #region IMyCache Members


        public object GetData(string key)
        {
            // A missing key and an entry that is not a MyCacheStoredItem both come back null here.
            var item = this.cacheManager.GetData(key) as MyCacheStoredItem;
            if (null == item)
            {
                // A single retry after a 50 ms pause means a miss costs two lookups and blocks the
                // calling thread about 50 ms before null is returned.
                Thread.Sleep(50);
                item = this.cacheManager.GetData(key) as MyCacheStoredItem;
            }
            if (null == item)
                return null;
            return item.Value;
        }

        #endregion

        #region IMyCache Members


        public void Remove(string key)
        {
            this.cacheManager.Remove(key);
        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            if (null != this.cacheManager)
            {
                // Clearing the field makes a second Dispose call do nothing.
                this.cacheManager.Dispose();
                this.cacheManager = null;
            }
        }

        #endregion
    }
}
