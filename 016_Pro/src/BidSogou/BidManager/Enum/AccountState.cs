namespace Pro.BidSogou.BidManager.Enum
{
    /// <summary>
    /// 账户登录状态
    /// </summary>
    public enum AccountState
    {
        /// <summary>
        /// 无(未执行)
        /// </summary>
        None,
        /// <summary>
        /// 正常 
        /// </summary>
        Normal,
        /// <summary>
        /// 忙碌
        /// </summary>
        Busy,
        /// <summary>
        /// 异常(调价次数异常)
        /// </summary>
        Error,
        /// <summary>
        /// 今日禁用(调价额度异常)
        /// </summary>
        TodayDisenabled,
        /// <summary>
        /// 延迟登录
        /// </summary>
        DelayLogin,
        /// <summary>
        /// APIToken无效
        /// </summary>
        UnLogin,
        /// <summary>
        /// 账户密码登录SessionId无效
        /// </summary>
        ErrorLogin,
        /// <summary>
        /// This member has no summary. By position it is 8, between ErrorLogin (7) and DisLogin
        /// (9).
        /// </summary>
        RequestDelay,
        /// <summary>
        /// 禁止登陆
        /// </summary>
        DisLogin,
        /// <summary>
        /// 登录错误
        /// </summary>
        LoginError,
        /// <summary>
        /// 密码错误
        /// </summary>
        PasswordError,
        /// <summary>
        /// 不支持预览功能（使用云端账号下载本地账户时，该账户必须包含推广计划）
        /// </summary>
        NotSupportPreview,
        /// <summary>
        /// 账户保护
        /// </summary>
        AccountProtected,
        /// <summary>
        /// 需要重新登录【刷新状态】
        /// </summary>
        ReLogin,
    }
}
