
namespace Pro.PromotePlatformSogou
{
    /// <summary>
    /// 类描述：登陆操作过程中需要的模型
    /// </summary>
    public class LogonModel
    {
        /// <summary>
        /// 账户名
        /// </summary>
        public string AccountName { get; set; }

        /// <summary>
        /// 账户密码
        /// </summary>
        public string AccountPassword { get; set; }

        /// <summary>
        /// 账户类型
        /// </summary>
        public EState State { get; set; }
    }
}
