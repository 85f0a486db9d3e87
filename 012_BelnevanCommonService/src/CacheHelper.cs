/*
 * Gives static access to a single IMyCache instance resolved from MyAppContext.MainAppContainer.
 * The static constructor tries the resolution once, and every member tries again while the
 * instance is still null, so a container assigned later is picked up on first use. Writes pass
 * straight through with Normal priority. Reads that find nothing ask CacheInitHelper to reload
 * that key and read once more. GetDataEx can further derive a result from the cached value through
 * the item's registered invoker.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Unity;

namespace Belnevan.CommonService
{
    /// <summary>
    /// 缓存助手类
    /// </summary>
    public class CacheHelper
    {
        /// <summary>
        /// Runs once, before the first static member is used. The instance is resolved here only if
        /// MainAppContainer is already set, and the return value is discarded because
        /// InitializeCache stores the result itself.
        /// </summary>
        static CacheHelper()
        {
            _cacheObj = null;

            InitializeCache();
        }

        /// <summary>
        /// 缓存对象
        /// </summary>
        private static IMyCache _cacheObj = null;

        /// <summary>
        /// 缓存对象：请使用此属性！
        /// </summary>
        private static IMyCache InnerCacheManager
        {
            get
            {
                return _cacheObj;
            }
            set
            {
                _cacheObj = value;
            }
        }

        /// <summary>
        /// 初始化缓存参数：从主容器中解析缓存对象
        /// </summary>
        private static IMyCache InitializeCache()
        {
            // Returns null without touching _cacheObj when no container is set yet. That leaves
            // the field null, so the next cache call retries the resolution.
            IUnityContainer container= MyAppContext.MainAppContainer;
            if (null == container)
            {
                return null;
            }
            IMyCache cache = container.Resolve<IMyCache>();
            InnerCacheManager = cache;
            return InnerCacheManager;

        }

        /// <summary>
        /// 已登记的缓存项（Key 到缓存项）
        /// </summary>
        public static IDictionary<string, MyCacheItem> CacheItems
        {
            // The registry of known items lives in CacheInitHelper; this property only exposes it.
            // GetDataEx reads the same registry through CacheInitHelper.GetItemByKey.
            get { return CacheInitHelper.CacheItems; }
        }

        #region 引入cachemanger包代码
        /// <summary>
        /// 将对象添加到缓存
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public static void Add(string key, object value)
        {
            // Every member repeats this check so that a container assigned after the type was
            // first touched is still used. Once _cacheObj is non-null, the check is skipped.
            if (InnerCacheManager == null)
            {
                InitializeCache();
            }
            InnerCacheManager.Add(key, value);
        }

        /// <summary>
        /// 将对象添加到缓存，指定绝对缓存过期时间
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        /// <param name="expiredTime"></param>
        /// <param name="expiredexpiredRefreshHanlder">如果支持删除回调，请传递一个事件Handler</param>
        public static void AddWithAbsoluteTime(string key, object value, DateTime expiredTime, EventHandler expiredexpiredRefreshHanlder)
        {
            if (InnerCacheManager == null)
            {
                InitializeCache();
            }
            // Every add overload in this class fixes the priority at MyCacheItemPriority.Normal;
            // callers cannot choose another priority through this class.
            InnerCacheManager.AddWithAbsoluteTime(key, value, expiredTime, MyCacheItemPriority.Normal, expiredexpiredRefreshHanlder);
        }

        /// <summary>
        /// 将对象添加到缓存，指定绝对缓存过期时间
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        /// <param name="expiredTime"></param>
        public static void AddWithAbsoluteTime(string key, object value, DateTime expiredTime, IMyCacheItemRefreshAction refreshObj)
        {
            if (InnerCacheManager == null)
            {
                InitializeCache();
            }
            InnerCacheManager.AddWithAbsoluteTime(key, value, expiredTime, MyCacheItemPriority.Normal, refreshObj);
        }

        /// <summary>
        /// 将对象添加到缓存，指定间隔缓存过期时间
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        /// <param name="timeFromNow">时间间隔</param>
        /// <param name="expiredexpiredRefreshHanlder">如果支持删除回调，请传递一个事件Handler</param>
        public static void AddWithIntervalTime(string key, object value, TimeSpan timeFromNow, EventHandler expiredexpiredRefreshHanlder)
        {
            if (InnerCacheManager == null)
            {
                InitializeCache();
            }
            InnerCacheManager.AddWithIntervalTime(key, value, timeFromNow, MyCacheItemPriority.Normal, expiredexpiredRefreshHanlder);
        }

        /// <summary>
        /// 将对象添加到缓存，指定间隔缓存过期时间
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        /// <param name="timeFromNow">时间间隔</param>
        public static void AddWithIntervalTime(string key, object value, TimeSpan timeFromNow, IMyCacheItemRefreshAction refreshObj)
        {
            if (InnerCacheManager == null)
            {
                InitializeCache();
            }
            InnerCacheManager.AddWithIntervalTime(key, value, timeFromNow, MyCacheItemPriority.Normal, refreshObj);
        }

        /// <summary>
        /// 将对象添加到缓存，指定滑动缓存过期时间
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        /// <param name="slidingExpiration">时间间隔</param>
        /// <param name="expiredexpiredRefreshHanlder">如果支持删除回调，请传递一个事件Handler</param>
        public static void AddWithSlidingTime(string key, object value, TimeSpan slidingExpiration, EventHandler expiredexpiredRefreshHanlder)
        {
            if (InnerCacheManager == null)
            {
                InitializeCache();
            }
            InnerCacheManager.AddWithSlidingTime(key, value, slidingExpiration, MyCacheItemPriority.Normal, expiredexpiredRefreshHanlder);
        }

        /// <summary>
        /// 将对象添加到缓存，指定滑动缓存过期时间
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        /// <param name="slidingExpiration">时间间隔</param>
        public void AddWithSlidingTime(string key, object value, TimeSpan slidingExpiration, IMyCacheItemRefreshAction refreshObj)
        {
            if (InnerCacheManager == null)
            {
                InitializeCache();
            }
            InnerCacheManager.AddWithSlidingTime(key, value, slidingExpiration, MyCacheItemPriority.Normal, refreshObj);
        }

        /// <summary>
        /// 将对象添加到缓存，并设置永不过期
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public static void AddWithNeverExpired(string key, object value)
        {
            if (InnerCacheManager == null)
            {
                InitializeCache();
            }
            InnerCacheManager.AddWithNeverExpired(key, value);
        }

        /// <summary>
        /// 将对象添加到缓存，动态自定义过期时间
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        /// <param name="expiredRefreshHanlder">过期回调方法</param>
        /// <param name="myCacheItemExpirations">自定义过期判断</param>
        public static void AddWithPersonalExpiredMethod(string key, object value, EventHandler expiredRefreshHanlder,
            params IMyCacheItemExpiration[] myCacheItemExpirations)
        {
            if (InnerCacheManager == null)
            {
                InitializeCache();
            }
            // The params array lets callers pass any number of expiration rules, or none, and is
            // forwarded as-is.
            InnerCacheManager.AddWithPersonalExpiredMethod(key, value, MyCacheItemPriority.Normal, expiredRefreshHanlder, myCacheItemExpirations);
        }

        /// <summary>
        /// 将对象添加到缓存，动态自定义过期时间
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        /// <param name="refreshObj">过期刷新对象</param>
        /// <param name="myCacheItemExpirations">自定义过期判断</param>
        public void AddWithPersonalExpiredMethod(string key, object value, IMyCacheItemRefreshAction refreshObj,
            params IMyCacheItemExpiration[] myCacheItemExpirations)
        {
            if (InnerCacheManager == null)
            {
                InitializeCache();
            }
            InnerCacheManager.AddWithPersonalExpiredMethod(key, value, MyCacheItemPriority.Normal, refreshObj, myCacheItemExpirations);
        }

        /// <summary>
        /// 判断缓存是否存在
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public static bool Contains(string key)
        {
            if (InnerCacheManager == null)
            {
                InitializeCache();
            }
            return InnerCacheManager.Contains(key);
        }

        /// <summary>
        /// 缓存存储记录数量
        /// </summary>
        public static int Count
        {
            get
            {
                if (InnerCacheManager == null)
                {
                    InitializeCache();
                }
                return InnerCacheManager.Count;
            }
        }

        /// <summary>
        /// 刷新缓存
        /// </summary>
        public static void Flush()
        {
            if (InnerCacheManager == null)
            {
                InitializeCache();
            }
            InnerCacheManager.Flush();
        }

        /// <summary>
        /// 返回缓存中指定 Key 的数据
        /// </summary>
        public static object GetData(string key)
        {
            if (InnerCacheManager == null)
            {
                InitializeCache();
            }

            // The first read goes straight to the cache. A null result also covers keys that were
            // never added, which is why the Contains check follows.
            object result = InnerCacheManager.GetData(key);

            //判断是否存在配置，如果对应缓存数据获取结果null，则强制刷新缓存再获取（可能缓存初始化时加载失败，导致如此）
            if (result == null || !CacheHelper.Contains(key))
            {
                // Either a null value or a missing key triggers a reload of that single key
                // through CacheInitHelper. After a 50 ms pause the cache is read exactly once
                // more, so the method can still return null if the reload has not completed by
                // then.
                CacheInitHelper.RefreshItemByKey(key);
                Thread.Sleep(50);//刷新之后，等待一会
                result = InnerCacheManager.GetData(key);
            }
            return result;
        }

        /// <summary>
        /// 返回缓存中指定 Key 的数据
        /// </summary>
        public static T GetData<T>(string key) where T : class
        {
            // The as cast yields null instead of throwing when the stored object is not a T.
            return GetData(key) as T;
        }

        /// <summary>
        /// 返回缓存中指定 Key,和查询参数 的数据: 当定义为GetByParmEachTime时,需要使用此方法
        /// </summary>
        public static T GetDataEx<T>(string key, params string[] parms) where T : class
        {
            // Keys that CacheInitHelper has no registered item for fall back to a plain typed
            // read, with no parameter-based derivation.
            MyCacheItem item = CacheInitHelper.GetItemByKey(key);
            if (null == item)
            {
                return GetData(key) as T;
            }

            T result = GetData(key) as T;

            //每次需要根据参数派生缓存
            if (item.ItemGetMode == MyCacheItemGetMode.GetByParmEachTime)
            {
                // In GetByParmEachTime mode, the cached value and the caller's parameters go to
                // the item's invoker on every call, so the derived result itself is never cached
                // here.
                object result2 = item.CustomParmInvoker(result, parms);
                if (null == result2)
                {
                    // A null from the invoker falls back to the unmodified cached value.
                    return result;
                }

                // A non-null derived object of a type other than T becomes null through the as
                // cast.
                return result2 as T;
            }

            return result;
        }

        /// <summary>
        /// 删除 Key 的缓存
        /// </summary>
        public static void Remove(string key)
        {
            if (InnerCacheManager == null)
            {
                InitializeCache();
            }
            InnerCacheManager.Remove(key);
        }

        /// <summary>
        /// 调用此方法应非常谨慎：
        /// 释放当前缓存所获取的所有资源（不管是托管资源或者非托管资源）
        /// 注意：Dispose方法调用前，请确保缓存不再被使用，否则会报异常，只有系统关闭时才调用
        /// </summary>
        public static void Dispose()
        {
            // Nothing is disposed when the cache was never resolved.
            if (InnerCacheManager != null)
            {
                InnerCacheManager.Dispose();
            }
        }

        #endregion
    }
}
