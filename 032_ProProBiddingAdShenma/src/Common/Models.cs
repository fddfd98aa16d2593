using Pro.Common.Attributes;

namespace Pro.ProBiddingAd.Shenma.Common
{
    /// <summary>
    /// 神马账户渠道类型
    /// </summary>
    public enum AccountChannelType
    {
        /// <summary>
        /// 神马Api
        /// </summary>
        ApiAccount = 0,
        /// <summary>
        /// ShenmaPlus
        /// </summary>
        ShenmaAccount,

        /// <summary>
        /// Prosever交互
        /// </summary>
        ProSeverAccount
    }

    /// <summary>
    /// 账户状态
    /// </summary>
    public enum AccountState
    {
        /// <summary>
        /// 未知
        /// </summary>
        None = 0,

        /// <summary>
        /// 正常
        /// </summary>
        Normal = 1,

        /// <summary>
        /// 忙碌
        /// </summary>
        Busy,

        /// <summary>
        /// 错误
        /// </summary>
        Error,

        /// <summary>
        /// 当天设置无效
        /// </summary>
        TodayDisenabled,

        /// <summary>
        /// 服务商延时
        /// </summary>
        DelayLogin,

        /// <summary>
        /// 未登录
        /// </summary>
        UnLogin,

        /// <summary>
        /// 登录出错
        /// </summary>
        ErrorLogin,

        /// <summary>
        /// API请求延时
        /// </summary>
        RequestDelay
    }

    /// <summary>
    /// 账户登录类型
    /// </summary>
    public enum AccountLoginType
    {
        /// <summary>
        /// 当前账户
        /// </summary>
        CurrentAccount = 0,

        /// <summary>
        /// 隐藏账户
        /// </summary>
        HideAccount,

        /// <summary>
        /// 加速账户
        /// </summary>
        AddSpeedAccount
    }
}
