using System.Windows;
using System.Windows.Controls;
using Pro.Bidding.BidEnum;

namespace Pro.BidShenma.Client.BidSystem
{
    /// <summary>
    /// 权限提示：告诉用户缺少哪一项权限（或已达上限），正文由前缀、说明与后缀三段组成，点“我知道了”关闭。
    /// </summary>
    public class SystemRightTip : Window
    {
        public TextBlock TextBlock_DescPre { get; } = new TextBlock { TextWrapping = TextWrapping.Wrap };

        public TextBlock TextBlock_Desc { get; } = new TextBlock { TextWrapping = TextWrapping.Wrap };

        public TextBlock TextBlock_DescEnd { get; } = new TextBlock { TextWrapping = TextWrapping.Wrap };

        /// <summary>缺少的权限。</summary>
        public ERightType RightType { get; }

        public SystemRightTip(ERightType rightType, string desc = null)
        {
            RightType = rightType;
            Title = "权限提示";
            Width = 360;
            SizeToContent = SizeToContent.Height;
            ResizeMode = ResizeMode.NoResize;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            TextBlock_DescPre.Text = rightType.ToString();
            TextBlock_Desc.Text = desc ?? string.Empty;

            var ok = new Button { Content = "我知道了", IsDefault = true, IsCancel = true, MinWidth = 80, Margin = new Thickness(0, 12, 0, 0), HorizontalAlignment = HorizontalAlignment.Right };
            ok.Click += (sender, e) => Close();
            var panel = new StackPanel { Margin = new Thickness(16) };
            panel.Children.Add(TextBlock_DescPre);
            panel.Children.Add(TextBlock_Desc);
            panel.Children.Add(TextBlock_DescEnd);
            panel.Children.Add(ok);
            Content = panel;
        }
    }
}
