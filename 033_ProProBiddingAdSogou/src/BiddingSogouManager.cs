/*
 * Runs Sogou keyword bid adjustment as a timer loop that hands each pending task to its own
 * background thread and caps how many normal tasks run at once. StartTimer or InitPause arms a
 * one-shot timer. Each tick pulls the next task from BidTemplate.GetRunBidTask, raises the running
 * counter, starts ThreadPoolStartTask and re-arms the timer with a delay that depends on what it
 * found. The worker runs the bid through a BidTemplate, maps the result to a bidding status,
 * updates the task, bidding and keyword rows, schedules the next round for unpaused bids, and
 * raises CompleteBidding_Event with rank and price direction summaries. ShowContinueControl must
 * run before InitPause because it fills bidKey and bidList, which InitPause reads.
 */
using Pro.Common;
using Pro.Exceptions;
using Pro.Log;
using Pro.Model.Bidding;
using Pro.ProBiddingAd.Common;
using Pro.ProBiddingAd.Sogou.Common;
using Pro.Model.Enum;
using Pro.Model;
using Pro.Model.Sogou;
using System;
using System.Collections.Generic;
using System.Linq;
using Pro.Bll.Sogou;
using System.Threading;
using Pro.Bll.Bidding;
using MBidSleep = Pro.Bidding.Model.MBidSleep;
using MelriRio;
using System.Windows;

namespace Pro.ProBiddingAd.Sogou
{
    public class BiddingSogouManager
    {
        /// <summary>
        /// Cap the timer tick checks against _sogouCurNumber; with the default of 10, an eleventh
        /// normal task waits until a worker finishes and lowers the counter.
        /// </summary>
        private int _sogouMaxNumber = 10;
        /// <summary>
        /// 最大并发调价数(普通)
        /// </summary>
        public int MaxNumber
        {
            get { return _sogouMaxNumber; }
            set { _sogouMaxNumber = value; }
        }

        private int _sogouTopspeedMaxNumber = 10;
        /// <summary>
        /// 最大并发调价数(极速)
        /// </summary>
        public int TopspeedMaxNumber
        {
            get { return _sogouTopspeedMaxNumber; }
            set { _sogouTopspeedMaxNumber = value; }
        }
        /// <summary>
        /// Every DBKey built from this field targets the Sogou bidding store; keyword rows use a
        /// per-account Network_DB key instead.
        /// </summary>
        DBType Network = DBType.Sogou;
        DateTime adatetimerSogou = DateTime.Now;

        public delegate void DelegateCompleteBidding(CompleteBiddingInfo completeinfo);
        /// <summary>
        /// Backing delegate handed to each BidTemplate, so subscribers receive that template's
        /// progress updates.
        /// </summary>
        private BidTemplate.DelegateUpdateBidInfo m_Bid_Event;
        public event BidTemplate.DelegateUpdateBidInfo UpdateBidInfo_Event
        {
            // The accessor is lock-free: if another thread swapped the delegate between the read
            // and the CompareExchange, the loop retries with the newer value, so concurrent
            // subscriptions are not lost.
            add
            {
                BidTemplate.DelegateUpdateBidInfo handler = this.m_Bid_Event;
                BidTemplate.DelegateUpdateBidInfo comparand;
                do
                {
                    comparand = handler;
                    BidTemplate.DelegateUpdateBidInfo value2 = (BidTemplate.DelegateUpdateBidInfo)Delegate.Combine(comparand, value);
                    handler = System.Threading.Interlocked.CompareExchange<BidTemplate.DelegateUpdateBidInfo>(ref this.m_Bid_Event, value2, comparand);
                }
                while (handler != comparand);
            }
            remove
            {
                BidTemplate.DelegateUpdateBidInfo handler = this.m_Bid_Event;
                BidTemplate.DelegateUpdateBidInfo comparand;
                do
                {
                    comparand = handler;
                    BidTemplate.DelegateUpdateBidInfo value2 = (BidTemplate.DelegateUpdateBidInfo)Delegate.Remove(comparand, value);
                    handler = System.Threading.Interlocked.CompareExchange<BidTemplate.DelegateUpdateBidInfo>(ref this.m_Bid_Event, value2, comparand);
                }
                while (handler != comparand);
            }
        }
        /// <summary>
        /// When this is null, ThreadPoolStartTask skips the keyword status update and the whole
        /// completion summary.
        /// </summary>
        private DelegateCompleteBidding m_DelegateCompleteBidding;
        /// <summary>
        /// 调价完成回调消息
        /// </summary>
        public event DelegateCompleteBidding CompleteBidding_Event
        {
            // Same compare-and-swap retry as UpdateBidInfo_Event, so concurrent add and remove
            // calls cannot overwrite each other.
            add
            {
                DelegateCompleteBidding handler = this.m_DelegateCompleteBidding;
                DelegateCompleteBidding comparand;
                do
                {
                    comparand = handler;
                    DelegateCompleteBidding value2 = (DelegateCompleteBidding)Delegate.Combine(comparand, value);
                    handler = System.Threading.Interlocked.CompareExchange<DelegateCompleteBidding>(ref this.m_DelegateCompleteBidding, value2, comparand);
                }
                while (handler != comparand);
            }
            remove
            {
                DelegateCompleteBidding handler = this.m_DelegateCompleteBidding;
                DelegateCompleteBidding comparand;
                do
                {
                    comparand = handler;
                    DelegateCompleteBidding value2 = (DelegateCompleteBidding)Delegate.Remove(comparand, value);
                    handler = System.Threading.Interlocked.CompareExchange<DelegateCompleteBidding>(ref this.m_DelegateCompleteBidding, value2, comparand);
                }
                while (handler != comparand);
            }
        }
        /// <summary>
        /// 搜狗初始化
        /// </summary>
        public void Initialize()
        {
            BManager.InitializeSogou();
        }
        /// <summary>
        /// 启动调价定时器
        /// </summary>
        public void StartTimer()
        {
            // Guard so a second call does not start a second, parallel timer loop.
            if (isStartTimer)
            {
                return;
            }
            // Runs before the timer exists, so the user decides about leftover tasks before any
            // tick can pick them up.
            SetBidKeywordLoad();
            //初始化定时器
            TimerTaskManager = new Timer(TimerTaskManagerStart, false, 1000, System.Threading.Timeout.Infinite);
            isStartTimer = true;
        }
        /// <summary>
        /// 设置关键词载入(暂停)(继续中断调价任务)
        /// </summary>
        private void SetBidKeywordLoad()
        {
            try
            {
                //关键词载入
                DBKey dbkey = new DBKey() { Type = Network };
                //关键词载入(调价任务载入)
                BidStartOrExit.IsBidStartSogou = true;
                // Tasks left running in the Sogou store; an empty list skips the dialog.
                List<string> bidList = BTask.GetRunningTasks(dbkey);
                if (bidList.Count > 0)
                {
                    if (MessageDialog.Show("上次尚有" + bidList.Count + "个关键词还未调价完成，是否继续调价？", "提示",
                       MessageBoxButton.YesNo) == MessageBoxResult.No)
                    {
                        BBidding.BiddingIniPause(dbkey, bidList.ToArray());
                    }
                }
            }
            catch (Exception ex)
            {
                MyLog.BiddingSogou.Print.Error("设置关键词启动时失败,SetBidKeywordLoad", ex);
            }
        }

        /// <summary>
        /// Filled by ShowContinueControl and read later by InitPause; InitPause needs them set
        /// first.
        /// </summary>
        DBKey bidKey;
        List<string> bidList;
        /// <summary>
        /// 判断是否给出继续调价的提示
        /// </summary>
        public bool ShowContinueControl(out string count)
        {
            count = "0";
            //关键词载入
            if (isStartTimer)
            {
                return false;
            }
            bidKey = new DBKey() { Type = Network };
            BidStartOrExit.IsBidStartSogou = true;
            bidList = BTask.GetRunningTasks(bidKey);
            if (bidList.Count > 0)
            {
                count = bidList.Count.ToString();
                return true;
            }
            return false;
        }
        /// <summary>
        /// 继续调价
        /// </summary>
        public void InitPause()
        {
            try
            {
                BBidding.BiddingIniPause(bidKey, bidList.ToArray());
            }
            catch (Exception ex)
            {
                MyLog.BiddingQH360.Print.Error("设置关键词启动时失败,SetBidKeywordLoad", ex);
            }
            finally
            {
                //初始化定时器
                TimerTaskManager = new Timer(TimerTaskManagerStart, false, 1000, System.Threading.Timeout.Infinite);
                isStartTimer = true;
            }
        }
        #region 启动Timer任务
        Timer TimerTaskManager = null;//启动Timer任务
        /// <summary>
        /// Changed with Interlocked; the timer tick adds to it and each worker's finally subtracts
        /// from it.
        /// </summary>
        int _sogouCurNumber = 0;//搜狗当前任务数(正常任务)
        int _sogouTopspeedCurNumber = 0;//搜狗当前任务数(极速任务)
        bool isStartTimer = false;//是否启动成功
        /// <summary>
        /// 定时器启动
        /// </summary>
        /// <param name="value"></param>
        private void TimerTaskManagerStart(object value)
        {
            // Delay before the next tick: 1 ms after dispatching a task or after an exception,
            // 1000 ms when at the cap, 3000 ms when no task is due.
            int ms = 1;
            try
            {
                if (_sogouCurNumber >= _sogouMaxNumber)
                {
                    ms = 1000;
                    return;
                }
                //任务次数分析判断
                MRunTask task = BidTemplate.GetRunBidTask(Network);
                if (task == null)
                {
                    ms = 3000;
                    return;
                }
                // Raised before the thread starts so the next tick already counts this task;
                // ThreadPoolStartTask's finally lowers it again.
                Interlocked.Increment(ref _sogouCurNumber);
                // The worker's finally reads Tag to choose which counter to lower; false selects
                // the normal counter raised just above.
                task.Tag = false;//普通调价

                // A dedicated background thread per task, so running bids do not keep the process
                // alive on exit.
                Thread thread = new Thread(ThreadPoolStartTask);
                thread.IsBackground = true;
                thread.Start(task);
            }
            catch (Exception ex)
            {
                MyLog.BiddingSogou.Print.Error("TimerTaskManagerStart is error", ex);
            }
            finally
            {
                // Re-arming in finally keeps the loop alive after an early return or an exception.
                TimerTaskManager.Change(ms, System.Threading.Timeout.Infinite);
            }
        }
        /// <summary>
        /// 调价具体实施
        /// </summary>
        /// <param name="value"></param>
        private void ThreadPoolStartTask(object value)
        {
            MRunTask task = (MRunTask)value;
            try
            {
            InterfaceBidding _InterfaceBidding = new BiddingSogouInstance();
            // Builds a fresh template per task with Sogou's bidding implementation and sleeps of 8
            // s local and 13 s service.
            BidTemplate template = new BidTemplate(Network, _InterfaceBidding, new MBidSleep() { LocalSleep = 8 * 1000, ServiceSleep = 13 * 1000 });
            template.MinInterval = 0.2;
            // Copies the handlers present now; subscribers added later do not reach this run.
            template.UpdateBidInfo_Event = m_Bid_Event;
            ECompleteStatus _Status = template.RunBidTask(task);
            //更新
            MBidding bidding = new MBidding();
            bidding.Biddinguuid = template.RunTask.Bidding.Biddinguuid;
            bidding.Keyword = template.RunTask.Bidding.Keyword;
            bidding.Ways = template.RunTask.Bidding.Ways;
            if (template.ReturnPostion != null)
            {
                bidding.BidUrl = template.ReturnPostion.BidUrl;
                bidding.PreAdUrl = template.ReturnPostion.PreAdUrl;
                bidding.LastAdUrl = template.ReturnPostion.LastAdUrl;
            }
            // A KeywordStatus of -1 leaves the field unset on the update object.
            if (template.RunTask.KeywordStatus != -1)
            {
                bidding.KeywordStatus = template.RunTask.KeywordStatus;
            }
            //确定调价方式是否暂停
            if (template.RunTask.Bidding.Ways == EBiddingWays.Fixed || template.RunTask.Bidding.Ways == EBiddingWays.立即下线)
            {
                bidding.BiddingPause = EBiddingPause.Pause;
            }
            else
            {
                bidding.BiddingPause = BBidding.GetIsPause(new DBKey() { Type = Network }, bidding.Biddinguuid);
            }
            // Maps the run result: Success, price limits, missing position, pause-after-success
            // and match failure give Wait; retryable failures give Running; stop results give
            // Complete; StopMaxNumber gives CompleteMaxBidErr; unlisted values fall back to Wait.
            EBiddingStatus biddingStatus = EBiddingStatus.Wait;
            bidding.Status = _Status;
            switch (_Status)
            {
                case ECompleteStatus.Success:
                    biddingStatus = EBiddingStatus.Wait;
                    break;
                case ECompleteStatus.Again:
                case ECompleteStatus.Unknown:
                case ECompleteStatus.Exception:
                case ECompleteStatus.LocalFail:
                case ECompleteStatus.Verify:
                case ECompleteStatus.LocalCookieError:
                    biddingStatus = EBiddingStatus.Running;
                    break;
                case ECompleteStatus.Stop:
                case ECompleteStatus.StopCookie:
                case ECompleteStatus.StopQTWCookie:
                case ECompleteStatus.StopQTWBalance:
                    biddingStatus = EBiddingStatus.Complete;
                    break;
                case ECompleteStatus.StopMaxNumber://达到最大调价次数
                    biddingStatus = EBiddingStatus.CompleteMaxBidErr;
                    break;
                case ECompleteStatus.MaxPrice:
                case ECompleteStatus.MinPrice:
                case ECompleteStatus.NoBIDPosition:
                case ECompleteStatus.StopPauseAfterSuccess://出价成功后暂停
                case ECompleteStatus.MatchFail:
                    biddingStatus = EBiddingStatus.Wait;
                    break;
                default:
                    biddingStatus = EBiddingStatus.Wait;
                    break;
            }
            bidding.BiddingStatus = biddingStatus;

            //调价成功发送截图
            if (bidding.BiddingStatus == EBiddingStatus.Wait)
            {
                var miredorSendBidData = new Pro.ProBiddingAd.Sogou.Common.MiredorSendBidData();
                miredorSendBidData.AsyncSendBidData(template);
            }

            bidding.CompleteStatus = _Status;
            //更新
            MTask upTask = new MTask();
            upTask.Taskuuid = task.Task.Taskuuid;
            upTask.Status = _Status;
            upTask.EndTime = DateTime.Now;
            BManager.ICommand_TaskUpdate(Network, upTask);
            bool isAddTask = false;
            //处理循环任务启动
            if (bidding.BiddingPause == EBiddingPause.Normal)
            {
                //加入下一次任务
                MTask newtask = new MTask();
                DateTime? time = DateTime.Now.AddMinutes(template.RunTask.Rule.ScheduleInterval);
                if (template.RunTask.Bidding.OptHours != null)
                {
                    time = template.RunTask.Bidding.OptHours.GetBeginTime(template.RunTask.Bidding.StartDate, template.RunTask.Bidding.EndDate, time.Value);
                }
                else
                {
                    newtask.BeginTime = time.Value;
                }
                if (time != null)
                {
                    newtask.Taskuuid = MyTools.NewGuid();
                    newtask.Biddinguuid = template.RunTask.Bidding.Biddinguuid;
                    newtask.Count = 0;
                    newtask.BeginTime = time.Value;
                    newtask.EndTime = newtask.BeginTime.AddDays(1);
                    newtask.Priority = template.RunTask.Bidding.Priority;
                    newtask.Status = ECompleteStatus.Wait;
                    BManager.ICommand_TaskInsert(Network, newtask);
                    isAddTask = true;
                }
            }

            // The starting position prefers the first one observed and falls back to the current
            // one.
            if (template.TheFirstADPostion != null)
            {
                bidding.OrgPostion = (int)template.TheFirstADPostion.Postion;
                bidding.OrgRank = template.TheFirstADPostion.Ranking;
            }
            else if (template.CurrentADPostion != null)
            {
                bidding.OrgPostion = (int)template.CurrentADPostion.Postion;
                bidding.OrgRank = template.CurrentADPostion.Ranking;
            }
            // The rank and price the round ended on, where the keyword page and the analysis list read them.
            if (template.ReturnPostion != null)
            {
                bidding.CurrentPostion = template.ReturnPostion.Postion;
                bidding.CurrentRank = template.ReturnPostion.Ranking;
                // A mobile round's position holds the mobile bid (the keyword's price times Groupratio); a PC round's mobile bid is its price times it.
                bidding.MobilePrice = template.isMobileBid ? template.ReturnPostion.Price : Math.Round(template.ReturnPostion.Price * template.RunTask.MobileRatio, 2, MidpointRounding.AwayFromZero);
                // A mobile round divides back to the keyword price, e.g. 1.50 with Groupratio 1.2
                // gives 1.25, rounded half away from zero.
                bidding.CurrentPrice = template.isMobileBid ? Math.Round(template.ReturnPostion.Price / template.Groupratio, 2, MidpointRounding.AwayFromZero) : template.ReturnPostion.Price;
            }
            bidding.FinishDate = upTask.EndTime;
            BManager.ICommand_BiddingUpdate(Network, bidding);
            // The round's log line, from the bidding row just stored.
            BTaskLog.Add(new DBKey() { Type = Network }, task.Task.Taskuuid, bidding.Biddinguuid);

            //关键词表价格修改
            if (template.TheLastADPostion != null)
            {
                double newPrice = template.TheLastADPostion.Price;
                double oldprice = template.OriginalPrice;
                if (template.isMobileBid)
                {
                    //如果是移动端将平台折扣除掉
                    newPrice = Math.Round(newPrice / template.Groupratio, 2, MidpointRounding.AwayFromZero);
                    oldprice = Math.Round(oldprice / template.Groupratio, 2, MidpointRounding.AwayFromZero);
                }
                // Keyword rows live in the account's Network_DB store and are found by KeywordId;
                // if none is found, the keyword update is skipped.
                DBKey tempDBKey = new DBKey() { Key = task.Bidding.AccountId.ToString(), Type = DBType.Network_DB };
                string keyworduuid = BKeyword.GetKeyworduuidById(tempDBKey, task.Bidding.KeywordId);
                if (!string.IsNullOrEmpty(keyworduuid))
                {
                    MKeyWord keyobj = new MKeyWord();
                    keyobj.KeyWorduuid = keyworduuid;
                    // Normal and Fixed ways store the PC snapshot path; every other way stores the
                    // mobile one.
                    if (template.RunTask.Bidding.Ways == EBiddingWays.Normal
                        || template.RunTask.Bidding.Ways == EBiddingWays.Fixed)
                    {
                        keyobj.SnapShotPath = template.TheLastADPostion.FileName;
                    }
                    else
                    {
                        keyobj.MobileSnapShotPath = template.TheLastADPostion.FileName;
                    }
                    // The price is written only when it changed and is at least 0.01; otherwise
                    // the update carries just the snapshot path.
                    if (newPrice != oldprice && newPrice >= 0.01)
                    {
                        keyobj.Price = newPrice;
                        keyobj.PriceBackup = keyobj.Price;
                        keyobj.OnlineStatus = (Pro.Model.Enum.SogouEnum.StatusAll)bidding.KeywordStatus;
                        keyobj.PriceTag = Pro.Model.Enum.SogouEnum.ColumnState.nomody;
                    }
                    BKeyword.Update(tempDBKey, keyobj);
                }
            }
            // All steps below run only when someone subscribes to CompleteBidding_Event.
            if (m_DelegateCompleteBidding != null)
            {
                //修改关键词状态为完成
                DBKey tempDBKey = new DBKey() { Key = task.Bidding.AccountId.ToString(), Type = DBType.Network_DB };
                string keyworduuid = BKeyword.GetKeyworduuidById(tempDBKey, task.Bidding.KeywordId);
                if (!string.IsNullOrEmpty(keyworduuid))
                {
                    BKeyword.Update(tempDBKey, new MKeyWord() { KeyWorduuid = keyworduuid, BiddingStatus = bidding.Status });
                }
                //是否是移动排名与PC相同
                int pcrank = _CompareAdpostion(template.TheFirstADPostion, template.ReturnPostion);
                int pcrankChange = 0;
                int mobilerankChange = 0;
                if (template.isMobileBid)
                {
                    mobilerankChange = pcrank;
                }
                else
                {
                    pcrankChange = pcrank;
                }
                #region 价格调价结果

                // Price direction is "1" up, "-1" down, "0" unchanged or no final position. A PC
                // price of 2.00 with MobileRatio 1.5 gives a mobile price of 3.00, which is
                // compared with InitMobilePrice.
                double PCInitPrice = template.RunTask.Bidding.InitPrice;
                double MobileInitPrice = template.RunTask.Bidding.InitMobilePrice;
                double PCCurrentPrice = 0, MobileCurrentPrice = 0;
                string pc_priceResult = "", mobile_priceResult = "";
                if (template.TheLastADPostion == null)
                {
                    pc_priceResult = mobile_priceResult = "0";
                }
                else
                {
                    if (template.isMobileBid)
                    {
                        MobileCurrentPrice = template.TheLastADPostion.Price;
                        PCCurrentPrice = Math.Round(MobileCurrentPrice / template.Groupratio, 2, MidpointRounding.AwayFromZero);
                    }
                    else
                    {
                        PCCurrentPrice = template.TheLastADPostion.Price;
                        MobileCurrentPrice = Math.Round(PCCurrentPrice * template.RunTask.MobileRatio, 2, MidpointRounding.AwayFromZero);
                    }
                    if (PCCurrentPrice == PCInitPrice)
                    {
                        pc_priceResult = "0";
                    }
                    else
                    {
                        pc_priceResult = PCCurrentPrice > PCInitPrice ? "1" : "-1";
                    }
                    if (MobileCurrentPrice == MobileInitPrice)
                    {
                        mobile_priceResult = "0";
                    }
                    else
                    {
                        mobile_priceResult = MobileCurrentPrice > MobileInitPrice ? "1" : "-1";
                    }
                }
                #endregion
                // Runs synchronously on this worker thread; a throwing handler is caught and
                // logged below, and the counter is still lowered.
                m_DelegateCompleteBidding(new CompleteBiddingInfo()
                {
                    KeywordId = task.Bidding.KeywordId,
                    Bidding = bidding,
                    IsaddTask = isAddTask,
                    MobileRankChange = mobilerankChange.ToString(),
                    PCRankChange = pcrankChange.ToString(),
                    PCPriceChange = pc_priceResult,
                    MobilePriceChange = mobile_priceResult
                });
            }
            }
            catch (Exception ex)
            {
                MyLog.BiddingSogou.Print.Error("ThreadPoolStartTask is error", ex);
            }
            finally
            {
                // Lowers whichever counter matches the Tag set when the task was dispatched.
                if ((bool)task.Tag)
                {
                    Interlocked.Decrement(ref _sogouTopspeedCurNumber);
                }
                else
                {
                    Interlocked.Decrement(ref _sogouCurNumber);
                }
            }
        }

        /// <summary>
        /// 排名结果
        /// </summary>
        /// <param name="firstPost">当前广告排名/开始调价排名</param>
        /// <param name="secondPost">完成后排名</param>
        /// <returns></returns>
        private int _CompareAdpostion(MADPostion firstPost, MADPostion secondPost)
        {
            if (firstPost == null || secondPost == null)
            {
                return 0;
            }
            if (firstPost.Postion == secondPost.Postion && firstPost.Ranking == secondPost.Ranking)
            {
                return 0;
            }
            if (firstPost.Postion == secondPost.Postion && firstPost.Ranking > secondPost.Ranking)
            {
                return 1;
            }
            if (firstPost.Postion == secondPost.Postion && firstPost.Ranking < secondPost.Ranking)
            {
                return -1;
            }
            if (firstPost.Postion == EPostionType.Sincere)
            {
                return -1;
            }
            else
            {
                return 1;
            }
        }

        /// <summary>
        /// Payload for CompleteBidding_Event; the change fields carry "1", "-1" or "0" as text.
        /// </summary>
        public class CompleteBiddingInfo
        {
            public long KeywordId { get; set; }
            public MBidding Bidding { get; set; }
            public bool IsaddTask { get; set; }
            public string PCRankChange { get; set; }
            public string MobileRankChange { get; set; }
            public string PCPriceChange { get; set; }
            public string MobilePriceChange { get; set; }
        }
        #endregion
    }
}
