namespace Pro.PromotePlatformSogou
{
    public enum EState
    {
        /// <summary>
        /// 未设置
        /// </summary>
        None,
        /// <summary>
        /// 取消设置
        /// </summary>
        Cancel,

        /// <summary>
		/// 设置成功
		/// </summary>
		Succeed,

        /// <summary>
        /// 设置失败
        /// </summary>
        Fail,

        /// <summary>
        /// 登录出错而未完成（桌面账户管理的叫法，与取消同样处理）
        /// </summary>
        Error = Cancel,

        /// <summary>
        /// 用户名或密码不对（桌面账户管理的叫法）
        /// </summary>
        NotCache = Fail
    }

    /// <summary>
    /// Written to WindowLogonResult.logon_State before the window closes; Failure leaves it open
    /// for another try.
    /// </summary>
    public enum LogonState
    {
        /// <summary>
        /// 登录失败
        /// </summary>
        Failure,

        /// <summary>
        /// 登录成功
        /// </summary>
        Success,

        /// <summary>
        /// 取消登录
        /// </summary>
        Cancel,

        /// <summary>
        /// 手机登录
        /// </summary>
        PhoneLogin,

        Succeed = Success
    }
    /// <summary>
    /// Two sets of success and failure names exist side by side; only the shown values can be
    /// relied on.
    /// </summary>
    public enum SMSState
    {
        /// <summary>
        /// 手机验证码成功状态
        /// </summary>
        MobileSMSSuccess,

        /// <summary>
        /// 手机验证码失败状态
        /// </summary>
        MobileSMSFail,
        cancel,
        SMSFail,
        SMSSuccess
    }
}
