/*
 * Shows the progress of a cloud folder download in a popup window. Either constructor hooks the
 * source object's SetMessageMethod and TaskFinish callbacks to this window, copies its progress
 * range and shared cancel object, then calls SyncData and closes the source. Each message type
 * gets one row the first time it arrives, which also advances the bar by one. Later messages of
 * that type only change that row's text. TaskFinish enables the Close button and, on success,
 * starts a countdown that closes the window, while closing before then asks for confirmation and
 * raises the cancel flag.
 */
using Pro.BidQH360.AccountManager.Backup;
using Pro.BidQH360.Client.BidKeyword;
using Pro.BidQH360.Client.BidKeyword.Editor;
using Pro.BidQH360.Client.Common;
using System.Windows;
using System.Windows.Controls;
using Pro.BidQH360.Client.ExControls.Windows;
using System.Windows.Threading;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Pro.BidQH360.Client.Download
{
    /// <summary>
    /// BidFolderCloudDownloadProgress.xaml 的交互逻辑
    /// </summary>
    public partial class BidFolderCloudDownloadProgress : PopupWindow
    {
        /// <summary>
        /// Set only by TaskFinish; while false, closing the window counts as cancelling the
        /// download.
        /// </summary>
        private bool isOver = false;
        /// <summary>
        /// Shared with the download source, so setting IsCancel here is how this window stops the
        /// work.
        /// </summary>
        private MCancel mCancel;
        private DispatcherTimer timer = new DispatcherTimer();
        /// <summary>
        /// Countdown seconds; with 1000 ms ticks starting at 2, the label shows 2s then 1s, and the
        /// third tick closes the window.
        /// </summary>
        private int time = 2;
        /// <summary>
        /// Maps a message type to the label showing its latest text; used as the lock object inside
        /// setMessage.
        /// </summary>
        private Dictionary<string, Label> lableDic = new Dictionary<string, Label>();

        public BidFolderCloudDownloadProgress(BidFolderCloudDownload bidFolderCloudDownload)
        {
            InitializeComponent();
            timer.Interval = TimeSpan.FromMilliseconds(1000);
            timer.Tick += Timer_Tick;
            Button_Close.Click += Button_Close_Click;
            this.Loaded += BidFolderCloudDownloadProgress_Loaded;
            // The callbacks are assigned before SyncData is called so that messages and the finish
            // signal raised by the sync reach this window.
            bidFolderCloudDownload.SetMessageMethod = setMessage;
            bidFolderCloudDownload.TaskFinish = TaskFinish;
            Rectprogress.Maximum = bidFolderCloudDownload.Max;
            Rectprogress.Minimum = bidFolderCloudDownload.Min;
            mCancel = bidFolderCloudDownload.mCancel;
            bidFolderCloudDownload.SyncData();
            bidFolderCloudDownload.Close();
        }

        public BidFolderCloudDownloadProgress(BidFolderCloudDownloadSelector bidFolderCloudDownloadSelector)
        {
            InitializeComponent();
            timer.Interval = TimeSpan.FromMilliseconds(1000);
            timer.Tick += Timer_Tick;
            Button_Close.Click += Button_Close_Click;
            this.Loaded += BidFolderCloudDownloadProgress_Loaded;
            bidFolderCloudDownloadSelector.SetMessageMethod = setMessage;
            bidFolderCloudDownloadSelector.TaskFinish = TaskFinish;
            Rectprogress.Maximum = bidFolderCloudDownloadSelector.Max;
            Rectprogress.Minimum = bidFolderCloudDownloadSelector.Min;
            mCancel = bidFolderCloudDownloadSelector.mCancel;
            bidFolderCloudDownloadSelector.SyncData();
            bidFolderCloudDownloadSelector.Close();
        }

        private void BidFolderCloudDownloadProgress_Loaded(object sender, RoutedEventArgs e)
        {
        }

        private void Timer_Tick(object sender, EventArgs e)
        {
            // Closes once the countdown reaches zero; earlier ticks only update the label and
            // count down.
            if (time == 0)
            {
                timer.Stop();
                Close();
            }
            else
            {
                MessageDialog.Close();
                string content = string.Format("窗口将自动关闭（{0}s）", time);
                Label_Close.Content = content;
                time--;
            }
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            // Any close before a successful finish sets the shared cancel flag.
            if (!isOver)
                mCancel.IsCancel = true;
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // Once finished, the window closes without a prompt, so the timer's Close is not held
            // up; before that, answering Cancel keeps the window open.
            if (!isOver)
            {
                bool isCancel = MessageDialog.Show("是否取消下载？", "关键词管理", MessageBoxButton.OKCancel) == MessageBoxResult.OK;
                if (!isCancel)
                {
                    e.Cancel = true;
                    return;
                }
                else
                {
                    mCancel.IsCancel = true;
                }
            }
        }

        private void Button_Close_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void setMessage(string type, string title, string msg)
        {
            // Shorthand for a successful message with no tooltip.
            this.setMessage(type, title, msg, string.Empty, true);
        }

        private void setMessage(string type, string title, string msg, string tooltip, bool success, bool isover = false)
        {
            // All UI changes and dictionary access run inside InvokeHelper.InvokeOnCheck, and the
            // lock makes calls for the same type share one row.
            InvokeHelper.InvokeOnCheck(this, () =>
            {
                lock (lableDic)
                {
                    // A known type only has its text replaced; its colour and tooltip stay as
                    // first set.
                    if (lableDic.ContainsKey(type))
                    {
                        Label label = lableDic[type];
                        if (label == null) return;
                        label.Content = msg;
                    }
                    else
                    {
                        Label uiLabel = new Label();
                        // Failed messages are drawn in red; the colour is fixed when the row is
                        // created.
                        if (!success)
                            uiLabel.Foreground = new System.Windows.Media.SolidColorBrush((System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#ff0000"));
                        uiLabel.Margin = new Thickness(20, 0, 0, 0);
                        lableDic.Add(type, uiLabel);
                        var grid = new System.Windows.Controls.Grid();
                        // The row has a fixed 120-pixel right-aligned title column, and the
                        // message fills the remaining width.
                        grid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition { Width = new System.Windows.GridLength(120, System.Windows.GridUnitType.Pixel) });
                        grid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition { Width = new System.Windows.GridLength(1.0, System.Windows.GridUnitType.Star) });
                        var lable = new System.Windows.Controls.Label();
                        lable.SetValue(System.Windows.Controls.Grid.ColumnProperty, 0);
                        lable.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Right;
                        lable.Content = title;
                        uiLabel.SetValue(System.Windows.Controls.Grid.ColumnProperty, 1);
                        uiLabel.Content = msg;
                        if (string.IsNullOrEmpty(tooltip))
                            uiLabel.ToolTip = null;
                        else
                            uiLabel.ToolTip = tooltip;
                        grid.Children.Add(lable);
                        grid.Children.Add(uiLabel);
                        listBox_mess.Items.Add(grid);
                        lableDic[type] = uiLabel;
                        listBox_mess.ScrollIntoView(grid);
                        // Each new type advances the bar by one, capped at Maximum. For example,
                        // with Maximum 5, five distinct types fill it, and repeats of a type do
                        // not move it.
                        if (Rectprogress.Value < Rectprogress.Maximum)
                            Rectprogress.Value++;
                        // A final message can jump the bar straight to Maximum.
                        if (isover)
                            Rectprogress.Value = Rectprogress.Maximum;
                    }
                }
            });
        }

        private void DownLoadFileCountMessage(Label aLabel, string content)
        {
            DownLoadFileCountMessage(aLabel, content, string.Empty);
        }

        private void DownLoadFileCountMessage(Label aLabel, string content, string tooltip)
        {
            // A null label is ignored; otherwise the text and tooltip are set asynchronously on
            // that label's dispatcher, and an empty tooltip clears it.
            if (aLabel == null) return;
            aLabel.Dispatcher.BeginInvoke(new Action(() =>
            {
                aLabel.Content = content;
                if (string.IsNullOrEmpty(tooltip))
                    aLabel.ToolTip = null;
                else
                    aLabel.ToolTip = tooltip;
            }));
        }

        private void TaskFinish(bool isover)
        {
            isOver = isover;
            // The button is enabled through InvokeHelper.Invoke on SetMainManager.MainForm.
            InvokeHelper.Invoke(SetMainManager.MainForm, () =>
            {
                Button_Close.IsEnabled = true;
            });
            // When isover is false, no countdown starts, the window stays open with Close enabled,
            // and closing it still prompts and cancels.
            if (isOver)
                timer.Start();
        }
    }
}
