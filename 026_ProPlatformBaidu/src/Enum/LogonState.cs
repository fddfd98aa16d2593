using Pro.Common;

namespace Pro.PlatformBaidu.Enum
{
    /* 已知登录状态列表集合 */
    public enum LogonState
    {
        /// <summary>
        /// None is 0, the default. All values are implicit, so inserting a member renumbers every
        /// member after it.
        /// </summary>
        None,
        /// <summary>
        /// 登录成功
        /// </summary>
        Success,

        REFresh,
        Failure,
        /// <summary>
        /// The attribute carries display text. Only some members have one, so lookups must handle
        /// its absence.
        /// </summary>
        [AttachBinderDataAttribute("Token错误")]
        TokenError,
        /// <summary>
        /// 验证码错误
        /// </summary>
        [AttachBinderDataAttribute("验证码错误")]
        ImageCodeError,
        /// <summary>
        /// 账户密码错误
        /// </summary>
        [AttachBinderDataAttribute("用户名密码错误")]
        AccountError,
        /// <summary>
        /// 登陆失败
        /// </summary>
        LogOnFailure,
        /// <summary>
        /// No attribute here, so there is no bound display text for this state.
        /// </summary>
        RegexFailure,
        /// <summary>
        /// 登录进入短信再次验证流程
        /// </summary>
        SmsValidate,
        /// <summary>
        /// 短信验证失败
        /// </summary>
        SmsValidateError,
        /// <summary>
        /// 进入问答验证流程
        /// </summary>
        SVQuestion,
        /// <summary>
        /// 问答验证错误
        /// </summary>
        SVQuestionError,
        /// <summary>
        /// Web访问异常
        /// </summary>
        WebException,
        /// <summary>
        /// 用户取消了登录
        /// </summary>
        UserCancle,
        /// <summary>
        /// 用户取消了登录,不登录
        /// </summary>
        UserCancleDisLogin,
    }
}
