/*
 * Receives Enterprise Library's removal callback and replays it through Control.Invoke on the
 * thread that built this control. It first raises the ItemRefreshEvent of a removed
 * MyCacheStoredItem, then calls the optional IMyCacheItemRefreshAction, and finally disposes
 * itself.
 */
using System.Windows.Forms;
using Microsoft.Practices.EnterpriseLibrary.Caching;
using System;
using Belnevan.CommonService;

namespace CachingLibrary
{
    public class MyCacheItemRefreshActionImpl : Control, ICacheItemRefreshAction
    {
        private IMyCacheItemRefreshAction impl;
        public MyCacheItemRefreshActionImpl()
        {
            // Creating the handle here ties Invoke to the constructing thread, which must keep
            // pumping messages; Invoke blocks the cache's calling thread until the delegate has
            // run there.
            CreateControl();
        }

        public MyCacheItemRefreshActionImpl(IMyCacheItemRefreshAction iMyCacheItemRefreshAction)
        {
            impl = iMyCacheItemRefreshAction;
            CreateControl();
        }

        public void Refresh(string removedKey, object expiredValue, CacheItemRemovedReason removalReason)
        {
            this.Invoke(new Action(() =>
            {
                // Converts by numeric value, so the two removal-reason enums must keep matching
                // values.
                MyCacheItemRemovedReason myRemovedReason = (MyCacheItemRemovedReason)(int)removalReason;

                if (expiredValue is MyCacheStoredItem)
                {
                    MyCacheStoredItem myItem = expiredValue as MyCacheStoredItem;
                    if (null != myItem)
                    {
                        myItem.RemovalReason = myRemovedReason;
                        // 执行该数据项的刷新委托
                        if (null != myItem.ItemRefreshEvent)
                        {
                            myItem.ItemRefreshEvent(myItem, EventArgs.Empty);
                        }
                    }
                }

                // 执行全局适配器的虚拟方法
                if (null != this.impl)
                {
                    this.impl.Refresh(removedKey, expiredValue, myRemovedReason);
                }

                // The item has left the cache, so this action's window is released.
                this.Dispose();
            }));
        }
    }
}
