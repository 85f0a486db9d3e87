/*
 * Static entry point for resolving objects from the application's Unity container held in
 * MyAppContext.MainAppContainer. MainInvoke resolves by type or by registration name, and the
 * data-layer helpers first resolve an IBLLFinder from that container and delegate to it.
 * GetInvokeMode adjusts a requested data access mode to the current network status and access
 * mode, and GetStrByInvokeMode turns the result into a registration name string.
 */
using System;
using Unity;
using Unity.Resolution;

namespace Belnevan.CommonService
{
    /// <summary>提供一组静态方法，用于定位并返回依赖对象。</summary>
    public static class UnityInvoker
    {
        /// <summary>根据注册的类名获取一个实体对象。</summary>
        /// <typeparam name="T">类名类型。</typeparam>
        /// <param name="regName"></param>
        /// <returns></returns>
        public static T MainInvoke<T>(string regName = "")
        {
            if (MyAppContext.MainAppContainer == null)
            { throw new InvalidOperationException("MyAppContext.MainAppContainer未指定！"); }
            // A null, empty or whitespace name resolves the default, unnamed registration; any
            // other text resolves the named one.
            if (string.IsNullOrWhiteSpace(regName))
            { return MyAppContext.MainAppContainer.Resolve<T>(); }
            else
            { return MyAppContext.MainAppContainer.Resolve<T>(regName); }
        }

        /// <summary>根据注册的类名获取一个实体对象。</summary>
        /// <typeparam name="T">类名类型。</typeparam>
        /// <param name="regName"></param>
        /// <returns></returns>
        public static T MainInvoke<T>(string regName = "", params ResolverOverride[] overrides)
        {
            if (string.IsNullOrWhiteSpace(regName))
            { return MyAppContext.MainAppContainer.Resolve<T>(overrides); }
            else
            { return MyAppContext.MainAppContainer.Resolve<T>(regName, overrides); }
        }

        /// <summary>使用注册名与连接名，获取一个数据层对象（DAL）。</summary>
        /// <param name="tnId">注册名（Register）。</param>
        /// <param name="dbKey">连接名。</param>
        /// <returns></returns>
        public static object GetDbInfo(string tnId, string dbKey)
        {
            IBLLFinder bllInvoker = GetBLLFinder();

            return bllInvoker.GetDbInfo(tnId, dbKey);
        }

        /// <summary>获取传输用途的BLLInfo数据对象（因为通过传输时，无法传递对象实例）。</summary>
        /// <param name="tnId"></param>
        /// <param name="dbKey"></param>
        /// <returns></returns>
        public static BLLInfo GetBLLInfo(string tnId, string dbKey)
        {
            // Builds the same object as BLLInfo.Create; only the two names travel, not a resolved
            // data-layer object.
            return new BLLInfo() { TnId = tnId, DbKey = dbKey };
        }

        /// <summary>根据BLLInfo对象，获取数据层（DAL）对象。</summary>
        /// <typeparam name="T">数据层（DAL）类型。</typeparam>
        /// <param name="bllInfo">BLLInfo对象。</param>
        /// <returns></returns>
        public static T GetDbInfo<T>(BLLInfo bllInfo)
        {
            IBLLFinder bllInvoker = GetBLLFinder();

            return bllInvoker.GetDbInfo<T>(bllInfo);
        }

        /// <summary>根据调用方式的不同，获取业务逻辑对象。</summary>
        /// <typeparam name="T">业务逻辑类型。</typeparam>
        /// <param name="invokeMode"></param>
        /// <returns></returns>
        public static T BLLInvoke<T>(DataInvokeMode invokeMode)
        {
            IBLLFinder bllInvoker = GetBLLFinder();

            // The mode is passed to the finder as given; GetInvokeMode is not applied here.
            return bllInvoker.Invoke<T>(invokeMode);
        }

        /// <summary>获取调用方式的注册名称（与app.config配置对应）。</summary>
        /// <param name="invokeMode"></param>
        /// <returns></returns>
        public static string InvokeMode2RegName(DataInvokeMode invokeMode)
        {
            invokeMode = GetInvokeMode(invokeMode);

            // For example, when offline any requested mode maps to SQLiteDB and then to
            // "SQLITELOCAL".
            string ret = GetStrByInvokeMode(invokeMode);

            return ret;
        }

        internal static DataInvokeMode GetInvokeMode(DataInvokeMode invokeMode)
        {
            // Online status lets the access mode decide: LANOnly and RemoteOnly force one route,
            // while RemoteAddLocalDb and LANAndLocalDb only replace the route they exclude and
            // keep SQLiteDB. Example: online with RemoteAddLocalDb turns LANDriectDB into
            // WCFService.
            if (MyAppContext.CurStatusMode == NetworkStatusMode.OnLine)
            {
                if (MyAppContext.CurAccessMode == NetworkAccessMode.LANOnly)
                {
                    invokeMode = DataInvokeMode.LANDriectDB;
                }
                else if (MyAppContext.CurAccessMode == NetworkAccessMode.RemoteOnly)
                {
                    invokeMode = DataInvokeMode.WCFService;
                }
                else if (MyAppContext.CurAccessMode == NetworkAccessMode.RemoteAddLocalDb)
                {
                    if (invokeMode == DataInvokeMode.LANDriectDB)
                    {
                        invokeMode = DataInvokeMode.WCFService;
                    }
                }
                else if (MyAppContext.CurAccessMode == NetworkAccessMode.LANAndLocalDb)
                {
                    if (invokeMode == DataInvokeMode.WCFService)
                    {
                        invokeMode = DataInvokeMode.LANDriectDB;
                    }
                }
            }
            else if (MyAppContext.CurStatusMode == NetworkStatusMode.OffLine)
            {
                // Offline status selects the local SQLite route whatever was requested; a status
                // that is neither OnLine nor OffLine returns the request unchanged.
                invokeMode = DataInvokeMode.SQLiteDB;
            }

            return invokeMode;
        }

        internal static string GetStrByInvokeMode(DataInvokeMode invokeMode)
        {
            // Modes without a case fall through to an empty string, so the caller gets no
            // registration name for them.
            string ret = string.Empty;
            switch (invokeMode)
            {
                case DataInvokeMode.LANDriectDB:
                    ret = "LANDIRECT";
                    break;
                case DataInvokeMode.WCFService:
                    ret = "WCFSERVICE";
                    break;
                case DataInvokeMode.SQLiteDB:
                    ret = "SQLITELOCAL";
                    break;
            }
            return ret;
        }

        #region 其它代码
        private static IBLLFinder GetBLLFinder()
        {
            IBLLFinder bll = UnityInvoker.MainInvoke<IBLLFinder>();
            // A null finder from the container becomes an InvalidOperationException, so the
            // callers above never dereference null.
            if (bll == null)
            { throw new InvalidOperationException("IBLLFinder未配置！"); }
            return bll;
        }
        #endregion
    }
}
