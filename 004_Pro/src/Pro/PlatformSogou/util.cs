using System.Security.Cryptography;

using Pro.Common;

namespace Pro.PlatformSogou
{
	/// <summary>
	/// The AttachBinderData values give display text for the error states that carry them.
	/// </summary>
	public enum LogonState
	{
        None , // 网络异常
        Success ,// 登录成功
        REFresh,//刷新
        Failure , // 未能登录，由于网络问题和其他原因
        [AttachBinderData("Token错误")]
        TokenError ,// token 错误，虽然可能是本地化错误
        [AttachBinderData("验证码错误")]
        ImageCodeError ,// 输入的验证码错误
        [AttachBinderData("用户名密码错误")]
        AccountError ,// 用户名密码错误

        LogOnFailure , //未知失败 如果失败的话
        RegexFailure , //format 失败

        /// <summary>
        /// SmsValidate and SVQuestion are intermediate states that ask for another step, not final
        /// failures.
        /// </summary>
        SmsValidate ,// 需要 短信验证
        SmsValidateError , // 短信验证码错误

        SVQuestion ,
        SVQuestionError ,// 密保问题错误

        WebException,//web异常

        UserCancle,//用户取消

        /// <summary>
        /// Unlike UserCancle, this also tells the caller not to sign in again.
        /// </summary>
        UserCancleDisLogin//用户取消不在登录

    }

    public enum LogonDisplayType
    {
        ImageCode,
        MessageCode,
        Question
    }

    /// <summary>
    /// 手机验证码验证状态
    /// </summary>
    public enum SMSState
    {
        None,//未知
        MobileSMSFail,//手机验证码错误
        cancel,//取消验证
        SMSFail,//短信错误
        SMSSuccess,//短信成功
        /// <summary>
        /// Matches LogonState.UserCancleDisLogin: cancelled and sign-in is not retried.
        /// </summary>
        cancelDislogin//取消验证且不在登录
    }
 
}
