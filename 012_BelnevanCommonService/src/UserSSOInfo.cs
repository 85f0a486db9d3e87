namespace Belnevan.CommonService
{
    /// <summary>
    /// 用户进入大平台时的关键信息
    /// </summary>
    public class UserSSOInfo
    {
        /// <summary>
        /// 授权码
        /// </summary>
        public string UserToken = string.Empty;

        /// <summary>
        /// 用户标识
        /// </summary>
        public string UserId = string.Empty;

        /// <summary>
        /// 账号
        /// </summary>
        public string UserName = string.Empty;

        /// <summary>
        /// 公司标识
        /// </summary>
        public string CompanyId = string.Empty;

        /// <summary>
        /// 公司名称
        /// </summary>
        public string CompanyName = string.Empty;

        /// <summary>
        /// 客户标识
        /// </summary>
        public string CustomerId = string.Empty;

        /// <summary>
        /// 客户名称
        /// </summary>
        public string CustomerName = string.Empty;

        /// <summary>
        /// 仓库标识
        /// </summary>
        public string WarehouseId = string.Empty;

        /// <summary>
        /// 仓库名
        /// </summary>
        public string WarehouseName = string.Empty;

        /// <summary>
        /// 明文密码
        /// </summary>
        public string Password = string.Empty;

        /// <summary>
        /// 密文密码
        /// </summary>
        public string PasswordCrypt = string.Empty;
    }
}
