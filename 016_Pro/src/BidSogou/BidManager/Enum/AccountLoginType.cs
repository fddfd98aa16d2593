using System;

namespace Pro.BidSogou.BidManager.Enum
{
    /// <summary>
    /// 账户登录类型
    /// </summary>
    public enum AccountLoginType
    {
        /// <summary>
        /// 当前账户
        /// </summary>
        CurrentAccount,
        /// <summary>
        /// 隐藏账户(session过期自动登录)
        /// </summary>
        HideAccount,
        /// <summary>
        /// 加速账户
        /// </summary>
        AddSpeedAccount
    }
}
