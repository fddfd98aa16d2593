namespace Pro.BidSogou.AccountManager.AccountHandler
{
    /// <summary>
    /// The values run from 0 in order, so Failure is 0 and the default of an unset field.
    /// </summary>
    public enum ResultStaus
    {
        Failure,
        Succeed,
        UserCancle,

        APIFailed, //API调用失败

        UpdateProserverErro,//账户归属云端推广助手

        AccountAddLimit,//账户添加上限

        MultipleLoginError,//代理账户已在别处登录

        AccError,//账户与代理信息不匹配

        // The names the client's login callback gives the first two.
        LoginFaild = Failure,
        LoginSuccess = Succeed,
        Success = Succeed,

        // The 360 client's agent-account add also names these (numbered apart from the ones above).
        DBExits = 20,//账户已存在
        AccTokenInvalid = 21,//账户或密码不存在
    }
}
