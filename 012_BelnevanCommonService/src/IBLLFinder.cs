namespace Belnevan.CommonService
{
    /// <summary>提供一组对象，用于定位并返回依赖对象。</summary>
    public interface IBLLFinder
    {
        /// <summary>根据调用方式的不同，获取业务逻辑对象。</summary>
        /// <typeparam name="T">业务逻辑类型。</typeparam>
        /// <param name="invokeMode"></param>
        /// <returns></returns>
        T Invoke<T>(DataInvokeMode invokeMode);

        /// <summary>使用注册名与连接名，获取一个数据层对象（DAL）。</summary>
        /// <param name="tnId">注册名（Register）。</param>
        /// <param name="dbKey">连接名。</param>
        /// <returns></returns>
        object GetDbInfo(string tnId, string dbKey);

        /// <summary>根据BLLInfo对象，获取数据层（DAL）对象。</summary>
        /// <typeparam name="T">数据层（DAL）类型。</typeparam>
        /// <param name="bllInfo">BLLInfo对象。</param>
        /// <returns></returns>
        T GetDbInfo<T>(BLLInfo bllInfo);
    }
}
