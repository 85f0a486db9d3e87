/*
 * Describes the cache a component registers in the main container. It offers a plain add, adds
 * with absolute, interval, sliding or no expiry, adds with custom IMyCacheItemExpiration checks,
 * and lookup, removal and flush. Each expiring overload comes in two forms, taking the refresh
 * step either as an EventHandler or as an IMyCacheItemRefreshAction, together with a
 * MyCacheItemPriority. The interface extends IDisposable, so its owner disposes it when done.
 */
using System;

namespace Belnevan.CommonService
{
    /// <summary>缓存接口：由缓存组件实现，在主容器中注册。</summary>
    public interface IMyCache : IDisposable
    {
        void Add(string key, object value);

        void AddWithAbsoluteTime(string key, object value, DateTime expiredTime, MyCacheItemPriority cacheItemPriority, EventHandler expiredRefreshHanlder);

        void AddWithAbsoluteTime(string key, object value, DateTime expiredTime, MyCacheItemPriority cacheItemPriority, IMyCacheItemRefreshAction refreshObj);

        void AddWithIntervalTime(string key, object value, TimeSpan timeFromNow, MyCacheItemPriority cacheItemPriority, EventHandler expiredRefreshHanlder);

        void AddWithIntervalTime(string key, object value, TimeSpan timeFromNow, MyCacheItemPriority cacheItemPriority, IMyCacheItemRefreshAction refreshObj);

        void AddWithSlidingTime(string key, object value, TimeSpan slidingExpiration, MyCacheItemPriority cacheItemPriority, EventHandler expiredRefreshHanlder);

        void AddWithSlidingTime(string key, object value, TimeSpan slidingExpiration, MyCacheItemPriority cacheItemPriority, IMyCacheItemRefreshAction refreshObj);

        void AddWithNeverExpired(string key, object value);

        void AddWithPersonalExpiredMethod(string key, object value, MyCacheItemPriority cacheItemPriority, EventHandler expiredRefreshHanlder, params IMyCacheItemExpiration[] myCacheItemExpirations);

        void AddWithPersonalExpiredMethod(string key, object value, MyCacheItemPriority cacheItemPriority, IMyCacheItemRefreshAction refreshObj, params IMyCacheItemExpiration[] myCacheItemExpirations);

        bool Contains(string key);

        int Count { get; }

        void Flush();

        /// <summary>
        /// Returns object, so callers cast the value back to the type they stored.
        /// </summary>
        object GetData(string key);

        void Remove(string key);
    }
}
