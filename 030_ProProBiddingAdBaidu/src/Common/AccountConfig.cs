namespace Pro.ProBiddingAd.Baidu.Common
{
    /// <summary>
    /// 账户登录类型
    /// </summary>
    public enum AccountLoginType
    {
        /// <summary>
        /// 当前登录账户
        /// </summary>
        CurrentAccount = 0,
        /// <summary>
        /// 隐藏登录账户
        /// </summary>
        HideAccount = 1,
        /// <summary>
        /// 账户加速
        /// </summary>
        AddSpeedAccount = 2
    }
    /// <summary>
    /// 账户通道类型
    /// </summary>
    public enum AccountChannelType
    {
        /// <summary>
        /// 账户API通道
        /// </summary>
        ApiAccount = 0,
        API = ApiAccount,
        /// <summary>
        /// 账户丰巢通道
        /// </summary>
        FengchaoAccount = 1,
        /// <summary>
        /// Server端账户
        /// </summary>
        ProSeverAccount = 2
    }

    /// <summary>
    /// 账户状态
    /// </summary>
    public enum AccountState
    {
        /// <summary>
        /// 未请求
        /// </summary>
        None,

        /// <summary>
        /// 正常
        /// </summary>
        Normal,

        /// <summary>
        /// 繁忙
        /// </summary>
        Busy,

        /// <summary>
        /// 账户错误
        /// </summary>
        Error,

        /// <summary>
        /// 账户当天已被禁用
        /// </summary>
        TodayDisenabled,

        /// <summary>
        /// 等待30分钟后登录
        /// </summary>
        DelayLogin,

        /// <summary>
        /// 未登录
        /// </summary>
        UnLogin,
        /// <summary>
        /// 账户登录错误
        /// </summary>
        ErrorLogin,
        /// <summary>
        /// 请求延迟30分钟
        /// </summary>
        RequestDelay,

        /// <summary>
        /// 正在登录
        /// </summary>
        Logining

    }
}
