namespace Pro.PlatformSogou
{
    /// <summary>
    /// 登录回调：登录成功后交给调用方处理；返回值小于 0 表示调用方拒绝这个账户（如账户已被别人加入），
    /// user 为调用方给出的结果。
    /// </summary>
    public delegate int LoginCallBackDelegate(LoginModel model, out object user);

    /// <summary>
    /// 登录成功后的回调；返回值小于 0 表示调用方拒绝这个账户。
    /// </summary>
    public delegate int LoginCallBackHandler(LoginModel model);

    /// <summary>
    /// 一次搜狗账户登录的请求与结果：登录名和密码、登录方式，以及登录后平台给出的账户信息和状态。
    /// </summary>
    public class LoginModel
    {
        public LogonState State { get; set; }

        public ELoginType LoginType { get; set; }

        public string AccountName { get; set; }

        public string LoginName { get; set; }

        public string AccountPassword { get; set; }

        public long AccountID { get; set; }

        /// <summary>
        /// 账户状态：1 正常，2 余额为零或为负。
        /// </summary>
        public int AccountState { get; set; }

        public double Cost { get; set; }

        public double Balance { get; set; }

        /// <summary>
        /// 登录窗口里能否改账户名。
        /// </summary>
        public bool IsCanChangeName { get; set; }

        public LoginCallBackDelegate LoginCallBack { get; set; }

        public LoginCallBackHandler CallBackHandler { get; set; }

        public LoginModel()
        {
            IsCanChangeName = true;
        }
    }
}
