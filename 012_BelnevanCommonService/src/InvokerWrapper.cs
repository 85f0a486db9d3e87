/*
 * Single entry point through which callers get a business-logic object of type T for a
 * DataInvokeMode; the lookup itself is done by UnityInvoker.BLLInvoke.
 */
namespace Belnevan.CommonService
{
    /// <summary>业务逻辑对象的共用调用入口。</summary>
    public static class InvokerWrapper
    {
        /// <summary>按调用方式取得业务逻辑对象：经由容器中注册的IBLLFinder，网络状态决定实际的注册名。</summary>
        /// <typeparam name="T">业务逻辑接口类型。</typeparam>
        /// <param name="invokeMode">调用方式。</param>
        /// <returns></returns>
        public static T SharedInvoke<T>(DataInvokeMode invokeMode)
        {
            return UnityInvoker.BLLInvoke<T>(invokeMode);
        }
    }
}
