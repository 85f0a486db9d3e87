// Stand-in for the Enterprise Library caching block (Microsoft.Practices.EnterpriseLibrary.Caching),
// which no registry serves here: an in-memory cache holding only the members that CachingLibrary calls.
// Expired items leave on a background poll and on read; each removal hands the item's refresh action
// the reason, on a pool thread, outside the cache's lock.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;

namespace Microsoft.Practices.EnterpriseLibrary.Caching
{
    public enum CacheItemPriority { None = 0, Low = 1, Normal = 2, High = 3, NotRemovable = 4 }

    public enum CacheItemRemovedReason { Expired = 0, Removed = 1, Scavenged = 2, Unknown = 9999 }

    public interface ICacheItemExpiration
    {
        bool HasExpired();
        /// <summary>Told of each read of the item.</summary>
        void Notify();
        /// <summary>Called once when the item is added.</summary>
        void Initialize(CacheItem owningCacheItem);
    }

    public interface ICacheItemRefreshAction
    {
        void Refresh(string removedKey, object expiredValue, CacheItemRemovedReason removalReason);
    }

    public class CacheItem
    {
        public CacheItem(string key, object value, CacheItemPriority priority, ICacheItemRefreshAction refreshAction, ICacheItemExpiration[] expirations)
        {
            Key = key;
            Value = value;
            ScavengingPriority = priority;
            RefreshAction = refreshAction;
            Expirations = expirations ?? new ICacheItemExpiration[0];
        }

        public string Key { get; private set; }
        public object Value { get; private set; }
        public CacheItemPriority ScavengingPriority { get; private set; }
        public ICacheItemRefreshAction RefreshAction { get; private set; }
        public ICacheItemExpiration[] Expirations { get; private set; }

        /// <summary>Expired as soon as any one of its expirations says so.</summary>
        public bool HasExpired()
        {
            foreach (ICacheItemExpiration expiration in Expirations)
            {
                if (expiration.HasExpired())
                    return true;
            }
            return false;
        }
    }

    public static class CacheFactory
    {
        private static readonly object sync = new object();
        private static CacheManager defaultManager;

        /// <summary>The default manager, shared by its callers; a new one once it has been disposed.</summary>
        public static CacheManager GetCacheManager()
        {
            lock (sync)
            {
                if (defaultManager == null || defaultManager.IsDisposed)
                    defaultManager = new CacheManager();
                return defaultManager;
            }
        }
    }

    public class CacheManager : IDisposable
    {
        /// <summary>How often the background poll looks for expired items.</summary>
        private static readonly TimeSpan PollInterval = TimeSpan.FromSeconds(1);

        private readonly Dictionary<string, CacheItem> items = new Dictionary<string, CacheItem>();
        private Timer pollTimer;

        public CacheManager()
        {
            pollTimer = new Timer(state => RemoveExpired(), null, PollInterval, PollInterval);
        }

        internal bool IsDisposed
        {
            get { return pollTimer == null; }
        }

        public int Count
        {
            get { lock (items) return items.Count; }
        }

        /// <summary>Adds or replaces the item under the key; a replaced item leaves as Removed.</summary>
        public void Add(string key, object value, CacheItemPriority scavengingPriority, ICacheItemRefreshAction refreshAction, params ICacheItemExpiration[] expirations)
        {
            CacheItem item = new CacheItem(key, value, scavengingPriority, refreshAction, expirations);
            foreach (ICacheItemExpiration expiration in item.Expirations)
            {
                expiration.Initialize(item);
            }
            CacheItem replaced;
            lock (items)
            {
                items.TryGetValue(key, out replaced);
                items[key] = item;
            }
            NotifyRemoved(replaced, CacheItemRemovedReason.Removed);
        }

        public bool Contains(string key)
        {
            lock (items) return items.ContainsKey(key);
        }

        /// <summary>The value, or null when the key is missing or its item has expired (which removes it).</summary>
        public object GetData(string key)
        {
            CacheItem item;
            lock (items)
            {
                if (!items.TryGetValue(key, out item))
                    return null;
                if (!item.HasExpired())
                {
                    foreach (ICacheItemExpiration expiration in item.Expirations)
                    {
                        expiration.Notify();
                    }
                    return item.Value;
                }
                items.Remove(key);
            }
            NotifyRemoved(item, CacheItemRemovedReason.Expired);
            return null;
        }

        public void Remove(string key)
        {
            CacheItem item;
            lock (items)
            {
                if (!items.TryGetValue(key, out item))
                    return;
                items.Remove(key);
            }
            NotifyRemoved(item, CacheItemRemovedReason.Removed);
        }

        /// <summary>Removes every item; each one's refresh action is told Removed.</summary>
        public void Flush()
        {
            List<CacheItem> removed;
            lock (items)
            {
                removed = new List<CacheItem>(items.Values);
                items.Clear();
            }
            foreach (CacheItem item in removed)
            {
                NotifyRemoved(item, CacheItemRemovedReason.Removed);
            }
        }

        /// <summary>Stops the poll and drops the items without calling their refresh actions.</summary>
        public void Dispose()
        {
            Timer timer = Interlocked.Exchange(ref pollTimer, null);
            if (timer != null)
                timer.Dispose();
            lock (items) items.Clear();
        }

        private void RemoveExpired()
        {
            List<CacheItem> expired = new List<CacheItem>();
            lock (items)
            {
                foreach (CacheItem item in items.Values)
                {
                    if (item.HasExpired())
                        expired.Add(item);
                }
                foreach (CacheItem item in expired)
                {
                    items.Remove(item.Key);
                }
            }
            foreach (CacheItem item in expired)
            {
                NotifyRemoved(item, CacheItemRemovedReason.Expired);
            }
        }

        private static void NotifyRemoved(CacheItem item, CacheItemRemovedReason reason)
        {
            if (item == null || item.RefreshAction == null)
                return;
            ThreadPool.QueueUserWorkItem(state =>
            {
                try
                {
                    item.RefreshAction.Refresh(item.Key, item.Value, reason);
                }
                catch (Exception ex)
                {
                    Trace.TraceError("Cache refresh action for '{0}' failed: {1}", item.Key, ex);
                }
            });
        }
    }
}

namespace Microsoft.Practices.EnterpriseLibrary.Caching.Expirations
{
    /// <summary>Expires at a fixed time: the one given, or the given span after it is made.</summary>
    public class AbsoluteTime : ICacheItemExpiration
    {
        private readonly DateTime expirationTime;

        public AbsoluteTime(DateTime absoluteTime)
        {
            expirationTime = absoluteTime.ToUniversalTime();
        }

        public AbsoluteTime(TimeSpan timeFromNow)
            : this(DateTime.UtcNow + timeFromNow)
        {
        }

        public bool HasExpired()
        {
            return DateTime.UtcNow >= expirationTime;
        }

        public void Notify()
        {
        }

        public void Initialize(CacheItem owningCacheItem)
        {
        }
    }

    /// <summary>Expires once the span passes with no read of the item; each read restarts it.</summary>
    public class SlidingTime : ICacheItemExpiration
    {
        private readonly TimeSpan itemSlidingExpiration;
        private DateTime lastUsed = DateTime.UtcNow;

        public SlidingTime(TimeSpan slidingExpiration)
        {
            itemSlidingExpiration = slidingExpiration;
        }

        public bool HasExpired()
        {
            return DateTime.UtcNow - lastUsed >= itemSlidingExpiration;
        }

        public void Notify()
        {
            lastUsed = DateTime.UtcNow;
        }

        public void Initialize(CacheItem owningCacheItem)
        {
            lastUsed = DateTime.UtcNow;
        }
    }

    public class NeverExpired : ICacheItemExpiration
    {
        public bool HasExpired()
        {
            return false;
        }

        public void Notify()
        {
        }

        public void Initialize(CacheItem owningCacheItem)
        {
        }
    }
}
