namespace Pro.Bidding.Enum
{
    /// <summary>
    /// Sign-in state of an account in speed bidding.
    /// </summary>
    public enum ESpeedAccountLoginStatus
    {
        Untested,
        未登录,
        登录中,
        尝试登录中,
        已经登录,
        LoginSucceeded,
        Succeed = LoginSucceeded,
        登录错误,
        LoginError,
        FalseLogin,
        FaleLogin = FalseLogin,
        NeedVerify,
        账户被暂停,
        HideAccountLoginIsExpired
    }
}
