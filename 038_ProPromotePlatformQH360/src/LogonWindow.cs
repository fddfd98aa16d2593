using System.Net;
using System.Windows;
using System.Windows.Controls;

namespace Pro.PromotePlatformQH360
{
    /// <summary>
    /// 推广账户登录的弹窗（360、百度）：输入账户名与密码；账户名只在可更换账户时可改。
    /// </summary>
    internal class LogonWindow : Window
    {
        private readonly TextBox nameBox = new TextBox() { MinWidth = 200, Margin = new Thickness(4) };
        private readonly PasswordBox passwordBox = new PasswordBox() { MinWidth = 200, Margin = new Thickness(4) };

        private LogonWindow(string title, NetworkCredential typed, bool isChange)
        {
            Title = title;
            SizeToContent = SizeToContent.WidthAndHeight;
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            ResizeMode = ResizeMode.NoResize;
            nameBox.Text = typed.UserName;
            nameBox.IsEnabled = isChange;
            passwordBox.Password = typed.Password;
            StackPanel panel = new StackPanel() { Margin = new Thickness(12) };
            panel.Children.Add(new TextBlock() { Text = "账户名：", Margin = new Thickness(4) });
            panel.Children.Add(nameBox);
            panel.Children.Add(new TextBlock() { Text = "密码：", Margin = new Thickness(4) });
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
        /// Shows the window on the UI thread and writes the name and password typed into typed;
        /// false when the window was cancelled.
        /// </summary>
        public static bool Ask(string title, NetworkCredential typed, bool isChange)
        {
            bool ok = false;
            Application app = Application.Current;
            if (app == null)
            {
                return false;
            }
            app.Dispatcher.Invoke(() =>
            {
                LogonWindow window = new LogonWindow(title, typed, isChange);
                if (window.ShowDialog() == true)
                {
                    typed.UserName = window.nameBox.Text.Trim();
                    typed.Password = window.passwordBox.Password;
                    ok = true;
                }
            });
            return ok;
        }
    }
}
