using System;
using System.Windows;
using System.Windows.Controls;
using Pro.BidQH360.Client.ExControls.Windows;

namespace Pro.BidQH360.Client.BidSystem
{
    /// <summary>
    /// 设置窗口的布局：标题、一列“标签 + 输入”的行、错误提示和“确定/取消”；确定时调用 save，返回 true 才关闭。
    /// </summary>
    internal static class SettingsDialog
    {
        public static TextBlock Build(PopupWindow window, string title, Func<bool> save, params (string Label, FrameworkElement Input)[] rows)
        {
            window.Title = title;
            window.SizeToContent = SizeToContent.WidthAndHeight;
            window.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            Grid grid = new Grid { Margin = new Thickness(16) };
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            grid.ColumnDefinitions.Add(new ColumnDefinition { MinWidth = 200 });
            foreach (var row in rows)
            {
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                int index = grid.RowDefinitions.Count - 1;
                TextBlock label = new TextBlock { Text = row.Label, VerticalAlignment = VerticalAlignment.Center, Margin = new Thickness(0, 4, 8, 4) };
                row.Input.Margin = new Thickness(0, 4, 0, 4);
                Grid.SetRow(label, index);
                Grid.SetRow(row.Input, index);
                Grid.SetColumn(row.Input, 1);
                grid.Children.Add(label);
                grid.Children.Add(row.Input);
            }
            TextBlock error = new TextBlock { Foreground = System.Windows.Media.Brushes.Red, TextWrapping = TextWrapping.Wrap };
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            Grid.SetRow(error, grid.RowDefinitions.Count - 1);
            Grid.SetColumnSpan(error, 2);
            grid.Children.Add(error);

            StackPanel buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
            Button ok = new Button { Content = "确定", Width = 80, Margin = new Thickness(4), IsDefault = true };
            ok.Click += (s, e) => { error.Text = string.Empty; if (save()) window.DialogResult = true; };
            Button cancel = new Button { Content = "取消", Width = 80, Margin = new Thickness(4), IsCancel = true };
            buttons.Children.Add(ok);
            buttons.Children.Add(cancel);
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            Grid.SetRow(buttons, grid.RowDefinitions.Count - 1);
            Grid.SetColumnSpan(buttons, 2);
            grid.Children.Add(buttons);
            window.Content = grid;
            return error;
        }
    }
}
