/*
 * Shows a summary panel of PC and mobile rank-checking progress and fades itself out.
 * SetShowRankMonitor copies counts, start times and state text from two BidShowRankStaticDisplay
 * objects into labels under a lock. When isAutoShow is set, it also arms a five-second one-shot
 * timer. Both the close button and the timer end in Button_Close_Click, which dispatches to the UI
 * thread and starts an opacity animation that collapses the control when it completes.
 */
using Pro.BidSogou.BidManager;
using Pro.BidSogou.Client.ExControls.AnimationBox;
using Pro.BidSogou.Client.ExControls.Prompts;
using Pro.Bidding.Common;
using System;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Pro.BidSogou.BidUI.BidShowRank;

namespace Pro.BidSogou.Client.BidKeyword.Editor
{
    /// <summary>
    /// ShowRankMonitor.xaml 的交互逻辑
    /// </summary>
    public partial class ShowRankMonitor : UserControl
    {
        /// <summary>
        /// 关闭计时窗口
        /// </summary>
        static Timer closeTimer = null;
        /// <summary>
        /// The value is a string literal, which C# interns, so every instance locks on the same
        /// object and updates from all monitors are serialised.
        /// </summary>
        string LockSetShowRankMonitor = "LockSetShowRankMonitor";

        public ShowRankMonitor()
        {
            InitializeComponent();
            Button_Close.Click += Button_Close_Click;
        }

        /// <summary>
        /// 窗口关闭按钮
        /// </summary>
        private void Button_Close_Click(object sender, RoutedEventArgs e)
        {
            // The timer callback runs on a thread-pool thread, so the close is marshalled to the
            // UI thread with a synchronous Invoke; from a real button click it simply runs in
            // place.
            this.Dispatcher.Invoke(new Action(OnClickCloeRankMonitor));
        }

        /// <summary>
        /// 关闭排名监控窗口事件
        /// </summary>
        private void OnClickCloeRankMonitor()
        {
            CloseControl(this);
        }

        /// <summary>
        /// 关闭排名监控窗口
        /// </summary>
        private void CloseControl(Control control)
        {
            // Fades opacity from 1 to 0; Visibility is collapsed only in the completion callback,
            // after the fade ends.
            OpacityAnimation.OpacityStory(control, 1, 0, (a, b) =>
            {
                this.Visibility = Visibility.Collapsed;
            });
        }

        /// <summary>
        /// 关闭窗口事件处理
        /// </summary>
        private void CloseControl(object state)
        {
            // Matches the TimerCallback signature; the boxed false passed as state is ignored.
            Button_Close_Click(null, null);
        }

        /// <summary>
        /// 设置排名查看信息状态
        /// </summary>
        public void SetShowRankMonitor(MKeywordShowRank rank, BidShowRankStaticDisplay bidShowRankPCDisplay, BidShowRankStaticDisplay bidShowRankMBDisplay, bool isAutoShow = false)
        {
            // Writes WPF labels directly, so callers must be on the UI thread.
            lock (LockSetShowRankMonitor)
            {
                // Updates for a rank whose cancel token is already cancelled are dropped and the
                // labels stay unchanged; a null rank or token does not stop the update.
                if (rank != null && rank.CancelToken != null && rank.CancelToken.IsCancle == true)
                {
                    return;
                }
                var pCount = bidShowRankPCDisplay.AllBidShowRankTask;
                var mbCount = bidShowRankMBDisplay.AllBidShowRankTask;
                var pCurrentState = bidShowRankPCDisplay.DisplayState;
                var mCurrentState = bidShowRankMBDisplay.DisplayState;
                //取消优化之后进行界面刷新,直接认为优化全部完成
                if (BidShowRankManager.IsCancel == true)
                {
                    // After a global cancel the total shows only finished tasks, so 40 finished
                    // out of 100 reads 40, and both state labels show the stop text.
                    pCount = bidShowRankPCDisplay.FinishBidShowRankTask;
                    mbCount = bidShowRankMBDisplay.FinishBidShowRankTask;
                    pCurrentState = "优化终止";
                    mCurrentState = "优化终止";
                }

                // Start times are shown as month/day and 24-hour time, without the year.
                Label_PCStartTime.Content = bidShowRankPCDisplay.StartTime.ToString("MM/dd HH:mm");
                Label_PCCount.Content = pCount.ToString();
                Label_PCSucessCount.Content = bidShowRankPCDisplay.SuccessBidShowRankTask.ToString();
                Label_PCFailCount.Content = bidShowRankPCDisplay.FailBidShowRankTask.ToString();
                Label_PCPercent.Content = pCurrentState;
                Label_PCFirstCount.Content = bidShowRankPCDisplay.FirstCount;
                Label_PCSecondCount.Content = bidShowRankPCDisplay.SecondCount;

                Label_MBStartTime.Content = bidShowRankMBDisplay.StartTime.ToString("MM/dd HH:mm");
                Label_MBCount.Content = mbCount.ToString();
                Label_MBSucessCount.Content = bidShowRankMBDisplay.SuccessBidShowRankTask.ToString();
                Label_MBFailCount.Content = bidShowRankMBDisplay.FailBidShowRankTask.ToString();
                Label_MBPercent.Content = mCurrentState;
                Label_MBFirstCount.Content = bidShowRankMBDisplay.FirstCount;
                Label_MBSecondCount.Content = bidShowRankMBDisplay.SecondCount;

                if (isAutoShow)
                {
                    // The timer is static, so one timer serves every monitor, and its callback
                    // stays bound to the instance that created it. A period of -1 makes it fire
                    // once, and Change restarts the 5000 ms countdown, so the panel closes five
                    // seconds after the latest auto-shown update.
                    if (closeTimer == null)
                        closeTimer = new Timer(CloseControl, false, 5000, -1);
                    else
                        closeTimer.Change(5000, -1);
                }
            }
        }
    }
}
