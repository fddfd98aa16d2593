/*
 * Runs a plan-wide bid price adjustment as a background task with a modal progress bar. TryRunSync
 * creates a TaskCommand bound to PriceTaskCommand, stores it in the static m_Command, starts it
 * with the DBKey and PriceRatioSettings and shows the progress dialog. PriceTaskCommand unpacks
 * those two values in that order, runs UpdatePrice, refreshes the keyword binding data and reports
 * completion from its finally block. UpdatePrice collects the plan's keyword ids, applies the
 * ratio through BidPriceUpdater, and stores the factor and type for the plan only when that
 * succeeds.
 */
using Pro.Bidding.Common;
using Pro.Bidding.SQLite;
using Pro.BidShenma.Bll.BidData;
using Pro.BidShenma.Client.Common;
using Pro.BidShenma.Client.ExControls.Windows;
using Pro.BidShenma.DBFactory.Model.BidData;
using Pro.BidShenma.BidManager.Enum;
using Pro.Common;
using PriceRatios;
using System;
using System.Collections.Generic;
using System.Linq;
using KeywordBidSync;
using Pro.BidSqlite;
using Pro.BidShenma.Model.BidData.ColumnName;
using Pro.BidShenma.Client.Controls.ProgressBar;

namespace SyncTasks
{
    internal class SyncTaskRunner
    {
        /// <summary>
        /// Static, so it holds the command from the latest TryRunSync call; UpdatePrice reads it
        /// while the task runs.
        /// </summary>
        private static TaskCommand m_Command;

        /// <summary>
        /// 开始批量调价
        /// </summary>
        /// <param name="key"></param>
        /// <param name="prices"></param>
        /// <returns></returns>
        internal bool TryRunSync(DBKey key, PriceRatioSettings prices)
        {
            try
            {
                m_Command = CmdManager.CreateTaskCommand(MyTools.NewGuid(), "BidKeyword--批量调整推广计划出价", "BidKeyword", PriceTaskCommand, true, false);
                if (m_Command == null)
                {
                    MessageDialog.Show($"线程{nameof(m_Command)}异常", "关闭程序", System.Windows.MessageBoxButton.OK);
                    return false;
                }
                EditorProgressBar processBar = new EditorProgressBar(m_Command, 500, null);

                //提交数据指令，加入到命令管理器，开始处理
                m_Command.Report(0, 0, "BidKeyword");
                // Parameter order matters: PriceTaskCommand reads the key from index 0 and the
                // settings from index 1.
                m_Command.Excute(key, prices);
                // ShowDialog blocks until the progress window closes, so true means the task was
                // started, not that prices changed.
                processBar.ShowDialog();
                return true;
            }
            catch (Exception ex)
            {
                // Dispatcher.Invoke runs the message box on the UI thread.
                System.Windows.Application.Current.Dispatcher.Invoke(() =>
                {
                    MessageDialog.Show("批量调整出价出错,稍候请重试！", "关闭程序", System.Windows.MessageBoxButton.OK);
                });
                BidShenmaClientLog.BidKeyword.Print.Error(ex);
                return false;
            }
        }
        /// <summary>
        /// 实际批量调价逻辑
        /// </summary>
        /// <param name="cmd"></param>
        /// <param name="Params"></param>
        private void PriceTaskCommand(TaskCommand cmd, params object[] Params)
        {
            bool bflag = false;
            try
            {
                // Cancellation is checked once, before any work starts.
                if (cmd.IsCancel)//判断是否需要取消
                {
                    cmd.Complate(null, null, "扫描取消！");
                    return;
                }          
                DBKey key = Params[0] as DBKey;
                // A direct cast, so a wrong type throws and lands in the catch below.
                PriceRatioSettings prices = (PriceRatioSettings)Params[1];

                // If UpdatePrice throws, the cache refresh below is skipped; if it returns false,
                // the refresh still runs.
                bflag = UpdatePrice(key, prices);
                
                //更新缓存
                BBidKeyword.BindingDataUpdate(key);
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.BidKeyword.Print.Error("ConsumeBktBordCommand_扫描数据库出现异常", ex);
                System.Windows.Application.Current.Dispatcher.Invoke(() =>
                {
                    MessageDialog.Show("批量调整出价出错,稍候请重试！", "关闭程序", System.Windows.MessageBoxButton.OK);
                });
            }
            finally
            {
                // bflag stays false after an exception, so the task then finishes as failed.
                if (bflag)
                {
                    cmd.Complate(true, null, "方法结束！");
                }
                else
                {
                    cmd.Complate(false, null, "批量调整推广计划出价结束");
                }
            }
        }
        /// <summary>
        /// 出价系数是计划的：计划下的关键词经 BidPriceUpdater 按类型与系数出价（发往平台、存入本地），
        /// 成功后系数与类型存到这些关键词上（对话框再打开时读它）。发送失败时抛出，任务以失败结束。
        /// </summary>
        private bool UpdatePrice(DBKey key, PriceRatioSettings setPrice)
        {
            // Selects only the KeywordID column of keywords whose PlanID equals the settings'
            // plan; a plan with no keywords gives an empty list.
            List<long> ids = BBidKeyword.GetList(key, new List<SqlWhere> { new SqlWhere { ColumnName = EBidKeyword.PlanID.ToString(), Search = SearchSign.Equal, Value = setPrice.PlanID } },
                null, null, null, EBidKeyword.KeywordID).Select(k => k.KeywordID).ToList();
            // The && stops early: the plan's ratio is stored only when SetPriceRatio returns true.
            return new BidPriceUpdater(key, ids).SetPriceRatio(m_Command, setPrice.GetPriceRatioType(), setPrice.GetRatioFactor())
                && BBidKeyword.UpdatePlanPriceRatio(key, setPrice.PlanID, setPrice.GetRatioFactor(), setPrice.GetPriceRatioType());
        }
    }
}
