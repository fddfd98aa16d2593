using System.Collections.Generic;
using System.Windows;
using Pro.Common;
using Pro.Model.ProConfig;
using Pro.ProBiddingAd.Baidu.Common;
using Pro.ProjectInterfaces;

namespace Pro.ProBiddingAd.Baidu.Control
{
    /// <summary>
    /// 添加（或重新登录）调价加速账户：用百度 API 验证账户与密码，
    /// 成功时 isLoginSucess 为真，AcountJeson 为该账户（密码已加密保存）。
    /// </summary>
    public partial class AddSpeedAccount : FixedWindow
    {
        private readonly Dictionary<long, string> existAccounts;

        public bool isLoginSucess = false;

        public MBAcountAddOfJeson AcountJeson { get; private set; }

        public AddSpeedAccount(Dictionary<long, string> existAccounts)
        {
            InitializeComponent();
            this.existAccounts = existAccounts;
            Button_Save.Click += Button_Save_Click;
            Button_Cancle.Click += (s, e) => Close();
        }

        private void Button_Save_Click(object sender, RoutedEventArgs e)
        {
            string name = TextBox_AccountName.Text.Trim();
            string password = TextBox_Pass.Password;
            if (string.IsNullOrEmpty(name) || string.IsNullOrEmpty(password))
            {
                TextBlock_Message.Text = "请输入账户和密码";
                return;
            }
            MBAcountAddOfJeson jeson = new MBAcountAddOfJeson() { AccountName = name, Password = password };
            long accountId;
            if (!BidAddacountConfig.ValidAccount(jeson, out accountId))
            {
                TextBlock_Message.Text = "账户或密码错误";
                return;
            }
            if (existAccounts.ContainsKey(accountId))
            {
                TextBlock_Message.Text = "该账户已是加速账户";
                return;
            }
            jeson.AccountID = accountId;
            jeson.Password = MyEncryptor.Local.MyEncryption(password);
            AcountJeson = jeson;
            isLoginSucess = true;
            Close();
        }
    }
}
