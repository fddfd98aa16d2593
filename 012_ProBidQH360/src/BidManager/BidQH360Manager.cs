using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using Pro.Bidding.BidHandler;
using Pro.Bidding.Model;
using Pro.BidQH360.BidInstance;
using Pro.BidQH360.Bll.BidTask;
using Pro.BidQH360.Common;
using Pro.BidQH360.Model.BidTask;
using static Pro.Bidding.Enum.BidEnum;

namespace Pro.BidQH360.BidManager
{
    /// <summary>
    /// 360 竞价任务管理器：按权限允许的并发数，从等待出价的任务中取出下一个，以出价算法（Pro.Bidding 的 BidAlgorithm）
    /// 在 360 平台上出价；出价结束后按出价方式结束或重新排队任务。
    /// </summary>
    public static class BidQH360Manager
    {
        /// <summary>竞价权限（并发数）。</summary>
        private static Permission mBidPermissions = new Permission();

        private static Timer TimerExecBidTask = null;

        /// <summary>正在出价的关键词。</summary>
        public static ConcurrentDictionary<long, BidAlgorithm> CurrTaskDictionary = new ConcurrentDictionary<long, BidAlgorithm>();

        /// <summary>取任务到加入正在出价列表之间为 Execute，此时停止任务要等待。</summary>
        private static ETaskStartState BTaskThreadStartState = ETaskStartState.None;

        /// <summary>出价的实例（平台接口）。</summary>
        public static Func<Pro.Bidding.Interface.IBidInterface> CreateInstance = () => new BidPCInstance();

        /// <summary>两次查排名之间的等待。</summary>
        public static MBidSleep BidSleep = new MBidSleep { LocalSleep = 20 * 1000, ServiceSleep = 13 * 1000 };

        /// <summary>循环出价的关键词两次出价之间的秒数。</summary>
        public static int LoopIntervalSeconds = 10 * 60;

        /// <summary>设定竞价权限（并发数以它为准），开始按权限定时取任务出价。</summary>
        public static void IniBidingTask(Permission permission)
        {
            if (permission == null) BidQH360Log.Common.Print.Error("未设定账号权限");
            else mBidPermissions = permission;
            if (TimerExecBidTask == null) TimerExecBidTask = new Timer(TimerCallback_TimerExecBidTask, null, 1000, Timeout.Infinite);
        }

        /// <summary>停止关键词的出价：正在出价的关键词收到取消（取消的方式为 pauseType）。</summary>
        public static void StopBidingTask(List<long> keywordIds, EPasueType pauseType)
        {
            try
            {
                while (BTaskThreadStartState == ETaskStartState.Execute) Thread.Sleep(100);
                foreach (long keywordId in keywordIds ?? new List<long>())
                {
                    BidAlgorithm bidTask;
                    if (!CurrTaskDictionary.TryGetValue(keywordId, out bidTask)) continue;
                    bidTask.MCancle.CancleType = pauseType;
                    bidTask.MCancle.IsCancle = true;
                }
            }
            catch (Exception ex)
            {
                BidQH360Log.Common.Print.Error("StopBidingTask:", ex);
            }
        }

        private static void TimerCallback_TimerExecBidTask(object state)
        {
            int pause = 1;
            try
            {
                pause = StartNextTask(AppGlobal.CurrentAccounts.AccountIDs) ? 1 : 3000;
            }
            catch (Exception ex)
            {
                BidQH360Log.BidQH360Task.Print.Error("TASK-:", ex);
            }
            finally
            {
                TimerExecBidTask.Change(pause, Timeout.Infinite);
            }
        }

        /// <summary>
        /// 取下一个要出价的任务并在后台线程中出价；没有并发名额、没有任务时返回 false。
        /// </summary>
        public static bool StartNextTask(IEnumerable<long> accountIds)
        {
            BidAlgorithm bidHandler = RunNextTask(accountIds);
            if (bidHandler == null) return false;
            Thread thread = new Thread(t => RunBidTimer(t)) { Name = bidHandler.MRunTask.Rule.KeywordId + "_" + bidHandler.MRunTask.Rule.Keyword, IsBackground = true };
            thread.Start(bidHandler);
            return true;
        }

        /// <summary>
        /// 取下一个要出价的任务（并发数未满、已取得本产品的权限时），建出它的出价算法并加入正在出价的列表；没有时为 null。
        /// </summary>
        public static BidAlgorithm RunNextTask(IEnumerable<long> accountIds)
        {
            try
            {
                if (CurrTaskDictionary.Count >= mBidPermissions.ThreadCount || AppGlobal.IsTrial) return null;
                BTaskThreadStartState = ETaskStartState.Execute;
                MBidRunTask runTask = BTask.ParseBidRunTask(BTask.GetBidTask(accountIds));
                if (runTask == null) return null;
                BidAlgorithm bidHandler = new BidAlgorithm(runTask, CreateInstance(), BidSleep, 0.3M);
                JoinEvents(bidHandler);
                CurrTaskDictionary[runTask.Rule.KeywordId] = bidHandler;
                return bidHandler;
            }
            finally
            {
                BTaskThreadStartState = ETaskStartState.None;
            }
        }

        /// <summary>出价算法的事件：写回账户数据库、交给订阅的界面（OperatorUI）与运行日志（OperatorLog）。</summary>
        public static void JoinEvents(BidAlgorithm bidHandler)
        {
            bidHandler.UpdateDB_Event += OperatorDB.UpdateDB;
            bidHandler.UpdateUI_Event += OperatorUI.UpdateUI;
            bidHandler.DisplayLog_Event += OperatorLog.BidPrintLog;
        }

        /// <summary>出一个关键词的价，结束后把它移出正在出价的列表并结束（或重新排队）它的任务。</summary>
        public static ECompleteStatus RunBidTimer(object target)
        {
            BidAlgorithm bidAlgorithm = target as BidAlgorithm;
            ECompleteStatus status = ECompleteStatus.Fail;
            if (bidAlgorithm == null) return status;
            long keywordId = bidAlgorithm.MRunTask.Rule.KeywordId;
            try
            {
                status = bidAlgorithm.ExecBidTask();
            }
            catch (Exception ex)
            {
                BidQH360Log.BidQH360.Print.Error("RunTimer:", ex);
            }
            finally
            {
                BidAlgorithm removed;
                CurrTaskDictionary.TryRemove(keywordId, out removed);
                if (status != ECompleteStatus.PauseOK) BTask.FinishBidTask(bidAlgorithm.MRunTask.Task as MTask, BTask.IsLoop(bidAlgorithm.MRunTask.Rule.Ways), LoopIntervalSeconds);
                BidResultAlarmManager.bidTaskResultCcollection.Add(new BidTaskResult { KeywordId = keywordId, AccountId = bidAlgorithm.MRunTask.Rule.AccountId, ResStatus = status, FinishTime = DateTime.Now });
            }
            return status;
        }
    }
}
