/*
 * Defines the base of a cache entry. A subclass supplies the cached value through Refresh or
 * CustomParmInvoker, and the base class holds the key, refresh interval, modes and memo that
 * describe the entry. The refresh interval defaults to CacheInitHelper.CommonIntervalTimeSpan.
 * InvokeRefresh has the shape of an event handler and re-registers the item with CacheInitHelper
 * when the stored copy under the same key is removed because it expired.
 */
using System;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Timers;
using System.Collections.Concurrent;

namespace Belnevan.CommonService
{
    public enum MyCacheItemGetMode
    {
        InMemory, FromXmlToMemory, GetByParmEachTime
    }
    /// <summary>
    /// 缓存项定义
    /// </summary>
    public abstract class MyCacheItem
    {
        private string fKey;
        private bool fLoadInSingleThread = false;
        /// <summary>
        /// This is read when the object is created, so each item starts with the common interval
        /// from CacheInitHelper until ItemRefreshTimeSpan is set.
        /// </summary>
        private TimeSpan _dftts = CacheInitHelper.CommonIntervalTimeSpan;
        private MyCacheItemGetMode _itemGetMode = MyCacheItemGetMode.InMemory;
        private MyCacheItemCreateMode _itemCreateMode = MyCacheItemCreateMode.Class;
        private string _itemMemo = string.Empty;

        public MyCacheItem()
        {
            // Key starts as an empty string rather than null, so ToString returns an empty string
            // for an unnamed item.
            Key = string.Empty;
        }

        public bool LoadInSingleThread
        {
            get
            { return fLoadInSingleThread; }
            set
            { fLoadInSingleThread = value; }
        }

        /// <summary>
        /// 获取缓存对象
        /// </summary>
        /// <returns></returns>
        public virtual object Refresh()
        { return null; }

        public virtual void InvokeRefresh(object sender, EventArgs e)
        {
            MyCacheStoredItem mi = sender as MyCacheStoredItem;
            if (mi != null)
            {
                // Only the expiry of the stored item with this exact key re-adds the item. Other
                // removal reasons, other keys and any sender that is not a MyCacheStoredItem are
                // ignored. The interval passed is the field itself, so an override of the
                // ItemRefreshTimeSpan getter does not change it.
                if (mi.Key == Key &&
                    mi.RemovalReason == MyCacheItemRemovedReason.Expired)
                    CacheInitHelper.AddInternal(this, _dftts);
            }
        }

        /// <summary>
        /// 此缓存项的唯一标识
        /// </summary>
        public string Key
        {
            get { return fKey; }
            set { fKey = value; }
        }
        /// <summary>
        /// 返回当前类的实例的字符串表示形式
        /// </summary>
        /// <returns>当前类的实例的字符串表示形式</returns>
        public override string ToString()
        {
            return Key;
        }
        /// <summary>
        /// 获取此缓存项的刷新间隔。
        /// </summary>
        public virtual TimeSpan ItemRefreshTimeSpan
        {
            get
            {
                return _dftts;
            }
            set
            {
                _dftts = value;
            }
        }

        public MyCacheItemGetMode ItemGetMode
        {
            get { return _itemGetMode; }
            set { _itemGetMode = value; }
        }

        /// <summary>
        /// 缓存项的创建方式
        /// </summary>
        public MyCacheItemCreateMode ItemCreateMode
        {
            get { return _itemCreateMode; }
            set { _itemCreateMode = value; }
        }

        /// <summary>
        /// 缓存项说明
        /// </summary>
        public string ItemMemo
        {
            get { return _itemMemo; }
            set { _itemMemo = value; }
        }

        /// <summary>
        /// 自定义参数调用器
        /// </summary>
        /// <param name="inputObj">输入参数对象</param>
        /// <param name="parms">自定义调用的参数</param>
        /// <returns></returns>
        public virtual object CustomParmInvoker(object inputObj, params string[] parms)
        { return null; }
    }
}
