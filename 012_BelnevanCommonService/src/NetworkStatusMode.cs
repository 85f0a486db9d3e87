namespace Belnevan.CommonService
{
    /// <summary>网络状态。</summary>
    public enum NetworkStatusMode
    {
        /// <summary>在线。</summary>
        OnLine,
        /// <summary>离线。</summary>
        OffLine
    }
}
