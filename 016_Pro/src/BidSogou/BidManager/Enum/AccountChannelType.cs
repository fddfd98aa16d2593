namespace Pro.BidSogou.BidManager.Enum
{
    /// <summary>
    /// 账户渠道类型
    /// </summary>
    public enum AccountChannelType
    {
        /// <summary>
        /// 未能识别
        /// </summary>
        UnKnow,
        /// <summary>
        /// API帐号（没有通过推广助手平台开户，带Token）
        /// </summary>
        ApiAccount,
        /// <summary>
        /// 平台帐号（通过推广助手平台开户，不带Token）
        /// </summary>
        PlatformAccount,
        /// <summary>
        /// 云端账号（通过搜狗品牌SEMCRM平台开户，带Token）
        /// </summary>
        ProSeverAccount,
    
    }
}
