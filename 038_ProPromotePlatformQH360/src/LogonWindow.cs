using System.Windows;
using System.Windows.Controls;

namespace Pro.PromotePlatformQH360
{
    /// <summary>
    /// 360账户重新登录的弹窗：显示账户名，输入密码。
    /// </summary>
    internal class LogonWindow : Window
    {
        private readonly PasswordBox passwordBox = new PasswordBox() { MinWidth = 200, Margin = new Thickness(4) };

        private LogonWindow(string accountName)
        {
            Title = "360账户登录";
            SizeToContent = SizeToContent.WidthAndHeight;
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            ResizeMode = ResizeMode.NoResize;
            StackPanel panel = new StackPanel() { Margin = new Thickness(12) };
            panel.Children.Add(new TextBlock() { Text = "账户 " + accountName + " 登录失效，请重新输入密码：", Margin = new Thickness(4) });
            panel.Children.Add(passwordBox);
            StackPanel buttons = new StackPanel() { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
            Button ok = new Button() { Content = "登录", IsDefault = true, MinWidth = 70, Margin = new Thickness(4) };
            ok.Click += (s, e) => DialogResult = true;
            buttons.Children.Add(ok);
            buttons.Children.Add(new Button() { Content = "取消", IsCancel = true, MinWidth = 70, Margin = new Thickness(4) });
            panel.Children.Add(buttons);
            Content = panel;
        }

        /// <summary>
        /// The password typed, or null when the window was cancelled.
        /// </summary>
        public static string AskPassword(string accountName)
        {
            string password = null;
            Application app = Application.Current;
            if (app == null)
            {
                return null;
            }
            app.Dispatcher.Invoke(() =>
            {
                LogonWindow window = new LogonWindow(accountName);
                if (window.ShowDialog() == true)
                {
                    password = window.passwordBox.Password;
                }
            });
            return password;
        }
    }
}
