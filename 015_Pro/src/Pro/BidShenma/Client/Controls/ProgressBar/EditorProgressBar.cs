using System;
using System.Windows;
using System.Windows.Controls;
using Pro.Bidding.Common;
using Pro.BidShenma.Client.ExControls.Windows;

namespace Pro.BidShenma.Client.Controls.ProgressBar
{
    /// <summary>
    /// 编辑进度：显示一个任务命令的进度，命令完成时关闭；在 delay 毫秒内就完成的命令不让窗口露出来。
    /// showCancel 为 true 时多一个取消按钮（取消命令）；null 或 false 时没有。
    /// </summary>
    public class EditorProgressBar : PopupWindow
    {
        private readonly System.Windows.Controls.ProgressBar bar = new System.Windows.Controls.ProgressBar { Width = 360, Height = 18, Margin = new Thickness(0, 8, 0, 0) };
        private readonly TextBlock text = new TextBlock { TextWrapping = TextWrapping.Wrap, Width = 360 };

        public EditorProgressBar(TaskCommand command, int delay = 500, bool? showCancel = null)
        {
            Title = command.Name;
            StackPanel panel = new StackPanel { Margin = new Thickness(16) };
            panel.Children.Add(text);
            panel.Children.Add(bar);
            if (showCancel == true)
            {
                Button cancel = new Button { Content = "取消", Width = 80, Margin = new Thickness(0, 10, 0, 0), HorizontalAlignment = HorizontalAlignment.Right };
                cancel.Click += (s, e) => command.Cancel();
                panel.Children.Add(cancel);
            }
            Content = panel;
            Opacity = 0;
            command.Reported += OnReported;
            command.Complated += OnComplated;
            Loaded += (s, e) =>
            {
                if (command.IsComplate) { Close(); return; }
                var timer = new System.Windows.Threading.DispatcherTimer { Interval = TimeSpan.FromMilliseconds(Math.Max(delay, 0)) };
                timer.Tick += (ts, te) => { timer.Stop(); Opacity = 1; };
                timer.Start();
            };
            Closed += (s, e) =>
            {
                command.Reported -= OnReported;
                command.Complated -= OnComplated;
            };
        }

        private void OnReported(TaskCommand command)
        {
            Dispatcher.BeginInvoke(new Action(() =>
            {
                text.Text = command.ReportText;
                bar.Maximum = command.TotalValue > 0 ? command.TotalValue : 1;
                bar.Value = command.TotalValue > 0 ? command.CurrentValue : 0;
            }));
        }

        private void OnComplated(TaskCommand command)
        {
            Dispatcher.BeginInvoke(new Action(() => { if (IsLoaded) Close(); }));
        }
    }
}
