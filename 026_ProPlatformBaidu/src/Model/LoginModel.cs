using Pro.PlatformBaidu.Enum;

namespace Pro.PlatformBaidu.Model
{
    /// <summary>
    /// 登录数据：一次登录的全部输入（与 IBaiduAPILogin / IBaiduFengChaoLogin 各重载的参数相同）及其结果状态
    /// </summary>
    public class LoginModel
    {
        public string AccountName { get; set; }
        public string Password { get; set; }
        public string Token { get; set; }
        public ELoginType LoginType { get; set; }
        public bool IsChangeAccountName { get; set; }
        public string Phone { get; set; }
        public int QuestionID { get; set; }
        public string Question { get; set; }
        public LogonState State { get; set; }
    }
}
