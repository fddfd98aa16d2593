using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace MelriRio.Progress.ProgressHandler
{
    /// <summary>
    /// The modal window the progress dialogs share: a message, a bar and its percentage. Values
    /// may be set from any thread; the window shows the latest one every interval milliseconds
    /// (at once when the interval is not positive). The user cannot close it: it closes when its
    /// owner says so.
    /// </summary>
    public class ProgressWindow : Window
    {
        private readonly TextBlock messageText;
        private readonly ProgressBar bar;
        private readonly TextBlock percentText;
        private readonly long interval;
        private DispatcherTimer timer;
        private long minValue;
        private long maxValue;
        private long value;
        private bool closeRequested;

        protected readonly StackPanel Panel;

        public ProgressWindow(string title, long minValue, long maxValue, long interval)
        {
            Title = title ?? string.Empty;
            Width = 360;
            SizeToContent = SizeToContent.Height;
            ResizeMode = ResizeMode.NoResize;
            WindowStyle = WindowStyle.ToolWindow;
            ShowInTaskbar = false;
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            this.minValue = minValue;
            this.maxValue = maxValue;
            this.value = minValue;
            this.interval = interval;

            messageText = new TextBlock { Text = Title, TextWrapping = TextWrapping.Wrap, Margin = new Thickness(16, 16, 16, 8) };
            bar = new ProgressBar { Height = 18, Margin = new Thickness(16, 0, 16, 4), Minimum = 0, Maximum = 100 };
            percentText = new TextBlock { HorizontalAlignment = HorizontalAlignment.Right, Margin = new Thickness(16, 0, 16, 12) };
            Panel = new StackPanel();
            Panel.Children.Add(messageText);
            Panel.Children.Add(bar);
            Panel.Children.Add(percentText);
            Content = Panel;

            Loaded += OnLoaded;
            Closed += (s, e) => { if (timer != null) timer.Stop(); };
        }

        public bool IsIndeterminate
        {
            get { return bar.IsIndeterminate; }
            set
            {
                bar.IsIndeterminate = value;
                percentText.Visibility = value ? Visibility.Collapsed : Visibility.Visible;
            }
        }

        protected string Message
        {
            set { ThreadContext.BeginInvokeOnCheck(() => messageText.Text = value, this); }
        }

        protected long Minimum
        {
            get { return System.Threading.Interlocked.Read(ref minValue); }
            set { System.Threading.Interlocked.Exchange(ref minValue, value); Repaint(); }
        }

        protected long Maximum
        {
            get { return System.Threading.Interlocked.Read(ref maxValue); }
            set { System.Threading.Interlocked.Exchange(ref maxValue, value); Repaint(); }
        }

        protected long Current
        {
            get { return System.Threading.Interlocked.Read(ref value); }
            set { System.Threading.Interlocked.Exchange(ref this.value, value); Repaint(); }
        }

        /// <summary>
        /// Closes the window from any thread; before it is shown, it closes as soon as it opens.
        /// </summary>
        protected void CloseWindow()
        {
            ThreadContext.BeginInvokeOnCheck(() =>
            {
                closeRequested = true;
                if (IsLoaded)
                {
                    Close();
                }
            }, this);
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            if (!closeRequested)
            {
                e.Cancel = true;
                OnCloseAsked();
            }
            base.OnClosing(e);
        }

        /// <summary>
        /// The user asked to close the window; by default nothing happens.
        /// </summary>
        protected virtual void OnCloseAsked()
        {
        }

        protected virtual void OnShown()
        {
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            if (interval > 0)
            {
                timer = new DispatcherTimer(TimeSpan.FromMilliseconds(interval), DispatcherPriority.Background, (s, a) => Paint(), Dispatcher);
                timer.Start();
            }
            Paint();
            if (closeRequested)
            {
                Dispatcher.BeginInvoke(new Action(Close));
                return;
            }
            OnShown();
        }

        private void Repaint()
        {
            if (interval <= 0)
            {
                ThreadContext.BeginInvokeOnCheck(Paint, this);
            }
        }

        private void Paint()
        {
            int percent = Percent(Current, Minimum, Maximum);
            bar.Value = percent;
            percentText.Text = percent + "%";
        }

        /// <summary>
        /// Position of value within [min, max] in whole percent, clamped to 0..100; an empty range
        /// counts as 0.
        /// </summary>
        internal static int Percent(long value, long min, long max)
        {
            if (max <= min)
            {
                return 0;
            }
            double p = (value - min) * 100.0 / (max - min);
            return (int)Math.Max(0, Math.Min(100, p));
        }
    }
}
