using System;

namespace Belnevan.CommonService
{
    /// <summary>
    /// 缓存项目
    /// </summary>
    public class MyCacheStoredItem
    {
        /// <summary>
        /// 缓存键
        /// </summary>
        public string Key;

        /// <summary>
        /// 数据值
        /// </summary>
        public object Value;

        /// <summary>
        /// 删除事件回调处理器:注意为了兼容性，UI刷新和消息都统一通过此回调完成
        /// </summary>
        public EventHandler ItemRefreshEvent = null;

        /// <summary>
        /// 删除原因
        /// </summary>
        public MyCacheItemRemovedReason RemovalReason;

        public MyCacheStoredItem()
        {

        }

        /// <summary>
        /// Leaves ItemRefreshEvent null and RemovalReason at its enum default.
        /// </summary>
        public MyCacheStoredItem(string inKey, object inValue)
        {
            Key = inKey;
            Value = inValue;
        }
    }
}
