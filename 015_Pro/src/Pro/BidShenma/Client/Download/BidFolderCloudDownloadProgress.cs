using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using Pro.BidShenma.AccountManager.Backup;
using Pro.BidShenma.Client.BidKeyword;
using Pro.BidShenma.Client.BidKeyword.Editor;
using Pro.BidShenma.Client.Common;
using Pro.BidShenma.Client.ExControls.Windows;

namespace Pro.BidShenma.Client.Download
{
    /// <summary>
    /// 云端文件夹下载的进度：接过下载窗口（或文件夹选择窗口）的消息与结束通知，启动它的下载后把它关掉，
    /// 逐行显示每一步；下载成功后倒数 3 秒自动关闭，未完成时关闭要确认并取消下载。
    /// </summary>
    public class BidFolderCloudDownloadProgress : PopupWindow
    {
        private bool isOver = false;
        private readonly MCancel mCancel;
        private readonly DispatcherTimer timer = new DispatcherTimer();
        private int time = 2;
        private readonly Dictionary<string, Label> lableDic = new Dictionary<string, Label>();

        private readonly ProgressBar Rectprogress = new ProgressBar { Height = 8, Margin = new Thickness(10) };
        private readonly ListBox listBox_mess = new ListBox { Height = 240, Margin = new Thickness(10, 0, 10, 0) };
        private readonly Label Label_Close = new Label();
        private readonly Button Button_Close = new Button { Content = "关闭", Width = 70, IsEnabled = false };

        private void Init()
        {
            Title = "下载文件夹";
            Width = 460;
            SizeToContent = SizeToContent.Height;
            StackPanel panel = new StackPanel();
            panel.Children.Add(Rectprogress);
            panel.Children.Add(listBox_mess);
            StackPanel bottom = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right, Margin = new Thickness(10) };
            bottom.Children.Add(Label_Close);
            bottom.Children.Add(Button_Close);
            panel.Children.Add(bottom);
            Content = panel;
            timer.Interval = TimeSpan.FromMilliseconds(1000);
            timer.Tick += Timer_Tick;
            Button_Close.Click += (s, e) => Close();
            Closing += Window_Closing;
            Closed += Window_Closed;
        }

        /// <summary>接过一个文件夹的下载窗口。</summary>
        public BidFolderCloudDownloadProgress(BidFolderCloudDownload bidFolderCloudDownload)
        {
            bidFolderCloudDownload.SetMessageMethod = setMessage;
            bidFolderCloudDownload.TaskFinish = TaskFinish;
            mCancel = bidFolderCloudDownload.mCancel;
            Start(bidFolderCloudDownload.Max, bidFolderCloudDownload.Min, bidFolderCloudDownload.SyncData, bidFolderCloudDownload.Close);
        }

        /// <summary>接过文件夹选择窗口（下载选中的多个文件夹）。</summary>
        public BidFolderCloudDownloadProgress(BidFolderCloudDownloadSelector bidFolderCloudDownloadSelector)
        {
            bidFolderCloudDownloadSelector.SetMessageMethod = setMessage;
            bidFolderCloudDownloadSelector.TaskFinish = TaskFinish;
            mCancel = bidFolderCloudDownloadSelector.mCancel;
            Start(bidFolderCloudDownloadSelector.Max, bidFolderCloudDownloadSelector.Min, bidFolderCloudDownloadSelector.SyncData, bidFolderCloudDownloadSelector.Close);
        }

        /// <summary>进度的范围，然后启动下载并关掉原来的窗口（消息与结束通知已交给本窗口）。</summary>
        private void Start(int max, int min, Action syncData, Action close)
        {
            Init();
            Rectprogress.Maximum = max;
            Rectprogress.Minimum = min;
            syncData();
            close();
        }

        private void Timer_Tick(object sender, EventArgs e)
        {
            if (time == 0)
            {
                timer.Stop();
                Close();
            }
            else
            {
                Label_Close.Content = string.Format("窗口将自动关闭（{0}s）", time);
                time--;
            }
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            if (!isOver && mCancel != null) mCancel.IsCancel = true;
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            if (isOver) return;
            if (MessageDialog.Show("是否取消下载？", "关键词管理", MessageBoxButton.OKCancel) != MessageBoxResult.OK)
            {
                e.Cancel = true;
                return;
            }
            if (mCancel != null) mCancel.IsCancel = true;
        }

        /// <summary>
        /// 一步的消息：同一 type 的消息只换文字；新的 type 加一行并把进度加一，isover 时进度直接到满。
        /// </summary>
        private void setMessage(string type, string title, string msg, string tooltip, bool success, bool isover)
        {
            InvokeHelper.InvokeOnCheck(this, () =>
            {
                lock (lableDic)
                {
                    Label label;
                    if (lableDic.TryGetValue(type, out label))
                    {
                        label.Content = msg;
                        return;
                    }
                    label = new Label { Content = msg, Margin = new Thickness(20, 0, 0, 0), ToolTip = string.IsNullOrEmpty(tooltip) ? null : tooltip };
                    if (!success) label.Foreground = Brushes.Red;
                    lableDic.Add(type, label);
                    Grid grid = new Grid();
                    grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(120) });
                    grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                    Label head = new Label { Content = title, HorizontalContentAlignment = HorizontalAlignment.Right };
                    Grid.SetColumn(label, 1);
                    grid.Children.Add(head);
                    grid.Children.Add(label);
                    listBox_mess.Items.Add(grid);
                    listBox_mess.ScrollIntoView(grid);
                    if (Rectprogress.Value < Rectprogress.Maximum) Rectprogress.Value++;
                    if (isover) Rectprogress.Value = Rectprogress.Maximum;
                }
            });
        }

        /// <summary>下载结束：成功时倒数后自动关闭。</summary>
        private void TaskFinish(bool isover)
        {
            isOver = isover;
            InvokeHelper.InvokeOnCheck(this, () =>
            {
                Button_Close.IsEnabled = true;
                if (isOver) timer.Start();
            });
        }
    }
}
