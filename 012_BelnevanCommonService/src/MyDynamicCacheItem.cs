/*
 * A cache item whose content comes from a delegate instead of a class.
 */
using System;

namespace Belnevan.CommonService
{
    /// <summary>定义一个缓存对象。</summary>
    public class MyDynamicCacheItem : MyCacheItem
    {
        public Func<object> refreshFunc = null;
        public Func<DyItemParm, object> refreshFunc2 = null;

        public DyItemParm inputParm = null;

        /// <summary>定义一个动态加载的缓存对象。</summary>
        public MyDynamicCacheItem()
        {
            // Marks the item as delegate-created and starts with an empty rather than null key.
            this.ItemCreateMode = MyCacheItemCreateMode.Function;
            this.Key = string.Empty;
        }

        /// <summary>执行加载动作，加载指定的内容到内存中。</summary>
        /// <returns>返回加载后的对象。</returns>
        public override object Refresh()
        {
            // The plain delegate wins over the parameterised one; when neither is set, the base
            // class Refresh runs.
            if (null != this.refreshFunc)
            {
                return this.refreshFunc();
            }
            else if (null != this.refreshFunc2)
            {
                // inputParm is passed even when null, so refreshFunc2 receives whatever parameter
                // object is currently assigned.
                return this.refreshFunc2(this.inputParm);
            }
            else
            { return base.Refresh(); }
        }

        public class DyItemParm
        {
            public string Parm1 = string.Empty;

            public object Ex1 = null;

            public DyItemParm()
            { }

            public DyItemParm(string inputParm)
            {
                this.Parm1 = inputParm;
            }
        }
    }
}
