using System;

namespace Belnevan.CommonService
{
    /// <summary>缓存初始化模式（可组合）。</summary>
    [Flags]
    public enum CacheInitMode
    {
        /// <summary>第一次使用时加载。</summary>
        WhenFirstUse = 1,
        /// <summary>应用程序启动时加载。</summary>
        WhenAppStartup = 2
    }
}
