using System;
using System.Windows;
using System.Windows.Controls;

namespace Pro.BidQH360.Client.BidKeyword.Editor
{
    /// <summary>
    /// 竞价页的小对话框的布局：上面一列内容，下面一行提示与“确定”“取消”按钮。
    /// </summary>
    internal static class DialogLayout
    {
        /// <summary>
        /// 把内容放进窗口；“确定”调用 onOk（返回 true 时以 DialogResult = true 关闭），“取消”以 false 关闭。
        /// 返回显示错误提示的文字。
        /// </summary>
        internal static TextBlock Build(Window window, string title, Func<bool> onOk, params UIElement[] rows)
        {
            window.Title = title;
            StackPanel panel = new StackPanel { Margin = new Thickness(20), MinWidth = 320 };
            foreach (UIElement row in rows) panel.Children.Add(row);
            TextBlock error = new TextBlock { Foreground = System.Windows.Media.Brushes.Red, Margin = new Thickness(0, 8, 0, 0), TextWrapping = TextWrapping.Wrap };
            panel.Children.Add(error);
            StackPanel buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right, Margin = new Thickness(0, 10, 0, 0) };
            Button ok = new Button { Content = "确定", Width = 70, IsDefault = true };
            Button cancel = new Button { Content = "取消", Width = 70, Margin = new Thickness(10, 0, 0, 0), IsCancel = true };
            ok.Click += (s, e) =>
            {
                error.Text = string.Empty;
                if (onOk()) window.DialogResult = true;
            };
            cancel.Click += (s, e) => window.DialogResult = false;
            buttons.Children.Add(ok);
            buttons.Children.Add(cancel);
            panel.Children.Add(buttons);
            window.Content = panel;
            return error;
        }

        /// <summary>一行：左边文字，右边控件。</summary>
        internal static UIElement Row(string label, UIElement control)
        {
            DockPanel row = new DockPanel { Margin = new Thickness(0, 4, 0, 4) };
            TextBlock text = new TextBlock { Text = label, Width = 90, VerticalAlignment = VerticalAlignment.Center };
            DockPanel.SetDock(text, Dock.Left);
            row.Children.Add(text);
            row.Children.Add(control);
            return row;
        }
    }
}
