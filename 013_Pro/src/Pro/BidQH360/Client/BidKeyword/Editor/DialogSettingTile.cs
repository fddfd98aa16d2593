using System.Windows;
using System.Windows.Controls;
using Pro.Bidding.Model.Common;
using Pro.BidQH360.Client.ExControls.Windows;

namespace Pro.BidQH360.Client.BidKeyword.Editor
{
    /// <summary>
    /// 编辑器设置：告知账户的编辑器设置（下载的设置文件与其日期）已取到，关闭后页面重新查询。
    /// </summary>
    public class DialogSettingTile : PopupWindow
    {
        public DialogSettingTile(MBidAccount account, string editorSettingPath, string downDate)
        {
            Title = "编辑器设置";
            SizeToContent = SizeToContent.WidthAndHeight;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            StackPanel panel = new StackPanel { Margin = new Thickness(20), MaxWidth = 460 };
            panel.Children.Add(new TextBlock { Text = "账户：" + (account == null ? string.Empty : account.AccountName), Margin = new Thickness(0, 0, 0, 6) });
            panel.Children.Add(new TextBlock { Text = "设置下载日期：" + downDate, Margin = new Thickness(0, 0, 0, 6) });
            panel.Children.Add(new TextBlock { Text = "设置文件：" + editorSettingPath, TextWrapping = TextWrapping.Wrap });
            Button ok = new Button { Content = "确定", Width = 80, Margin = new Thickness(0, 12, 0, 0), HorizontalAlignment = HorizontalAlignment.Right, IsDefault = true };
            ok.Click += (s, e) => DialogResult = true;
            panel.Children.Add(ok);
            Content = panel;
        }
    }
}
