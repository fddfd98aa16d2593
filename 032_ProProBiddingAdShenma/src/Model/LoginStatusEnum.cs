/*
 * Lists account login states, five of seven carrying a Chinese display message; values are set
 * explicitly, out of declaration order, covering 0 to 6.
 */
using Pro.Common;
using Pro.Common.Attributes;

namespace Pro.ProBiddingAd.Shenma.Model
{
    /// <summary>
    /// 账户登录状态
    /// </summary>
    public enum LoginStatusEnum
    {
        [AttachBinderData("登录成功，已经启用账户加速")]
        Logined = 0,
        [AttachBinderData("登录成功，账户加速失败")]
        LoginEnableFail = 4,
        [AttachBinderData("未登录")]
        UnLogin = 1,
        [AttachBinderData("登录失败，无法启用账户加速，请重试")]
        LoginFailed = 2,
        [AttachBinderData("登录中")]
        Logining = 3,
            CanNotLogin = 5,
            ActivityError = 6
        }
}
