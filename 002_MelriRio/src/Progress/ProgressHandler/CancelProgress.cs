using System;
using System.Windows;
using System.Windows.Controls;

namespace MelriRio.Progress.ProgressHandler
{
    /// <summary>
    /// A MyProgressBar the user can cancel: the cancel button (or closing the window) calls
    /// cancelFun once, and the dialog closes when the work, told so by cancelFun, returns.
    /// </summary>
    public class CancelProgress : MyProgressBar
    {
        private readonly Action cancelFun;
        private readonly Button cancelButton;

        public CancelProgress(Window owner, string title, long minValue, long maxValue, long interval,
            Action<object[]> workFun, Action<ProgressArgs> completeFun, Action cancelFun)
            : base(title, minValue, maxValue, workFun, completeFun, interval, 0)
        {
            this.cancelFun = cancelFun;
            if (owner != null)
            {
                Owner = owner;
            }
            cancelButton = new Button
            {
                Content = "取消",
                MinWidth = 72,
                HorizontalAlignment = HorizontalAlignment.Right,
                Margin = new Thickness(16, 0, 16, 12)
            };
            cancelButton.Click += (s, e) => OnCloseAsked();
            Panel.Children.Add(cancelButton);
        }

        protected override void OnCloseAsked()
        {
            if (!cancelButton.IsEnabled)
            {
                return;
            }
            cancelButton.IsEnabled = false;
            Message = "正在取消...";
            if (cancelFun != null)
            {
                cancelFun();
            }
        }
    }
}
