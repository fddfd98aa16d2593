using System;
using System.Windows;
using System.Windows.Controls;
using Pro.Bidding.Common;
using Pro.BidQH360.Client.ExControls.Windows;

namespace Pro.BidQH360.Client.Controls.ProgressBar
{
    /// <summary>
    /// 编辑进度: shows a task command's progress and closes when the command completes; a command
    /// that completes within the delay (ms) closes it before it is seen. With showCancel true it
    /// also has a cancel button (cancels the command); null or false, none.
    /// </summary>
    public class EditorProgressBar : PopupWindow
    {
        private readonly TaskCommand command;
        private readonly System.Windows.Controls.ProgressBar bar = new System.Windows.Controls.ProgressBar { Width = 360, Height = 18, Margin = new Thickness(0, 8, 0, 0) };
        private readonly TextBlock text = new TextBlock { TextWrapping = TextWrapping.Wrap, Width = 360 };

        public EditorProgressBar(TaskCommand command, int delay = 500, bool? showCancel = null)
        {
            this.command = command;
            Title = command.Name;
            StackPanel panel = new StackPanel { Margin = new Thickness(16), Children = { text, bar } };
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

        private void OnReported(TaskCommand c)
        {
            Dispatcher.BeginInvoke(new Action(() =>
            {
                text.Text = c.ReportText;
                bar.Maximum = c.TotalValue > 0 ? c.TotalValue : 1;
                bar.Value = c.TotalValue > 0 ? c.CurrentValue : 0;
            }));
        }

        private void OnComplated(TaskCommand c)
        {
            Dispatcher.BeginInvoke(new Action(() => { if (IsLoaded) Close(); }));
        }
    }
}
