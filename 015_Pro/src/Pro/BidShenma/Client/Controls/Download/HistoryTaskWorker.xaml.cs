/*
 * Pops up the history task list and connects its actions to the app. The constructor wires the
 * cancel event and the ResetTask and DeleteRecords callbacks after InitializeComponent, which must
 * run first for ExHistoryTask_Default to exist.
 */
using Jw.Common;
using Jw.ExControl;
using Jw.SDK;
using Jw.SDK.Xiaolu.HistoryTask;
using Pro.BidShenma.Common;
using System;
using System.Linq;
using System.Windows;
using BidShenmaClientLog = Pro.BidShenma.Client.Common.BidShenmaClientLog;

namespace Pro.BidShenma.Client.Controls.Download
{

    public partial class HistoryTaskWorker : UserControlPopup
    {
        public HistoryTaskWorker()
        {
            InitializeComponent();
            ExHistoryTask_Default.CancelEvent += OnTaskCancel;
            ExHistoryTask_Default.ResetTask = (task) =>
            {
                switch (task.TaskType)
                {
                    case ETaskType.Account:
                        // An account task re-queues its whole progress object.
                        AppGlobal.DownAccountPool.Add(task.Progress);
                        break;
                    case ETaskType.Report:
                        // A report task re-queues each child progress; ToArray takes a copy, so
                        // changes to the progress during the loop do not break it.
                        foreach (IProgress item in task.Progress.ToArray())
                            AppGlobal.DownReportPool.Add(item);
                        break;
                    case ETaskType.Creative:
                        break;
                    default:
                        break;
                }
            };
            // Deletion goes ahead only when the user answers OK.
            ExHistoryTask_Default.DeleteRecords = () =>
                  Jw.Control.JwMessageBox.Show("确认删除全部历史记录吗?", "删除历史", Jw.Control.JwMessageBoxButton.CancelOk) == MessageBoxResult.OK;
        }

        #region --> Sub methods

        /// <summary>
        /// Cancels only progress that is a ProgressGroup and ignores other kinds; a failure is
        /// logged, not rethrown.
        /// </summary>
        private void OnTaskCancel(HistoryTaskItem task)
        {
            try
            {
                if (task != null && task.Progress != null)
                {
                    if (task.Progress is ProgressGroup progress)
                    {
                        progress.Cancel();
                    }
                }
            }
            catch (Exception e)
            {
                BidShenmaClientLog.Controls.Print.Error("下载任务取消失败", e);
            }
        }

        #endregion

        #region --> Implements Controller

        /// <summary>
        /// Returns null.
        /// </summary>
        public override IResult ResultFilter() { return null; }

        #endregion

    }
}
