using System.Windows;
using System.Windows.Controls;
using Pro.BidQH360.Client.ExControls.Windows;

namespace Pro.BidQH360.Client.BidKeyword.Editor
{
    /// <summary>
    /// 提示窗：一段说明文字与“知道了”按钮。
    /// </summary>
    public class PopWindow : PopupWindow
    {
        public PopWindow(string message)
        {
            Title = "提示";
            SizeToContent = SizeToContent.WidthAndHeight;
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            StackPanel panel = new StackPanel { Margin = new Thickness(20), MaxWidth = 420 };
            panel.Children.Add(new TextBlock { Text = message ?? string.Empty, TextWrapping = TextWrapping.Wrap });
            Button ok = new Button { Content = "知道了", Width = 80, Margin = new Thickness(0, 12, 0, 0), HorizontalAlignment = HorizontalAlignment.Right, IsDefault = true };
            ok.Click += (s, e) => DialogResult = true;
            panel.Children.Add(ok);
            Content = panel;
        }
    }
}
