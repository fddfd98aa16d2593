

namespace Pro.PlatformSogou
{
	/// <summary>
	/// 声明方式必须为 public interface
	/// ISogouPlatform 名字 为指定接口
	/// </summary>
	public interface ISogouPlatformLogin
	{
        LoginModel LoginPlatform(string AccountName, string Password, bool ischangeAccountname = false);
		
        LoginModel LoginPlatform(string AccountName, string Password, ELoginType loginType, bool ischangeAccountname = false);

        /// <summary>
        /// This overload also takes a phone number for SMS-verified sign-in.
        /// </summary>
        LoginModel LoginPlatform(string AccountName, string Password, ELoginType loginType, string Phone, bool ischangeAccountname = false);
		/// <summary>
		/// The name is spelled LoginPlatfrom; implementers must match it exactly.
		/// </summary>
		LoginModel LoginPlatfrom(LoginModel loginModel);
	}

    public enum ELoginType
    {
        /// <summary>
        /// No automatic verification mode.
        /// </summary>
        None,
        /// <summary>
        /// 登录过程中 弹框显示需要的验证形式，自动输入短信验证码
        /// </summary>
        AutoLoginShowDisplay,
        /// <summary>
        ///  登录过程中 不弹框显示需要的验证形式，自动输入短信验证码
        /// </summary>
        AutoLoginNoneDisplay
    }
}
