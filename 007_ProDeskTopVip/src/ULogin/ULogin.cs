using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Pro.DeskTopVip.ULogin
{
    /// <summary>
    /// The sign-in panel: user name, password, picture code and "remember the password"; it
    /// starts with the last user who signed in here (MyUserManager).
    /// </summary>
    public class ULogin : UPanel
    {
        public event RoutedEventHandler Button_Login_Click;
        public event RoutedEventHandler Button_Register_Click;
        public event RoutedEventHandler Button_PBReset_Click;
        public event MouseButtonEventHandler Label_MouseLeftButtonDown;

        private readonly TextBox userName;
        private readonly PasswordBox password;
        private readonly TextBox imageCode;
        private readonly Image picture;
        private readonly CheckBox rememberPB = new CheckBox { Content = "记住密码" };
        private readonly TextBlock codeError;
        private readonly Button login;
        private readonly Button register;
        private readonly Button reset;

        public ULogin()
            : base("用户登录")
        {
            userName = AddTextBox("邮箱/手机");
            password = AddPasswordBox("密码");
            imageCode = AddImageCode(out picture);
            Panel.Children.Add(rememberPB);
            codeError = AddError();
            login = AddButton("登录");
            register = AddButton("注册");
            reset = AddButton("找回密码");
        }

        public override void RegEvent()
        {
            login.Click += (s, e) => { if (Button_Login_Click != null) Button_Login_Click(s, e); };
            register.Click += (s, e) => { if (Button_Register_Click != null) Button_Register_Click(s, e); };
            reset.Click += (s, e) => { if (Button_PBReset_Click != null) Button_PBReset_Click(s, e); };
            picture.MouseLeftButtonDown += (s, e) => { if (Label_MouseLeftButtonDown != null) Label_MouseLeftButtonDown(s, e); };
        }

        public string UserName
        {
            get { return userName.Text.Trim(); }
            set { userName.Text = value; }
        }

        public string Password
        {
            get { return password.Password; }
            set { password.Password = value; }
        }

        public string ImageCode
        {
            get { return imageCode.Text.Trim(); }
            set { imageCode.Text = value; }
        }

        public string CodeError
        {
            set { codeError.Text = value; }
        }

        public bool RememberPB
        {
            get { return rememberPB.IsChecked == true; }
        }

        public void SetImageSource(ImageSource source)
        {
            picture.Source = source;
        }

        /// <summary>
        /// Fills in the last user who signed in here, with the password if it was kept.
        /// </summary>
        public void SetUserInfo()
        {
            LoginUserInfo user = MyUserManager.UserList.FirstOrDefault();
            if (user == null)
                return;
            UserName = user.U;
            Password = user.R ? user.P : string.Empty;
            rememberPB.IsChecked = user.R;
        }

        /// <summary>
        /// While a sign-in runs, its button is off and says so.
        /// </summary>
        public void LogoningWait(bool wait)
        {
            login.IsEnabled = !wait;
            login.Content = wait ? "登录中..." : "登录";
        }
    }

    /// <summary>
    /// The user agreement, accepted before registering.
    /// </summary>
    public class UAgreement : UPanel
    {
        public event RoutedEventHandler Button_OK_Click;
        public event RoutedEventHandler Button_Cancel_Click;

        private readonly Button ok;
        private readonly Button cancel;

        public UAgreement()
            : base("用户协议")
        {
            Panel.Children.Add(new TextBlock { Text = "注册即表示您同意本软件的用户服务协议。", TextWrapping = TextWrapping.Wrap });
            ok = AddButton("同意");
            cancel = AddButton("不同意");
        }

        public override void RegEvent()
        {
            ok.Click += (s, e) => { if (Button_OK_Click != null) Button_OK_Click(s, e); };
            cancel.Click += (s, e) => { if (Button_Cancel_Click != null) Button_Cancel_Click(s, e); };
        }
    }

    /// <summary>
    /// Registration: mail, mobile, the password twice and the picture code; each failure shows
    /// under its field.
    /// </summary>
    public class URegister : UPanel
    {
        public event RoutedEventHandler Button_Register_Click;
        public event RoutedEventHandler Button_Cancel_Click;
        public event MouseButtonEventHandler Label_MouseLeftButtonDown;

        private readonly TextBox mail;
        private readonly TextBlock mailError;
        private readonly TextBox mobile;
        private readonly TextBlock mobileError;
        private readonly PasswordBox password;
        private readonly PasswordBox password2;
        private readonly TextBox imageCode;
        private readonly Image picture;
        private readonly TextBlock codeError;
        private readonly TextBlock registerError;
        private readonly Button register;
        private readonly Button cancel;

        public URegister()
            : base("注册")
        {
            mail = AddTextBox("邮箱");
            mailError = AddError();
            mobile = AddTextBox("手机");
            mobileError = AddError();
            password = AddPasswordBox("密码");
            password2 = AddPasswordBox("确认密码");
            imageCode = AddImageCode(out picture);
            codeError = AddError();
            registerError = AddError();
            register = AddButton("注册");
            cancel = AddButton("返回");
        }

        public override void RegEvent()
        {
            register.Click += (s, e) =>
            {
                MailError = MobileError = CodeError = RegisterError = string.Empty;
                if (Password != Password2)
                {
                    RegisterError = "两次输入的密码不一致";
                    return;
                }
                if (Button_Register_Click != null) Button_Register_Click(s, e);
            };
            cancel.Click += (s, e) => { if (Button_Cancel_Click != null) Button_Cancel_Click(s, e); };
            picture.MouseLeftButtonDown += (s, e) => { if (Label_MouseLeftButtonDown != null) Label_MouseLeftButtonDown(s, e); };
        }

        public string Mail { get { return mail.Text.Trim(); } set { mail.Text = value; } }
        public string Mobile { get { return mobile.Text.Trim(); } set { mobile.Text = value; } }
        public string Password { get { return password.Password; } set { password.Password = value; } }
        public string Password2 { get { return password2.Password; } set { password2.Password = value; } }
        public string ImageCode { get { return imageCode.Text.Trim(); } set { imageCode.Text = value; } }
        public string MailError { set { mailError.Text = value; } }
        public string MobileError { set { mobileError.Text = value; } }
        public string CodeError { set { codeError.Text = value; } }
        public string RegisterError { set { registerError.Text = value; } }

        public void SetImageSource(ImageSource source)
        {
            picture.Source = source;
        }
    }

    /// <summary>
    /// Shown once a registration succeeded.
    /// </summary>
    public class URegComplete : UPanel
    {
        public event RoutedEventHandler Button_Login_Click;

        private readonly Button login;

        public URegComplete()
            : base("注册成功")
        {
            login = AddButton("立即登录");
        }

        public override void RegEvent()
        {
            login.Click += (s, e) => { if (Button_Login_Click != null) Button_Login_Click(s, e); };
        }
    }

    /// <summary>
    /// Finding the password, step 1: the account's mail and mobile and the picture code.
    /// </summary>
    public class UPBResetStep1 : UPanel
    {
        public event RoutedEventHandler Button_Reset_Click;
        public event RoutedEventHandler Button_Return_Click;
        public event RoutedEventHandler Button_Register_Click;
        public event MouseButtonEventHandler Label_MouseLeftButtonDown;

        private readonly TextBox mail;
        private readonly TextBlock mailError;
        private readonly TextBox mobile;
        private readonly TextBox imageCodes;
        private readonly Image picture;
        private readonly TextBlock codeError;
        private readonly Button reset;
        private readonly Button back;
        private readonly Button register;

        public UPBResetStep1()
            : base("找回密码")
        {
            mail = AddTextBox("邮箱");
            mailError = AddError();
            mobile = AddTextBox("手机");
            imageCodes = AddImageCode(out picture);
            codeError = AddError();
            reset = AddButton("下一步");
            back = AddButton("返回");
            register = AddButton("注册");
        }

        public override void RegEvent()
        {
            reset.Click += (s, e) => { MailError = CodeError = string.Empty; if (Button_Reset_Click != null) Button_Reset_Click(s, e); };
            back.Click += (s, e) => { if (Button_Return_Click != null) Button_Return_Click(s, e); };
            register.Click += (s, e) => { if (Button_Register_Click != null) Button_Register_Click(s, e); };
            picture.MouseLeftButtonDown += (s, e) => { if (Label_MouseLeftButtonDown != null) Label_MouseLeftButtonDown(s, e); };
        }

        public string Mail { get { return mail.Text.Trim(); } set { mail.Text = value; } }
        public string Mobile { get { return mobile.Text.Trim(); } set { mobile.Text = value; } }
        public string ImageCodes { get { return imageCodes.Text.Trim(); } set { imageCodes.Text = value; } }
        public string MailError { set { mailError.Text = value; } }
        public string CodeError { set { codeError.Text = value; } }

        public void SetImageSource(ImageSource source)
        {
            picture.Source = source;
        }
    }

    /// <summary>
    /// Finding the password, step 2: the safety code sent by mail.
    /// </summary>
    public class UPBResetStep2 : UPanel
    {
        public event RoutedEventHandler Button_Next_Click;
        public event RoutedEventHandler Button_Return_Click;

        private readonly TextBox safeCode;
        private readonly TextBlock safeCodeError;
        private readonly Button next;
        private readonly Button back;

        public UPBResetStep2()
            : base("找回密码")
        {
            safeCode = AddTextBox("邮件中的安全码");
            safeCodeError = AddError();
            next = AddButton("下一步");
            back = AddButton("返回");
        }

        public override void RegEvent()
        {
            next.Click += (s, e) => { SafeCodeError = string.Empty; if (Button_Next_Click != null) Button_Next_Click(s, e); };
            back.Click += (s, e) => { if (Button_Return_Click != null) Button_Return_Click(s, e); };
        }

        public string SafeCode { get { return safeCode.Text.Trim(); } }
        public string SafeCodeError { set { safeCodeError.Text = value; } }
    }

    /// <summary>
    /// Finding the password, step 3: the new password.
    /// </summary>
    public class UPBResetStep3 : UPanel
    {
        public event RoutedEventHandler Button_Submit_Click;
        public event RoutedEventHandler Button_Return_Click;

        private readonly PasswordBox password;
        private readonly Button submit;
        private readonly Button back;

        public UPBResetStep3()
            : base("设置新密码")
        {
            password = AddPasswordBox("新密码");
            submit = AddButton("提交");
            back = AddButton("返回");
        }

        public override void RegEvent()
        {
            submit.Click += (s, e) => { if (Button_Submit_Click != null) Button_Submit_Click(s, e); };
            back.Click += (s, e) => { if (Button_Return_Click != null) Button_Return_Click(s, e); };
        }

        public string Password { get { return password.Password; } }
    }

    /// <summary>
    /// Finding the password, done.
    /// </summary>
    public class UPBResetStep4 : UPanel
    {
        public event RoutedEventHandler Button_Return_Click;

        private readonly Button back;

        public UPBResetStep4()
            : base("密码已重置")
        {
            back = AddButton("返回登录");
        }

        public override void RegEvent()
        {
            back.Click += (s, e) => { if (Button_Return_Click != null) Button_Return_Click(s, e); };
        }
    }
}
