using Pro.Common;
using Pro.Common.Attributes;

namespace Pro.ProBiddingAd.Baidu.Model
{
    /// <summary>
    /// 账户登录状态
    /// </summary>
    public enum LoginStatusEnum
    {
       /// <summary>
        /// 登录成功，已启用账户加速
        /// </summary>
       [AttachBinderDataAttribute("登录成功，已经启用账户加速")]
        Logined = 0,
        /// <summary>
        /// 登录成功，账户加速失败
        /// </summary>
       [AttachBinderDataAttribute("登录成功，账户加速失败")]
        LoginEnableFail = 4,

        /// <summary>
        /// 未登录
        /// </summary>
       [AttachBinderDataAttribute("未登录")]
        UnLogin = 1,

        /// <summary>
        /// 登录失败，无法启动账户加速
        /// </summary>
       [AttachBinderDataAttribute("登录失败，无法启用账户加速，请重试")]
        LoginFailed = 2,
        /// <summary>
        /// 登录中
        /// </summary>
       [AttachBinderDataAttribute("登录中")]
        Logining = 3

    }
}
