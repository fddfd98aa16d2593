using Pro.Common;

namespace Pro.BidSogou.BidManager.Enum {
    /// <summary>
    /// Each number is fixed by hand and carries its display text in AttachBinderData. Change a
    /// number and stored values map to a different status.
    /// </summary>
    public enum EAccountOnlineStatus {
        /// <summary>
        ///未知状态
        /// </summary>
        [AttachBinderData("未知状态")]
        UnKnow = 0,
        /// <summary>
        /// 正常
        /// </summary>
        [AttachBinderData("正常")]
        AccountNormal = 1,
        /// <summary>
        /// 余额不足
        /// </summary>
        [AttachBinderData("余额不足")]
        AccountBalanceZero = 2,
        /// <summary>
        /// 状态无效，请联系搜狗客服
        /// </summary>
        [AttachBinderData("状态无效，请联系搜狗客服")]
        AccountUnaudit = 3,
        /// <summary>
        /// 账户ID不存在
        /// </summary>
        [AttachBinderData("账户ID不存在")]
        AccountDelete = 4,
        /// <summary>
        /// 账户密码错误，请重新绑定
        /// </summary>
        [AttachBinderData("账户密码错误，请重新绑定")]
        AccountFail = 5,
        /// <summary>
        /// 授权错误(Token)，请联系客服
        /// </summary>
        [AttachBinderData("授权错误(Token)，请联系客服")]
        TokenFail = 6,
    }
}
