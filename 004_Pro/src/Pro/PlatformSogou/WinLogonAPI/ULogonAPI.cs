using System.Windows;
using System.Windows.Controls;

namespace Pro.PlatformSogou.WinLogonAPI
{
    /// <summary>
    /// 搜狗账户登录表单：账户名、密码、错误提示、登录/取消按钮和“追号”链接。
    /// </summary>
    public class ULogonAPI : UserControl
    {
        public readonly TextBox TextBox_Name = new TextBox { MinWidth = 200, Margin = new Thickness(4) };
        public readonly PasswordBox TextBox_Password = new PasswordBox { MinWidth = 200, Margin = new Thickness(4) };
        public readonly Label Label_Error = new Label();
        public readonly Button Button_AddLink = new Button { Content = "追号", Visibility = Visibility.Collapsed, Margin = new Thickness(4) };
        private readonly Button buttonLogin = new Button { Content = "登录", MinWidth = 80, Margin = new Thickness(4) };
        private readonly Button buttonCancel = new Button { Content = "取消", MinWidth = 80, Margin = new Thickness(4) };

        public event RoutedEventHandler Button_LoginUser_Click;
        public event RoutedEventHandler Button_CancelUser_Click;

        public ULogonAPI()
        {
            StackPanel panel = new StackPanel { Margin = new Thickness(12) };
            panel.Children.Add(new Label { Content = "账户名" });
            panel.Children.Add(TextBox_Name);
            panel.Children.Add(new Label { Content = "密码" });
            panel.Children.Add(TextBox_Password);
            panel.Children.Add(Label_Error);
            StackPanel buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
            buttons.Children.Add(Button_AddLink);
            buttons.Children.Add(buttonLogin);
            buttons.Children.Add(buttonCancel);
            panel.Children.Add(buttons);
            Content = panel;
            buttonLogin.Click += (s, e) => { if (Button_LoginUser_Click != null) Button_LoginUser_Click(s, e); };
            buttonCancel.Click += (s, e) => { if (Button_CancelUser_Click != null) Button_CancelUser_Click(s, e); };
        }

        public string AccountName
        {
            get { return TextBox_Name.Text; }
            set { TextBox_Name.Text = value; }
        }

        public string Password
        {
            get { return TextBox_Password.Password; }
            set { TextBox_Password.Password = value; }
        }

        public string ErrorMeeeage
        {
            get { return Label_Error.Content as string; }
            set { Label_Error.Content = value; }
        }

        /// <summary>
        /// 登录进行中时锁住表单。
        /// </summary>
        public void LogoningWait(bool waiting)
        {
            Dispatcher.Invoke(() =>
            {
                IsEnabled = !waiting;
                if (waiting) ErrorMeeeage = "正在登录…";
            });
        }
    }
}
