using Pro.Common;

namespace Pro.PlatformSogou
{
    /// <summary>
    /// Values are numbered explicitly, so stored or cast numbers keep their meaning. Do not
    /// renumber them.
    /// </summary>
    public enum ELoginType
    {
        /// <summary>
        /// None (0) is also the value of any unset ELoginType field.
        /// </summary>
        None=0,
        AutoLoginShowDisplay=1,
        AutoLoginNoneDisplay=2
    }

    /// <summary>
    /// 输入框显示方式
    /// </summary>
    public enum LogonDisplayType
    {
        /// <summary>
        /// ImageCode is 0, the value of an unset field of this type.
        /// </summary>
        ImageCode,
        MessageCode,
        Question   
    }

    /// <summary>
    /// 登录返回状态枚举类
    /// </summary>
    public enum LogonState
    {
        /// <summary>
        /// 默认请注册
        /// </summary>
        None,
        /// <summary>
        /// 搜狗API登录成功
        /// </summary>
        Success,
        /// <summary>
        /// 重新获取Token
        /// </summary>
        REFresh,
        /// <summary>
        /// 搜狗API登录失败 和获取Token失败(Token后面登陆会报错)
        /// </summary>
        Failure,
        /// <summary>
        /// 用户Token错误
        /// </summary>
        [AttachBinderDataAttribute("Token错误")]
        TokenError,
        /// <summary>
        /// 验证码错误
        /// </summary>
        [AttachBinderDataAttribute("验证码错误")]
        ImageCodeError,
        /// <summary>
        /// 用户名密码错误
        /// </summary>
        [AttachBinderDataAttribute("用户名密码错误")]
        AccountError,
        /// <summary>
        /// 用户未登录
        /// </summary>
        [AttachBinderDataAttribute("用户未登录")]
        UserNotAuth,
        /// <summary>
        /// 搜狗Api登录失败
        /// </summary>
        LogOnFailure,
        /// <summary>
        /// 匹配Token失败
        /// </summary>
        RegexFailure,
        /// <summary>
        /// 短信验证
        /// </summary>
        SmsValidate,
        /// <summary>
        /// 短信验证码错误
        /// </summary>
        SmsValidateError,
        /// <summary>
        /// 安全问题验证 
        /// </summary>
        SVQuestion,
        /// <summary>
        /// 安全问题错误
        /// </summary>
        SVQuestionError,
        /// <summary>
        /// 网络异常
        /// </summary>
        WebException,
        /// <summary>
        /// 用户取消登录(被动弹窗)
        /// </summary>
        UserCancle,
        /// <summary>
        /// 用户取消登录(被动弹窗&掉线)
        /// </summary>
        UserCancleDisLogin
    }

    /// <summary>
    /// 发送短信并验证状态
    /// </summary>
    public enum SMSState
    {
        /// <summary>
        /// None is 0, so an unassigned SMSState reads as None rather than as any send or verify
        /// outcome.
        /// </summary>
        None,
        MobileSMSFail,
        cancel,
        SMSFail,
        SMSSuccess,
        cancelDislogin
    }
}
