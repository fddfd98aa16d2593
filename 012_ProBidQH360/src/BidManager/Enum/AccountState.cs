using System;

namespace Pro.BidQH360.BidManager.Enum
{
    /// <summary>
    /// Values follow declaration order from None = 0, so inserting a member shifts every later
    /// number; add new states at the end if the numbers are stored.
    /// </summary>
    public enum AccountState
    {
        /// <summary>
        /// 默认-不创建Account对象
        /// </summary>
        None = 0,

        /// <summary>
        /// 正常-创建Account对象
        /// </summary>
        Normal,

        /// <summary>
        /// 繁忙-Account对象存在且正在执行操作
        /// </summary>
        Busy,

        /// <summary>
        /// 登录失败1.连不上服务器|登录服务器失败2.密码等信息错误3.登录上了，拿不到账户
        /// </summary>
        Error,

        /// <summary>
        /// 账户被禁用
        /// </summary>
        TodayDisenabled,

        /// <summary>
        /// 延迟登录-暂时不可登录
        /// </summary>
        DelayLogin,

        /// <summary>
        /// Undocumented states keep their position-derived numbers: UnLogin is 6, DisLogin 11,
        /// LoginError 12.
        /// </summary>
        UnLogin,

        /// <summary>
        /// 登录失败
        /// </summary>
        ErrorLogin,

        /// <summary>
        /// 帐户信息错误{300,301)  
        /// </summary>
        AccountError,

        /// <summary>
        /// 接口请求延迟
        /// </summary>
        RequestDelay,

        DisLogin,

        LoginError,

        /// <summary>
        /// 登录时密码错误
        /// </summary>
        PasswordError,

        /// <summary>
        /// 不支持预览账户
        /// </summary>
        NotSupportPreview,

        /// <summary>
        /// 账户登录被保护：密码错误3次或者其他
        /// </summary>
        AccountProtected,

        /// <summary>
        /// 重登账户
        /// </summary>
        ReLogin
    }
}
