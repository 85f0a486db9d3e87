/*
 * Runs the cache end to end: items registered through CacheInitHelper and read through
 * CacheHelper, each kind of expiry, removal callbacks, and custom expiration rules. All of these
 * tests go through the IMyCache instance that the static constructor registers in the main
 * container. Nothing clears the cache between tests, so each test uses keys of its own. Every wait
 * that expects a callback goes through PumpUntil, which checks a condition while dispatching
 * window messages. A plain sleep would leave those callbacks undelivered, and the assertions would
 * time out.
 */
using System;
using System.Data;
using System.Threading;
using System.Windows.Forms;
using Belnevan.CommonService;
using CachingLibrary;
using Unity;
using Unity.Lifetime;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The cache job through CacheHelper and CacheInitHelper. The refresh callbacks are marshalled onto
    /// the thread that added the item, so each test runs that thread's message loop while it waits.
    /// </summary>
    public class CacheTests
    {
        /// <summary>
        /// Runs once, before the first test. It checks both the container and the registration, so
        /// a container that already holds IMyCache is kept rather than replaced.
        /// ContainerControlledLifetimeManager makes the cache one shared instance within that
        /// container.
        /// </summary>
        static CacheTests()
        {
            // Registered the way the program's start registers the cache.
            if (MyAppContext.MainAppContainer == null)
                MyAppContext.MainAppContainer = new UnityContainer();
            if (!MyAppContext.MainAppContainer.IsRegistered<IMyCache>())
                MyAppContext.MainAppContainer.RegisterType<IMyCache, MyCacheManager>(new ContainerControlledLifetimeManager());
        }

        /// <summary>
        /// Returns true as soon as the condition holds and false once the timeout passes. The
        /// condition is checked before each pump, so a condition that is already true returns at
        /// once. Application.DoEvents dispatches queued messages on the calling thread, and the 20
        /// ms sleep keeps the loop from spinning. Passing () =&gt; false turns this into a pumped
        /// wait for the full span, which lets time pass while callbacks still arrive.
        /// </summary>
        internal static bool PumpUntil(Func<bool> condition, int milliseconds = 4000)
        {
            DateTime end = DateTime.UtcNow.AddMilliseconds(milliseconds);
            while (!condition())
            {
                if (DateTime.UtcNow > end)
                    return false;
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return true;
        }

        /// <summary>
        /// Item whose parameterized reads go through CustomParmInvoker. The tests expect inputObj
        /// to be the value from Refresh ("base") and parms to be the read's arguments, so reading
        /// "a" gives "base:a". It needs at least one argument, because with none parms[0] throws
        /// IndexOutOfRangeException.
        /// </summary>
        class ParmItem : MyCacheItem
        {
            public override object Refresh() { return "base"; }

            public override object CustomParmInvoker(object inputObj, params string[] parms)
            {
                return inputObj + ":" + parms[0];
            }
        }

        /// <summary>
        /// Expiration rule that answers with Expired and counts each kind of call from the cache.
        /// Polls is incremented with Interlocked. Expired is volatile because the test sets it on
        /// its own thread while the cache may poll it from another thread.
        /// </summary>
        class Rule : IMyCacheItemExpiration
        {
            public volatile bool Expired;
            public int Polls, Notifies, Initializes;

            public bool HasExpired() { Interlocked.Increment(ref Polls); return Expired; }
            public void Notify() { Notifies++; }
            public void Initialize() { Initializes++; }
        }

        /// <summary>
        /// Refresh action that records the arguments of its last call. Reason stays null until a
        /// call arrives, and that is the condition the test waits on.
        /// </summary>
        class RefreshRecorder : IMyCacheItemRefreshAction
        {
            public string Key;
            public object Value;
            public MyCacheItemRemovedReason? Reason;

            public void Refresh(string removedKey, object expiredValue, MyCacheItemRemovedReason removalReason)
            {
                Key = removedKey;
                Value = expiredValue;
                Reason = removalReason;
            }
        }

        [Fact]
        public void CacheJob_RegisteredItemsLoadOnMissReloadWhenExpiredDeriveAndAreListed()
        {
            int loads = 0;
            // loads counts the calls to the refresh function, so each value shows which load
            // produced it: the first miss gives sku#1 and the first reload gives sku#2.
            var sku = new MyDynamicCacheItem { Key = "job_sku", ItemMemo = "skus", ItemRefreshTimeSpan = TimeSpan.FromMilliseconds(500) };
            sku.refreshFunc = () => "sku#" + Interlocked.Increment(ref loads);
            CacheInitHelper.Register(sku, new ParmItem { Key = "job_parm", ItemGetMode = MyCacheItemGetMode.GetByParmEachTime });

            // A miss on a registered key loads it through RefreshItemByKey.
            Assert.Equal("sku#1", CacheHelper.GetData<string>("job_sku"));
            // Once its interval has passed, the item is loaded again by its own refresh.
            Assert.True(PumpUntil(() => loads >= 2 && CacheHelper.Contains("job_sku")));
            // After the reload the cached value is sku#2 or later, depending on how many 500 ms
            // intervals have passed.
            Assert.NotEqual("sku#1", CacheHelper.GetData<string>("job_sku"));

            // With GetByParmEachTime, each read with an argument calls CustomParmInvoker with that
            // argument, so "a" and "b" give different results. A read without arguments returns
            // the plain value from Refresh.
            Assert.Equal("base:a", CacheHelper.GetDataEx<string>("job_parm", "a"));
            Assert.Equal("base:b", CacheHelper.GetDataEx<string>("job_parm", "b"));
            Assert.Equal("base", CacheHelper.GetData<string>("job_parm"));

            // CacheDataGenerator lists the registered items as rows. The row for job_sku carries
            // its memo, the Function creation mode for an item built with a refresh function, and
            // its 500 ms interval.
            DataRow row = new CacheDataGenerator().ConvertToData().Select("Key = 'job_sku'")[0];
            Assert.Equal("skus", row[CacheManagerDataTable.C_ItemMemo]);
            Assert.Equal((int)MyCacheItemCreateMode.Function, row[CacheManagerDataTable.C_ItemCreateMode]);
            Assert.Equal(TimeSpan.FromMilliseconds(500), row[CacheManagerDataTable.C_ItemRefreshTimeSpan]);

            // Removed rather than expired, the item stays out of the cache.
            CacheHelper.Remove("job_sku");
            // Takes a snapshot of the load count, then pumps for 1.5 s, which is three refresh
            // intervals. The key stays absent and the count stays the same, so a removal triggers
            // no reload.
            int loadsAtRemoval = loads;
            PumpUntil(() => false, 1500);
            Assert.False(CacheHelper.Contains("job_sku"));
            Assert.Equal(loadsAtRemoval, loads);
        }

        [Fact]
        public void ExpiryKinds_AbsoluteAndIntervalLeaveOnTimeSlidingLeavesWhenNotReadNeverStays()
        {
            // Every timed item gets the same 600 ms span. The plain Add and the never-expiring
            // item serve as controls.
            TimeSpan span = TimeSpan.FromMilliseconds(600);
            CacheHelper.Add("k_plain", 1);
            CacheHelper.AddWithAbsoluteTime("k_abs", 2, DateTime.Now + span, (EventHandler)null);
            CacheHelper.AddWithIntervalTime("k_int", 3, span, (EventHandler)null);
            CacheHelper.AddWithSlidingTime("k_sld", 4, span, (EventHandler)null);
            CacheHelper.AddWithNeverExpired("k_never", 5);

            // Reading the sliding item restarts its span, so it outlives the fixed ones.
            DateTime end = DateTime.UtcNow.AddMilliseconds(1300);
            // For 1.3 s, more than twice the span, the sliding item is read about every 200 ms.
            // Each read falls inside the span started by the previous one, so the item must still
            // be present. The absolute and interval items, which are never read, pass their 600 ms
            // during this time.
            while (DateTime.UtcNow < end)
            {
                Assert.Equal(4, CacheHelper.GetData("k_sld"));
                PumpUntil(() => false, 200);
            }
            Assert.Null(CacheHelper.GetData("k_abs"));
            Assert.Null(CacheHelper.GetData("k_int"));

            // Once reads stop, the sliding item leaves within the 4 s default wait. The item from
            // plain Add and the never-expiring item are both still present.
            Assert.True(PumpUntil(() => !CacheHelper.Contains("k_sld")));
            Assert.Equal(1, CacheHelper.GetData("k_plain"));
            Assert.Equal(5, CacheHelper.GetData("k_never"));
        }

        [Fact]
        public void RemovalReason_IsHandedToItemRefreshEventOnItsThreadAndToRefreshAction()
        {
            var reasons = new System.Collections.Generic.Dictionary<string, MyCacheItemRemovedReason>();
            int handlerThread = 0;
            // Takes the stored item from sender and records its RemovalReason under its key, along
            // with the thread the handler ran on.
            EventHandler handler = (sender, e) =>
            {
                var stored = (MyCacheStoredItem)sender;
                reasons[stored.Key] = stored.RemovalReason;
                handlerThread = Thread.CurrentThread.ManagedThreadId;
            };
            CacheHelper.AddWithIntervalTime("r_exp", 1, TimeSpan.FromMilliseconds(300), handler);
            CacheHelper.AddWithAbsoluteTime("r_rem", 2, DateTime.Now.AddHours(1), handler);
            // r_rem is removed well before its hour is up, so it reports Removed. r_exp reaches
            // its 300 ms interval and reports Expired.
            CacheHelper.Remove("r_rem");
            Assert.True(PumpUntil(() => reasons.Count == 2));
            Assert.Equal(MyCacheItemRemovedReason.Expired, reasons["r_exp"]);
            Assert.Equal(MyCacheItemRemovedReason.Removed, reasons["r_rem"]);
            // The handler ran on the test thread that added the items, which is only possible
            // because PumpUntil dispatched the queued callback there.
            Assert.Equal(Thread.CurrentThread.ManagedThreadId, handlerThread);

            // The refresh action is handed the whole stored item, whatever the reason.
            var expired = new RefreshRecorder();
            var removed = new RefreshRecorder();
            CacheHelper.AddWithIntervalTime("a_exp", "x", TimeSpan.FromMilliseconds(300), expired);
            // Same call through a CacheHelper instance, with an IMyCacheItemRefreshAction in place
            // of an EventHandler.
            new CacheHelper().AddWithSlidingTime("a_rem", "y", TimeSpan.FromHours(1), removed);
            CacheHelper.Remove("a_rem");
            Assert.True(PumpUntil(() => expired.Reason.HasValue && removed.Reason.HasValue));
            Assert.Equal(MyCacheItemRemovedReason.Expired, expired.Reason);
            Assert.Equal("a_exp", expired.Key);
            // expiredValue is the MyCacheStoredItem, and the cached "x" is found in its Value
            // property.
            Assert.Equal("x", ((MyCacheStoredItem)expired.Value).Value);
            Assert.Equal(MyCacheItemRemovedReason.Removed, removed.Reason);

            // the window that carried a removal's callback is released with it
            var action = new MyCacheItemRefreshActionImpl(new RefreshRecorder());
            // Calls the wrapper directly with the Enterprise Library reason type and a stored item
            // built from a key and a value, without going through the cache.
            action.Refresh("a_win", new MyCacheStoredItem("a_win", 3), Microsoft.Practices.EnterpriseLibrary.Caching.CacheItemRemovedReason.Removed);
            Assert.True(action.IsDisposed);
        }

        [Fact]
        public void CustomExpiry_AnyRuleExpiresTheItemFirstExpiredRuleWinsReadsNotifyEveryRule()
        {
            MyCacheItemRemovedReason? reason = null;
            EventHandler handler = (sender, e) => reason = ((MyCacheStoredItem)sender).RemovalReason;
            var first = new Rule();
            var second = new Rule();
            // Adding the item initializes its rules; the test checks that the second rule got
            // exactly one Initialize call.
            CacheHelper.AddWithPersonalExpiredMethod("c_any", "v", handler, first, second);
            Assert.Equal(1, second.Initializes);

            // A successful read notifies each of the two rules once.
            Assert.Equal("v", CacheHelper.GetData("c_any"));
            Assert.Equal(1, first.Notifies);
            Assert.Equal(1, second.Notifies);
            // Setting only the second rule is enough: the next read returns null, and the removal
            // callback later reports Expired.
            second.Expired = true;
            Assert.Null(CacheHelper.GetData("c_any"));
            Assert.True(PumpUntil(() => reason.HasValue));
            Assert.Equal(MyCacheItemRemovedReason.Expired, reason);

            // The first rule is already expired, so the read returns null while the second rule is
            // never polled. Rules are checked in order, and checking stops at the first one that
            // reports expiry.
            var expiredFirst = new Rule { Expired = true };
            var never = new Rule();
            CacheHelper.AddWithPersonalExpiredMethod("c_first", "w", handler, expiredFirst, never);
            Assert.Null(CacheHelper.GetData("c_first"));
            Assert.Equal(0, never.Polls);

            // A null list of rules never expires.
            CacheHelper.AddWithPersonalExpiredMethod("c_null", "z", handler, (IMyCacheItemExpiration[])null);
            Assert.Equal("z", CacheHelper.GetData("c_null"));
        }
    }
}
