using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace Belnevan.CommonService
{
    /// <summary>
    /// 缓存项登记与加载：程序启动时用 Register 登记各 MyCacheItem，加载后的数据放入 CacheHelper。
    /// </summary>
    public static class CacheInitHelper
    {
        private static readonly ConcurrentDictionary<string, MyCacheItem> fItems = new ConcurrentDictionary<string, MyCacheItem>();

        /// <summary>缓存项默认刷新间隔。</summary>
        public static TimeSpan CommonIntervalTimeSpan = TimeSpan.FromMinutes(30);

        /// <summary>已登记的缓存项（Key 到缓存项）。</summary>
        public static IDictionary<string, MyCacheItem> CacheItems
        {
            get { return fItems; }
        }

        /// <summary>登记缓存项（同 Key 的旧项被替换），不加载数据。</summary>
        public static void Register(params MyCacheItem[] items)
        {
            foreach (MyCacheItem item in items)
            {
                fItems[item.Key] = item;
            }
        }

        /// <summary>按 Key 取登记的缓存项；未登记返回 null。</summary>
        public static MyCacheItem GetItemByKey(string key)
        {
            MyCacheItem item;
            if (null != key && fItems.TryGetValue(key, out item))
            {
                return item;
            }
            return null;
        }

        /// <summary>
        /// 加载缓存项的数据到缓存，按间隔过期，过期时由 item.InvokeRefresh 重新加载。
        /// The cache hands an item's expiry to the thread that added it; an item loaded on another thread is
        /// added on the main window's thread, which runs a message loop.
        /// </summary>
        public static void AddInternal(MyCacheItem item, TimeSpan span)
        {
            object value = item.Refresh();
            Action add = () => CacheHelper.AddWithIntervalTime(item.Key, value, span, new EventHandler(item.InvokeRefresh));
            Form mainForm = MyAppContext.MainAppForm;
            if (null != mainForm && mainForm.IsHandleCreated && mainForm.InvokeRequired)
            {
                mainForm.Invoke(add);
            }
            else
            {
                add();
            }
        }

        /// <summary>重新加载指定 Key 的缓存项；未登记的 Key 不做任何事。</summary>
        public static void RefreshItemByKey(string key)
        {
            MyCacheItem item = GetItemByKey(key);
            if (null != item)
            {
                RefreshItem(item);
            }
        }

        /// <summary>在一个新线程中重新加载全部登记的缓存项。</summary>
        /// <param name="waitForEnd">是否等待加载完成。</param>
        public static void RefreshAll_AllInOneNewThd(bool waitForEnd)
        {
            MyCacheItem[] items = fItems.Values.ToArray();
            Thread td = new Thread(() =>
            {
                foreach (MyCacheItem item in items)
                {
                    RefreshItem(item);
                }
            });
            td.IsBackground = true;
            td.Start();
            if (waitForEnd)
            {
                // The worker adds the items on the main window's thread (AddInternal), which handles them while it waits.
                while (!td.Join(20))
                {
                    Application.DoEvents();
                }
            }
        }

        /// <summary>一项加载失败只记录日志，不影响其他项。</summary>
        private static void RefreshItem(MyCacheItem item)
        {
            try
            {
                AddInternal(item, item.ItemRefreshTimeSpan);
            }
            catch (Exception ex)
            {
                LogHelper.RunLogger(ex.Message, ex, item.Key);
            }
        }
    }
}
