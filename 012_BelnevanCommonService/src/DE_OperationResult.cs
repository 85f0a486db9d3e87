namespace Belnevan.CommonService
{
    /// <summary>操作结果。</summary>
    public class DE_OperationResult
    {
        /// <summary>是否成功。</summary>
        public bool IsSuccess { get; set; }

        /// <summary>成功时的返回内容。</summary>
        public string SuccessMsg { get; set; }

        /// <summary>失败时的错误信息。</summary>
        public string ErrMsg { get; set; }
    }
}
