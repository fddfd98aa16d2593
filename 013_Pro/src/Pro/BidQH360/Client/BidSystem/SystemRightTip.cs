using System.Windows;
using System.Windows.Controls;
using Pro.Bidding.BidEnum;

namespace Pro.BidQH360.Client.BidSystem
{
    /// <summary>
    /// 权限提示：告诉用户缺少哪一项权限（或已达上限），正文由前缀、说明与后缀三段组成，下方为建议与操作按钮（默认“我知道了”，点击关闭）。
    /// </summary>
    public class SystemRightTip : Window
    {
        public TextBlock TextBlock_DescPre { get; } = new TextBlock { TextWrapping = TextWrapping.Wrap };

        public TextBlock TextBlock_Desc { get; } = new TextBlock { TextWrapping = TextWrapping.Wrap };

        public TextBlock TextBlock_DescEnd { get; } = new TextBlock { TextWrapping = TextWrapping.Wrap };

        /// <summary>建议（如客服电话）。</summary>
        public Label Label_TsQ { get; } = new Label();

        /// <summary>操作按钮：关闭提示。</summary>
        public Button Button_TsExe { get; } = new Button { Content = "我知道了", IsDefault = true, IsCancel = true, MinWidth = 80, Margin = new Thickness(0, 12, 0, 0), HorizontalAlignment = HorizontalAlignment.Right };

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

            Button_TsExe.Click += (sender, e) => Close();
            var panel = new StackPanel { Margin = new Thickness(16) };
            panel.Children.Add(TextBlock_DescPre);
            panel.Children.Add(TextBlock_Desc);
            panel.Children.Add(TextBlock_DescEnd);
            panel.Children.Add(Label_TsQ);
            panel.Children.Add(Button_TsExe);
            Content = panel;
        }
    }
}
