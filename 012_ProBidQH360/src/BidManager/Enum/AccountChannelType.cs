/*
 * Two enums: account channel kinds counting up from UnKnow = 0, and account login kinds.
 */
using System;

namespace Pro.BidQH360.BidManager.Enum
{
    public enum AccountChannelType
    {
        UnKnow = 0,
        ApiAccount,
        PreviewAccount,
        ProSeverAccount
    }

    /// <summary>
    /// 账户登录类型
    /// </summary>
    public enum AccountLoginType
    {
        CurrentAccount = 0,
        HideAccount = 1,
        /// <summary>
        /// AddSpeedAccount has no explicit value, so it follows HideAccount and is 2.
        /// </summary>
        AddSpeedAccount
    }

    
}
