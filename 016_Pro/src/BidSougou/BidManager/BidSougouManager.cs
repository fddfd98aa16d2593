/*
 * Schedules keyword bidding tasks on a one-shot timer that re-arms itself, and runs each task on
 * its own background thread. On each tick the callback checks the concurrency limit from the
 * permission object. It then fetches and parses one pending task, picks a PC or mobile bidding
 * instance, sets sleep intervals and memory state, registers the handler in CurrTaskDictionary by
 * keyword id, and starts its thread. When a thread finishes, it removes its entry, updates pause
 * state, UI and log, and queues a result record. IniBidingTask must run first, because the
 * callback re-arms TimerExecBidTask; StopBidingTask waits out the tick's Execute phase and then
 * flags running handlers as cancelled.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Collections.Concurrent;
using Pro.Bidding.BidPermission;
using static Pro.Bll.ProConfig.BidSougou.BidSystemSetConfig;
using Pro.BidSogou.BidInstance;
using Pro.Bidding.BidHandler;
using Pro.BidSogou.Model.BidTask;
using Pro.BidSogou.Bll.BidTask;
using Pro.Bidding.Model;
using Pro.Bidding.Interface;
using Pro.Bidding.Enum;
using static Pro.Bidding.Enum.BidEnum;
using System.Threading;
using Pro.Bidding.SQLite;
using Pro.BidSogou.Common;
using Pro.BidSogou.Bll.BidTaskRecord;
using Pro.BidSogou.Bll.BidData;
using Pro.BidSogou.BidManager;

namespace Pro.BidSogou.BidManager
{
    /// <summary>
    /// 竞价任务管理器
    /// </summary>
    public class BidSougouManager
    {
        /// <summary>
        ///登陆竞价权限
        /// </summary>
        static Permission mBidPermissions = new Permission();

        /// <summary>
        /// 定时器
        /// </summary>
        static Timer TimerExecBidTask = null;

        /// <summary>
        /// 已启动的任务
        /// </summary>
        public static ConcurrentDictionary<long, BidAlgorithm> CurrTaskDictionary = new ConcurrentDictionary<long, BidAlgorithm>();

        /// <summary>
        /// 线程启动状态
        /// </summary>
        static ETaskStartState BTaskThreadStartState = ETaskStartState.None;

        /// <summary>
        /// 初始化竞价任务
        /// </summary>
        /// <param name="bidpermissions"></param>
        public static void IniBidingTask(Permission bidpermissions)
        {
            // The timer has a 1 s due time and an infinite period, so it fires once; the callback
            // re-arms it in its finally block, so ticks never overlap, and repeated calls don't
            // create a second timer.
            if (TimerExecBidTask == null) TimerExecBidTask = new Timer(TimerCallback_TimerExecBidTask, false, 1000, Timeout.Infinite);
            // On null the earlier permission object (initially a default Permission) stays in use,
            // and the timer is already running either way.
            if (bidpermissions == null) BidSogouLog.BidSogouTask.Print.Error("未设定账号权限");
            else mBidPermissions = bidpermissions;
        }

        /// <summary>
        /// 停止竞价任务
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void StopBidingTask(List<long> keywordIds,EPasueType pauseType)
        {
            try
            {
                // Waits in 100 ms steps while a tick is between fetching a task and registering
                // its handler, so a handler being built in that window is in the dictionary before
                // the lookup below.
                while (BTaskThreadStartState == ETaskStartState.Execute) { Thread.Sleep(100); }
                foreach (var keywordId in keywordIds)
                {
                    // Ids with no running task are skipped; setting the flags only records the
                    // request, and RunBidTimer reads CancleType after ExecBidTask returns.
                    if (CurrTaskDictionary.ContainsKey(keywordId))
                    {
                        // If the task thread removes the entry between the check and this read,
                        // the exception is logged by the catch below and the remaining ids are not
                        // processed.
                        var bidTask = CurrTaskDictionary[keywordId];
                        bidTask.DisplayLog_Event(bidTask, new BidPrintLogEvent(EBidLogType.Message_7));
                        bidTask.MCancle.CancleType = pauseType;
                        bidTask.MCancle.IsCancle = true;
                    }
                }
            }
            catch (Exception ex)
            {
                Common.BidSogouLog.BidSogou.Print.Error("StopBidingTask:", ex);
            }
        }

        /// <summary>
        /// 定时处理任务
        /// </summary>
        /// <param name="target"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void TimerCallback_TimerExecBidTask(object target)
        {
            // Delay in ms before the next tick, applied in finally; the 1 ms default makes the
            // next fetch almost immediate after a task starts or an exception.
            int FixedPause = 1;
            try
            {
                //并发处理
                if (CurrTaskDictionary.Count >= mBidPermissions.ThreadCount || AppGlobal.IsExpried)
                {
                    // At capacity or expiry the loop backs off 1 s; for example, with ThreadCount
                    // 5 and five running entries no new task is fetched.
                    BTaskThreadStartState = ETaskStartState.None;
                    FixedPause = 1000;
                    return;
                }

                MAdPostion BidMemoryPostion = null;
                string BidMemoryGuid = string.Empty;
                long BidMemoryFlag = 0;
                // Execute marks the window that StopBidingTask waits on; it changes to Permit once
                // the handler is registered.
                BTaskThreadStartState = ETaskStartState.Execute;

                //查询需要运行的任务
                MTask BidTaskProject = BTask.GetBidTask();
                // A null parsed task means nothing is runnable; the raw task, if any, is still
                // pushed to the UI, and the loop idles 3 s.
                MBidRunTask BidRunTask = BTask.ParseBidRunTask(BidTaskProject);
                if (BidRunTask == null)
                {
                    if (BidTaskProject != null) OperatorUI.UpdateUI(BidTaskProject, new BidUpdateUIEvent(EBidUpdateUIType.UpdateMtask));
                    BTaskThreadStartState = ETaskStartState.None;
                    FixedPause = 3000;//规避无结果的损耗
                    return;
                }
                //获取竞价类型
                IBidInterface bidInstance;
                // Every device type other than MOBILE uses the PC instance.
                if (BidRunTask.Rule.Device != EDeviceType.MOBILE) bidInstance = new BidPCInstance();
                else bidInstance = new BidMBInstance();

                //获取任务运行时间
                MBidSleep bidSleep = GetMBidSleep(BidRunTask);

                //手动干预价格监测
                BidRunTask.Rule.FixMininterval = MBidSystemConfig.StepInterval;
                // Only when BidAlarm is 0 is the configured alarm price copied; otherwise the rule
                // keeps its own AlarmPrice.
                if (MBidSystemConfig.BidAlarm == 0)
                {
                    //预警模式
                    BidRunTask.Rule.AlarmPrice = MBidSystemConfig.AlarmPrice;
                }

                //初始化运行实体
                var bidHandler = new BidAlgorithm(BidRunTask, bidInstance, bidSleep, 0.3M);
                // Events are wired before the thread starts, so anything the handler raises
                // reaches the database, UI and log handlers.
                bidHandler.UpdateDB_Event += new BidUpdateDBHandler(OperatorDB.UpdateDB);
                bidHandler.UpdateUI_Event += new BidUpdateUIHandler(OperatorUI.UpdateUI);
                bidHandler.DisplayLog_Event += new BidPrintLogHandler(OperatorLog.DisPlayLog_Event);

                //加入到正在运行列表
                CurrTaskDictionary[bidHandler.MRunTask.Rule.KeywordId] = bidHandler;

                //内存记忆状态设置
                BTaskThreadStartState = ETaskStartState.Permit;
                ECompleteStatus BidMemoryComplateState = ECompleteStatus.NONE;
                // The memory lookup uses the account database keyed by the task's AccountId, and
                // its out values are copied to the handler before the thread can read them.
                bidHandler.BidMemoryOpenState = CheckBidMemoryPostion(new DBKey()
                {
                    Type = DBType.MBidSougouAccountDB,
                    Key = BidTaskProject.AccountId.ToString()
                }, BidRunTask, out BidMemoryPostion, out BidMemoryGuid, out BidMemoryFlag, out BidMemoryComplateState);
                bidHandler.BidMemoryPostion = BidMemoryPostion;
                bidHandler.MemoryTaskuuid = BidMemoryGuid;
                bidHandler.BidMemoryCompleteStatus = BidMemoryComplateState;
                bidHandler.MemoryFlag = BidMemoryFlag;

                // The thread name joins keyword id and keyword text; as a background thread it
                // does not keep the process alive.
                var bidRunThread = new Thread(RunBidTimer)
                {
                    Name = bidHandler.MRunTask.Rule.KeywordId + "_" + bidHandler.MRunTask.Rule.Keyword,
                    IsBackground = true
                };
                bidRunThread.Start(bidHandler);
            }
            catch (Exception ex)
            {
                // Exceptions are logged, and the finally block still re-arms the timer, so the
                // loop keeps going.
                BidSogouLog.BidSogouTask.Print.Error("TASK-:", ex);
            }
            finally
            {
                // State is reset after the thread starts as well, so StopBidingTask is never left
                // waiting.
                BTaskThreadStartState = ETaskStartState.None;
                TimerExecBidTask.Change(FixedPause, Timeout.Infinite);
            }
        }

        /// <summary>
        /// 竞价开始
        /// </summary>
        /// <param name="target"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void RunBidTimer(object target)
        {
            // Defaults let the finally block run even if the cast or property reads fail; the
            // removal then targets keyword id 0.
            long keywordid = 0;
            long accountid = 0;
            ECompleteStatus CompleteStatus = 0;
            BidAlgorithm bidAlgorithm = null;
            try
            {
                // A non-BidAlgorithm argument gives null, the next line then throws, and the catch
                // logs it.
                bidAlgorithm = target as BidAlgorithm;
                keywordid = bidAlgorithm.MRunTask.Rule.KeywordId;
                accountid = bidAlgorithm.MRunTask.Rule.AccountId;
                // Blocks this thread for the whole run of the task and returns the status used
                // below.
                CompleteStatus = bidAlgorithm.ExecBidTask();
            }
            catch (Exception ex) 
            {
                Common.BidSogouLog.BidSogou.Print.Error("RunTimer:", ex);
            }
            finally 
            {
                //结束判断
                try 
                {
                    //移除出队列
                    BidAlgorithm outAlgorithm = null;
                    // Only the thread that actually removes the entry updates pause state and UI;
                    // if nothing is removed, it goes straight to queuing the result.
                    if (CurrTaskDictionary.TryRemove(keywordid,out outAlgorithm))
                    {
                        //竞价暂停&&无人工干预的关键词状态判断
                        if (CompleteStatus == ECompleteStatus.PauseOK)
                        {
                            // A PauseOK result with any other pause type is removed without a
                            // database or UI update.
                            if (outAlgorithm.MCancle != null && (outAlgorithm.MCancle.CancleType == EPasueType.HandPause_1
                                || outAlgorithm.MCancle.CancleType == EPasueType.AutoPause_0))
                            {
                                outAlgorithm.MRunTask.CurrentBidStatus = CompleteStatus;
                                // A manual pause is recorded as CancelOK, while an automatic pause
                                // keeps PauseOK.
                                if(outAlgorithm.MCancle.CancleType == EPasueType.HandPause_1) outAlgorithm.MRunTask.CurrentBidStatus = ECompleteStatus.CancelOK;
                                // Persists the paused state of just this keyword in the account
                                // database, together with the pause type.
                                BTask.PasueBidding(new DBKey()
                                {
                                    Key = accountid.ToString(),
                                    Type = DBType.MBidSougouAccountDB
                                }, new List<long>() { keywordid },outAlgorithm.MCancle.CancleType);
                                outAlgorithm.UpdateUI_Event(outAlgorithm, new BidUpdateUIEvent(EBidUpdateUIType.ResetKeywordState));
                            }
                        }
                        else
                        {
                            // Any status other than PauseOK removes the keyword from the UI and
                            // logs Message_6.
                            outAlgorithm.UpdateUI_Event(outAlgorithm, new BidUpdateUIEvent(EBidUpdateUIType.RemoveKeyword));
                            outAlgorithm.DisplayLog_Event(outAlgorithm, new BidPrintLogEvent(EBidLogType.Message_6));   
                        }
                    }

                    // The result is queued whether or not the removal succeeded, and its own try
                    // block keeps a failure here from hiding the earlier steps.
                    try
                    {
                        //加入结束队列
                        var TaskResult = new BidTaskResult();
                        TaskResult.KeywordId = keywordid;
                        TaskResult.AccountId = accountid;
                        TaskResult.ResStatus = CompleteStatus;
                        TaskResult.FinishTime = DateTime.Now;
                        BidResultAlarmManager.bidTaskResultCcollection.Add(TaskResult);
                    }
                    catch (Exception ex) 
                    { 
                        Common.BidSogouLog.BidSogou.Print.Error("BidResultAlarm:", ex);
                    }
                }
                catch(Exception ex) 
                {
                    Common.BidSogouLog.BidSogou.Print.Error("RunTimer:", ex); 
                }
            }
        }

        /// <summary>
        /// 优化竞价时间
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static MBidSleep GetMBidSleep(MBidRunTask rule)
        {
            // The default of 30 s local and 13 s service applies when the estimate mode is neither
            // Default nor Disable.
            var bidSleep = new MBidSleep()
            {
                LocalSleep = 30 * 1000,
                ServiceSleep = 13 * 1000
            };

            //陷阱，目标位置价格差距较小
            if (MBidSystemConfig.StepInterval >= 10)
            {
                // A StepInterval of 10 or more overrides the mode, and LocalSleep is PriceInterval
                // seconds; for example, PriceInterval 15 gives 15000 ms.
                bidSleep = new MBidSleep()
                {
                    LocalSleep = 1000 * MBidSystemConfig.PriceInterval,
                    ServiceSleep = 13 * 1000
                };
                return bidSleep;
            }

            if(rule.Rule.BidEstimateMode == EEnableEstimate.Default)
            {
                // Default estimate mode waits longer locally (40 s), and Disable waits 20 s;
                // ServiceSleep stays 13 s on every path.
                bidSleep = new MBidSleep()
                {
                    LocalSleep = 40 * 1000,
                    ServiceSleep = 13 * 1000
                };
            }
            else if(rule.Rule.BidEstimateMode == EEnableEstimate.Disable)
            {
                bidSleep = new MBidSleep()
                {
                    LocalSleep = 20 * 1000,
                    ServiceSleep = 13 * 1000
                };
            }
            return bidSleep;
        }

        /// <summary>
        /// 检查关键词过去是否有竞价记录
        /// 如果有，且位置与价格变化较小，跳过检测，直接竞价
        /// </summary>
        private static EBidMemory CheckBidMemoryPostion(
            DBKey key, 
            MBidRunTask rule,
            out MAdPostion memoryPosion,
            out string MemoryTaskuuid,
            out long MemoryFlag,
            out ECompleteStatus MemoryComplateState)
        {
            //赋予默认值
            memoryPosion = null;
            // The out parameters are set first because C# requires them on every return, including
            // the early ones and the catch.
            MemoryTaskuuid = string.Empty;
            MemoryFlag = 0;
            MemoryComplateState = ECompleteStatus.NONE;
            try
            {
                //检查是否启用记忆
                if (!mBidPermissions.IsMemory) return EBidMemory.CLOSE;
                //检查关key词记忆
                var rankMemory = BBidRankMemory.GetMBidRankMemory(
                    key,
                    rule.Rule.KeywordId,
                    (int)rule.Rule.Device,
                    rule.BidRegion);
                // With no stored memory for this keyword, device and region, the task runs a fresh
                // keyword check.
                if (rankMemory == null) return EBidMemory.OPEN_KEYWORD;
                //检查竞价完结规则
                var realNum = rule.Rule.DBIndex;
                // The database key appends DBIndex to the account key; for example, account key
                // "123" with index 2 gives "1232".
                var tasksRule = BBidRKeywordRules.GetMRuleByFinishTask(new DBKey()
                {
                    Type = DBType.MoreIndexBidRankDB,
                    Key = key.Key + realNum,
                }, rankMemory.FinishTaskuuid);
                // Memory is used only if its finishing task's rule exists and its completion
                // status matches the stored RankState.
                if (tasksRule == null || (int)tasksRule.CompleteStatus != rankMemory.RankState) return EBidMemory.OPEN_KEYWORD;
                //校准
                memoryPosion = rankMemory.CorrectMAdPostion();

                //抢排名竞价位置是否满足记忆的条件
                MAdPostion CurrState = new MAdPostion();
                // Compares the current position, rank and price for the task's device with the
                // calibrated memory; from here on, the early returns still hand back memoryPosion
                // set.
                if (rule.Rule.Device == EDeviceType.MOBILE)
                    CurrState = new MAdPostion() { Postion = rule.Rule.RCurrentMobilePostion, Price = rule.Rule.MbPrice, Ranking = rule.Rule.RCurrentMobileRank };
                else
                    CurrState = new MAdPostion() { Postion = rule.Rule.RCurrentPostion, Price = rule.Rule.PcPrice, Ranking = rule.Rule.RCurrentRank };
                //增加前必须价格和竞价位置一致，不然不能使用记忆，以免影响多账户竞价排位
                if (CurrState.ComparePostion(memoryPosion) != 0 || CurrState.Price != memoryPosion.Price)
                    return EBidMemory.OPEN_KEYWORD;

                //获取记忆
                if (!BBidRankMemory.ModifyMBidRankMemory(key, rankMemory.FinishTaskuuid, memoryPosion, realNum))
                    return EBidMemory.OPEN_KEYWORD;
                // Flag, task uuid and completion status are set only after ModifyMBidRankMemory
                // succeeds, and only then is OPEN_TASK returned.
                MemoryFlag = rankMemory.RuleFlag;
                MemoryTaskuuid = rankMemory.FinishTaskuuid;
                MemoryComplateState = tasksRule.CompleteStatus;
                return EBidMemory.OPEN_TASK;//打开后任务记忆
            }
            catch (Exception ex)
            {
                // Any exception disables memory for this run, although memoryPosion may already
                // have been set.
                BidSogouLog.BidSogouTask.Print.Error("BidMemory:",ex);
                return EBidMemory.CLOSE;
            }
        }
    }
}
