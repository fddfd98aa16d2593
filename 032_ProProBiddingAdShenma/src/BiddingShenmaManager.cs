/*
 * Runs the automatic bid-adjustment loop for one network. A self-rescheduling one-shot timer pulls
 * one pending run task at a time from BidTemplate.GetRunBidTask and starts a background thread for
 * it, and a counter caps how many threads run at once. Each worker adds per-account config to the
 * task, resets the keyword's bidding and keyword rows, and lets a BidTemplate run the round. It
 * then stores the result on the bidding row, closes the task and may queue the next one, updates
 * the keyword row, raises the completion event, and writes the reached rank to rank memory.
 * Workers are listed by keyword id in a static table so StopBid can abort them.
 * ShowContinueControl must run before InitPause, because it loads the keys that InitPause reads.
 */
using Pro.Bll.Bidding;
using Pro.Bll.Shenma;
using Pro.Common;
using Pro.Exceptions;
using Pro.Log;
using Pro.Model;
using Pro.Model.Bidding;
using Pro.Model.Bidding.Enum;
using Pro.Model.Enum;
using Pro.Model.ProConfig;
using Pro.Model.Shenma;
using Pro.ProBiddingAd.Common;
using Pro.ProBiddingAd.Shenma.Common;
using Pro.ProjectInterfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Pro.Bidding.Model;

namespace Pro.ProBiddingAd.Shenma
{
    public class BiddingShenmaManager
    {
        #region 定义
        /// <summary>
        /// 一次调价完成后的反馈
        /// </summary>
        /// <param name="completeinfo"></param>
        public delegate void DelegateCompleteBidding(CompleteBiddingInfo completeinfo);

        /// <summary>
        /// 一次调价完成后的反馈
        /// </summary>
        public class CompleteBiddingInfo
        {
            public long KeywordId { get; set; }
            public MBidding Bidding { get; set; }
            public bool IsaddTask { get; set; }
            /// <summary>
            /// Rank movement on the device bid in this round, as "1" (moved up), "-1" (moved down)
            /// or "0", taken from _CompareAdpostion; the other device's field stays "0".
            /// </summary>
            public string PCRankChange { get; set; }
            public string MobileRankChange { get; set; }
            /// <summary>
            /// "1", "-1" or "0" as the final PC price is above, below or equal to the bidding's
            /// InitPrice, and also "0" when the round produced no last position. MobilePriceChange
            /// compares against InitMobilePrice the same way.
            /// </summary>
            public string PCPriceChange { get; set; }
            public string MobilePriceChange { get; set; }
        }
        #endregion

        #region 变量
        /// <summary>
        ///  调价接口
        /// </summary>
        private DBType Network = DBType.BiddingShenma;
        /// <summary>
        /// Handed to every BidTemplate a worker creates and also invoked directly by IniBidKeword,
        /// so its handlers run on worker threads.
        /// </summary>
        private BidTemplate.DelegateUpdateBidInfo UpdateBidInfo;
        /// <summary>
        /// Raised once per finished round at the end of FinishUpdateUI, on the worker thread, after
        /// the keyword row has been written.
        /// </summary>
        private DelegateCompleteBidding CompleteBidding;
        /// <summary>
        /// Created by StartTimer with an infinite period, so it fires only once.
        /// TimerTaskManagerStart re-arms it in its finally block, which means only one scheduling
        /// callback is in flight at a time.
        /// </summary>
        private Timer TimerTaskManager;
        private int _MaxNumber = 10;//最大线程
        /// <summary>
        /// Number of worker threads currently running. It is raised in TimerTaskManagerStart before
        /// a thread starts and lowered in the outermost finally of ThreadPoolStartTask, so it also
        /// drops when a worker is aborted.
        /// </summary>
        private int _CurNumber;
        private int _TopspeedMaxNumber = 10;//Topspeed最大线程
        /// <summary>
        /// Static, so every manager instance shares it. It maps a keyword id to the thread bidding
        /// that keyword, and every access locks the dictionary itself. A second task for the same
        /// keyword replaces the earlier entry.
        /// </summary>
        public static Dictionary<long, Thread> DicMThreads = new Dictionary<long, Thread>();
        DateTime adatetimerShenma = DateTime.Now;
        /// <summary>
        /// 是否启动调价服务
        /// </summary>
        private bool isStartTimer = false;
        /// <summary>
        /// 是否从Rank先调价，设置true
        /// </summary>
        private bool isRankApi = false;
        /// <summary>
        /// 是否预估调价
        /// </summary>
        private bool ispreview = false;
        /// <summary>
        /// Filled by ShowContinueControl and read by InitPause; until ShowContinueControl has run,
        /// bidList is null.
        /// </summary>
        private DBKey bidKey;
        private List<string> bidList;
        #endregion

        #region 外部事件
        /// <summary>
        /// 数据库事件
        /// </summary>
        public event BidTemplate.DelegateUpdateBidInfo UpdateBidInfo_Event
        {
            add
            {
                this.UpdateBidInfo += value;
            }
            remove
            {
                this.UpdateBidInfo -= value;
            }
        }

        /// <summary>
        /// 调价完成后反馈事件
        /// </summary>
        public event DelegateCompleteBidding CompleteBidding_Event
        {
            add
            {
                this.CompleteBidding += value;
            }
            remove
            {
                this.CompleteBidding -= value;
            }
        }

        public bool IsRankApi
        {
            get
            {
                return isRankApi;
            }
            set
            {
                isRankApi = value;
            }
        }

        public bool IsPreview
        {
            get
            {
                return ispreview;
            }
            set
            {
                ispreview = value;
            }
        }

        /// <summary>
        /// A new value takes effect on the next timer callback. Lowering it below the running count
        /// only stops new workers from starting; running ones carry on.
        /// </summary>
        public int MaxNumber
        {
            get
            {
                return this._MaxNumber;
            }
            set
            {
                this._MaxNumber = value;
            }
        }

        public int TopspeedMaxNumber
        {
            get
            {
                return _TopspeedMaxNumber;
            }
            set
            {
                _TopspeedMaxNumber = value;
            }
        }
        #endregion

        #region 启动调价
        /// <summary>
        /// 程序启动，初始化
        /// </summary>
        public void Initialize()
        {
            BManager.InitializeShenma();
        }

        /// <summary>
        /// 启动调价服务
        /// </summary>
        public void StartTimer()
        {
            // A second call is ignored, so an instance only ever has one timer and one scheduling
            // chain.
            if (isStartTimer)
            {
                return;
            }
            // The first pull comes after 1000 ms. Timeout.Infinite makes the timer one-shot, and
            // the callback decides each following delay.
            this.TimerTaskManager = new Timer(new TimerCallback(TimerTaskManagerStart), false, 1000, Timeout.Infinite);
            this.isStartTimer = true;
        }
        /// <summary>
        /// 显示需不需要显示续跑界面
        /// </summary>
        /// <param name="count">任务总数</param>
        /// <returns></returns>
        public bool ShowContinueControl(out string count)
        {
            count = "0";
            // Once bidding has started nothing is offered for resuming, and bidKey and bidList are
            // left as they were.
            if (isStartTimer)
            {
                return false;
            }
            bidKey = new DBKey() { Type = this.Network };
            BidStartOrExit.IsBidStartShenma = true;
            //读取暂停的关键词
            bidList = BTask.GetRunningTasks(bidKey);

            // A null list and an empty list both mean there is nothing to resume, and count stays
            // "0". Otherwise count is the number of running task ids as text, for example "12".
            if (bidList == null || bidList.Count <= 0)
            {
                return false;
            }
            count = bidList.Count.ToString();
            return true;
        }
        /// <summary>
        /// 初始化关键词暂停
        /// </summary>
        public void InitPause()
        {
            try
            {
                // Relies on bidKey and bidList from ShowContinueControl. If it is called before
                // that, bidList is null, the call throws, and the catch below only logs the
                // failure.
                List<MBidding> keywordList = BBidding.BiddingIniPause(bidKey, bidList.ToArray());

                //设置关键词状态
                Dictionary<long, List<string>> dicAccountIdKeytuuidList = new Dictionary<long, List<string>>();//以AccountID为单位调价
                // Groups keyword ids by account, because keyword rows are stored per account and
                // keyed by AccountId; items with KeywordId <= 0 are dropped. Two items of account
                // 7 with keyword ids 11 and 12 give {7: ["11", "12"]}.
                foreach (MBidding item in keywordList)
                {
                    if (item.KeywordId > 0)
                    {
                        if (dicAccountIdKeytuuidList.ContainsKey(item.AccountId))
                        {
                            dicAccountIdKeytuuidList[item.AccountId].Add(item.KeywordId.ToString());
                        }
                        else
                        {
                            dicAccountIdKeytuuidList.Add(item.AccountId, new List<string>() { item.KeywordId.ToString() });
                        }
                    }
                }
                foreach (var item in dicAccountIdKeytuuidList)
                {
                    if (item.Value.Count > 0)
                    {
                        // Keyword rows use DBType.Shenma with the account id as key, while bidding
                        // and task data use Network with no key.
                        DBKey accountKey = new DBKey() { Key = item.Key.ToString(), Type = DBType.Shenma };
                        MKeyWord mkeyword = new MKeyWord();
                        mkeyword.BiddingStatus = ECompleteStatus.BiddingPaused;
                        // One update per account sets BiddingStatus to BiddingPaused on the
                        // keyword rows whose KeywordId matches that account's id list.
                        BKeyWord.Update(accountKey, mkeyword, new List<SqlWhere>() 
                        {
                            new SqlWhere(){
                             ColumnName = EKeyWord.KeywordId.ToString(), 
                             Search     = SearchSign.IsEqualT, 
                             Value      = item.Value.ToArray() 
                            }
                        });
                    }
                }

            }
            catch (Exception ex)
            {
                MyLog.BiddingShenma.Print.Error("设置关键词暂停时失败,InitPause", ex);
            }

        }
        #endregion

        #region Restart
        /// <summary>
        /// 调价线程开始(时间到了之后的获取任务线程)
        /// </summary>
        /// <param name="value"></param>
        void TimerTaskManagerStart(Object value)
        {
            // Delay until the next callback, set by whichever branch runs. It is 1 ms after a
            // worker starts, so the next task is pulled at once; 1000 ms when all worker slots are
            // busy; 3000 ms when no task is due. It stays 1 if an exception is thrown first.
            int period = 1;
            try
            {
                // Caps the number of concurrent worker threads at MaxNumber. _CurNumber is raised
                // on the timer thread and lowered on worker threads through Interlocked.
                if (_CurNumber >= this._MaxNumber)
                {
                    period = 1000;
                    return;
                }

                // Takes one pending task for this network per callback, so at most one worker
                // starts per tick.
                MRunTask mRunTask = BidTemplate.GetRunBidTask(this.Network);
                if (mRunTask == null)
                {
                    period = 3000;
                    return;
                }

                // Counted before the thread starts, so the next callback already sees the slot as
                // taken even if the worker has not begun.
                Interlocked.Increment(ref this._CurNumber);
                mRunTask.Tag = false;
                Thread thread = new Thread(new ParameterizedThreadStart(ThreadPoolStartTask));
                // A background thread, so rounds still running do not keep the process alive on
                // exit.
                thread.IsBackground = true;
                // Registered before Start so StopBid can find the thread as soon as it runs; the
                // worker removes the entry itself when it finishes.
                lock (BiddingShenmaManager.DicMThreads)
                {
                    DicMThreads[mRunTask.Bidding.KeywordId] = thread;
                }
                thread.Start(mRunTask);
            }
            catch (Exception err)
            {
                MyLog.BiddingShenma.Print.Error("TimerTaskManagerStart is error", err);
            }
            finally
            {
                // Re-arms the one-shot timer after the early returns and after an exception too,
                // which keeps the loop going.
                this.TimerTaskManager.Change(period, Timeout.Infinite);
            }
        }
        /// <summary>
        /// 启动子线程调价
        /// </summary>
        /// <param name="value"></param>
        private void ThreadPoolStartTask(object value)
        {
            try
            {
                MRunTask mRunTask = null;
                BidTemplate runBid = null;
                long keywordId = 0;
                try
                {
                    // Throws when the thread argument is not an MRunTask; the exception is logged
                    // below and keywordId stays 0.
                    mRunTask = getMRunTask(value);
                    runBid = getBidTemplate(mRunTask);
                    // Hands over the current invocation list of the delegate; handlers added to
                    // UpdateBidInfo_Event afterwards do not reach this round.
                    runBid.UpdateBidInfo_Event = this.UpdateBidInfo;
                    keywordId = mRunTask.Bidding.KeywordId;
                    //初始化
                    IniBidKeword(mRunTask.Bidding, mRunTask.Task.Taskuuid);
                    //开始调价
                    ECompleteStatus status = runBid.RunBidTask(mRunTask);
                    MBidding mbiding = new MBidding();
                    bool isaddtask = false;

                    //更新bid
                    FinishUpdateMBiding(runBid, status, out mbiding);
                    //更新Task
                    FinishUpdateTask(runBid.RunTask, status, mbiding.BiddingPause, mbiding.FinishDate, out isaddtask);
                    //更新关键词
                    FinishUpdateUI(runBid, mbiding, isaddtask);

                    //向ProServer发送信息
                    FinishSendProServer(runBid, mbiding.BiddingStatus);
                    //更新内存的rank
                    FinishSetMemoryRank(runBid, status);

                }
                catch (ThreadAbortException err)
                {
                    //线程被终止就不处理，好像没办法阻止
                }
                catch (Exception err)
                {
                    // Any failure ends this worker and skips the remaining finish steps; the task
                    // and bidding rows keep whatever the earlier steps wrote.
                    MyLog.Bidding.Print.Error("Shenma执行调价线程异常", err);
                }
                finally
                {
                    // Removes the registry entry by keyword id. When the task could not be read,
                    // keywordId is still 0, so only an entry under id 0 would be touched.
                    lock (BiddingShenmaManager.DicMThreads)
                    {
                        if (BiddingShenmaManager.DicMThreads.ContainsKey(keywordId))
                        {
                            BiddingShenmaManager.DicMThreads.Remove(keywordId);
                        }
                    }

                    mRunTask = null;
                    runBid = null;
                }
            }
            finally
            {
                // In the outer finally so the slot is released even when the inner cleanup throws
                // or the thread is aborted, which lets TimerTaskManagerStart start a new worker.
                Interlocked.Decrement(ref this._CurNumber);
            }
        }

        #endregion

        #region 调价开始之前的处理

        /// <summary>
        /// 初始化关键词：1，关页反馈；2，下一次调价反馈；3，更新到数据库
        /// </summary>
        /// <param name="mRunBid"></param>
        /// <param name="mTaskuuid"></param>
        private void IniBidKeword(MBidding mRunBid, string mTaskuuid)
        {
            // Sends a bidding row carrying the Biddinguuid, an unknown position, rank 0 and status
            // Preperated through BManager.ICommand_BiddingUpdate.
            MBidding mTempiding = new MBidding();
            mTempiding.Biddinguuid = mRunBid.Biddinguuid;
            mTempiding.CurrentPostion = EPostionType.UnKnow;
            mTempiding.CurrentRank = 0;
            mTempiding.CompleteStatus = ECompleteStatus.Preperated;
            BManager.ICommand_BiddingUpdate(this.Network, mTempiding);

            // Looks up the keyword row in the account's store. When it exists, its PC and mobile
            // snapshot paths are cleared, so no earlier screenshot stays attached during the new
            // round.
            DBKey bidKey = new DBKey() { Key = mRunBid.AccountId.ToString(), Type = DBType.Shenma };
            string keyworduid = BKeyWord.GetKeyworduuidById(bidKey, mRunBid.KeywordId);
            if (!string.IsNullOrEmpty(keyworduid))
            {
                MKeyWord mkeyword = new MKeyWord();
                mkeyword.SnapShotPath = string.Empty;
                mkeyword.MobileSnapShotPath = string.Empty;
                mkeyword.KeyWorduuid = keyworduid;
                BKeyWord.Update(bidKey, mkeyword);
            }

            // Only runs when a listener is attached. The listener gets a blank position (unknown,
            // rank 0, no file) with IsIniBid set, tagged with the task uuid.
            if (this.UpdateBidInfo != null)
            {
                MADPostion indexPostion = new MADPostion();
                indexPostion.FileName = string.Empty;
                indexPostion.Postion = EPostionType.UnKnow;
                indexPostion.Ranking = 0;
                indexPostion.RankingSEO = 0;
                indexPostion.RivalsPostion = EPostionType.UnKnow;
                indexPostion.RivalsRanking = 0;
                indexPostion.Keyword = mRunBid.Keyword;

                BidTemplate.MUpdateInfo mupdateinfo = new BidTemplate.MUpdateInfo();
                mupdateinfo.KeywordId = mRunBid.KeywordId;
                mupdateinfo.AdPostion = indexPostion;
                mupdateinfo.KeywordStatus = 63;
                mupdateinfo.IsIniBid = true;
                mupdateinfo.Status = ECompleteStatus.Preperated;
                mupdateinfo.Taskuuid = mTaskuuid;
                this.UpdateBidInfo(mupdateinfo);
            }
        }
        private MRunTask getMRunTask(object objTask)
        {
            // The as-cast yields null for a wrong type or a null argument, and either case ends
            // the worker with an exception.
            MRunTask m = objTask as MRunTask;
            if (m == null)
            {
                throw new Exception("GetMRunTask Error:runTask is null");
            }
            // Per-account settings are written into the task in place when configured: company
            // group URLs with their bid type, and the high and low exception percentages. Without
            // a setting, the task keeps its own values.
            MCompanyUrl companyurl = BidCompanyUrlConfig.GetBidMCompanyUrl(m.Bidding.AccountId);
            if (companyurl != null)
            {
                m.CmpGroupUrls = companyurl.CompanyUrls;
                m.CmpGroupBidType = companyurl.BidType;
            }
            MExceptionKeyword exceptmkeyword = BidExceptKeywordConfig.GetBidMExceptionKeyword(m.Bidding.AccountId);
            if (exceptmkeyword != null)
            {
                m.ExcptHighPercent = exceptmkeyword.HighPercent;
                m.ExcptLowerPercent = exceptmkeyword.LowPercent;
            }

            return m;
        }
        private BidTemplate getBidTemplate(MRunTask mRunTask)
        {
            // Each round gets its own BidTemplate over a new BiddingShenmaInstance, with default
            // sleeps of 5000 ms local and 13000 ms service.
            BidTemplate runBid = new BidTemplate(this.Network, new BiddingShenmaInstance(), new MBidSleep() { LocalSleep = 5000, ServiceSleep = 13000 });
            // Preview rounds wait 25000 ms locally instead of 5000. Normal and any other value
            // keep 5000, and the service sleep is 13000 in every case.
            if (mRunTask.Bidding.IsEnableEstimate == EEnableEstimate.Preview)
            {
                runBid.BidSleep = new MBidSleep() { LocalSleep = 25000, ServiceSleep = 13000 };
            }
            else if (mRunTask.Bidding.IsEnableEstimate == EEnableEstimate.Normal)
            {
                runBid.BidSleep = new MBidSleep() { LocalSleep = 5000, ServiceSleep = 13000 };
            }
            runBid.MinInterval = 0.2;
            // Every round starts with rank memory marked NotUsered. FinishSetMemoryRank writes
            // memory only if the state is Usered, Used or NotPacHasMemory by the time the round
            // ends.
            runBid.EBidMemoryState = EBidMemory.NotUsered;
            return runBid;
        }
       

        #endregion

        #region 当前调价完成之后的处理

        /// <summary>
        /// 更新mbid
        /// </summary>
        /// <param name="runbid"></param>
        /// <returns></returns>
        private void FinishUpdateMBiding(BidTemplate runbid, ECompleteStatus status, out MBidding mbiding)
        {
            // Builds a fresh MBidding keyed by Biddinguuid that carries the fields this round
            // decides, and stores it at the end through BManager.ICommand_BiddingUpdate.
            mbiding = new MBidding();
            mbiding.Biddinguuid = runbid.RunTask.Bidding.Biddinguuid;
            mbiding.Keyword = runbid.RunTask.Bidding.Keyword;
            mbiding.Ways = runbid.RunTask.Bidding.Ways;
            // Without a returned position, the URL, position, rank and price fields are left
            // unset.
            if (runbid.ReturnPostion != null)
            { //最新的广告URL
                mbiding.BidUrl = runbid.ReturnPostion.BidUrl;
                mbiding.PreAdUrl = runbid.ReturnPostion.PreAdUrl;
                mbiding.LastAdUrl = runbid.ReturnPostion.LastAdUrl;
                // The rank and price the round ended on, where the analysis list reads them (as the Sogou manager stores them:
                // a mobile round's position holds the mobile bid, the price times Groupratio; a PC round's mobile bid is its price times it).
                mbiding.CurrentPostion = runbid.ReturnPostion.Postion;
                mbiding.CurrentRank = runbid.ReturnPostion.Ranking;
                // Example: a PC round ending at 2.00 with MobileRatio 1.5 gives MobilePrice 3.00
                // and CurrentPrice 2.00. A mobile round ending at 3.00 with Groupratio 1.5 also
                // gives MobilePrice 3.00 and CurrentPrice 2.00. Derived values are rounded to two
                // decimals, halves away from zero.
                mbiding.MobilePrice = runbid.isMobileBid ? runbid.ReturnPostion.Price : Math.Round(runbid.ReturnPostion.Price * runbid.RunTask.MobileRatio, 2, MidpointRounding.AwayFromZero);
                mbiding.CurrentPrice = runbid.isMobileBid ? Math.Round(runbid.ReturnPostion.Price / runbid.Groupratio, 2, MidpointRounding.AwayFromZero) : runbid.ReturnPostion.Price;
            }

            //排名地址将取消的反馈
            if (runbid.RunTask.KeywordStatus != -1)
            {
                mbiding.KeywordStatus = runbid.RunTask.KeywordStatus;
            }

            // AutoBidTask and OnceBidTask always end paused, which keeps FinishUpdateTask from
            // queuing a follow-up. Other ways read the pause flag currently stored for this
            // Biddinguuid.
            if (runbid.RunTask.Bidding.Ways == EBiddingWays.AutoBidTask || runbid.RunTask.Bidding.Ways == EBiddingWays.OnceBidTask)
            {
                mbiding.BiddingPause = EBiddingPause.Pause;
            }
            else
            {
                mbiding.BiddingPause = BBidding.GetIsPause(new DBKey() { Type = this.Network }, mbiding.Biddinguuid);
            }

            //关键词调价状态
            EBiddingStatus keyWordStatus = EBiddingStatus.Bidding;
            bool isRunAgainBid = false;//是否马上调价(是否属于调价成功前的状态)
            // Maps the round's outcome to the keyword's bidding status. The success outcomes give
            // BiddingSucceed, the listed error outcomes give BiddingFailed, and the listed
            // bid-again outcomes for missing data or failed checks give BiddingError. Everything
            // else, unknown values included, stays Bidding.
            switch (status)
            {
                //马上调价
                case ECompleteStatus.Exiting:
                    keyWordStatus = EBiddingStatus.Bidding;
                    isRunAgainBid = true;
                    break;
                case ECompleteStatus.NoDataRuleAllowBidAgain:
                case ECompleteStatus.InspectionTimeAllowBidAgain:
                case ECompleteStatus.InvalidDirigibilityBidAgain:
                case ECompleteStatus.BiddingEstimateAllowRunAgain:
                    keyWordStatus = EBiddingStatus.BiddingError;
                    isRunAgainBid = true;
                    break;
                case ECompleteStatus.MatchSuccedLowPriceAddError:
                case ECompleteStatus.BidSucced:
                case ECompleteStatus.SimulcastReset:
                    keyWordStatus = EBiddingStatus.BiddingSucceed;
                    break;
                //调价完成
                case ECompleteStatus.InvalidParameterError:
                case ECompleteStatus.MatchNotStopPause:
                case ECompleteStatus.NoDataRuleUnallowBidAgain:
                case ECompleteStatus.InvalidDirigibilityUnallowBidAgain:
                case ECompleteStatus.ServiceForbidden:
                case ECompleteStatus.TimeOutError:
                    keyWordStatus = EBiddingStatus.BiddingFailed;
                    break;
                case ECompleteStatus.ClickBelowDefNotbid:
                case ECompleteStatus.TopSpeedTimeRunAgain:
                case ECompleteStatus.PkgLastCacheRunAgain:
                    keyWordStatus = EBiddingStatus.Bidding;
                    break;
                case ECompleteStatus.BiddingDelete:
                case ECompleteStatus.GroupBidCloseValue:
                case ECompleteStatus.UrlStatusError:
                    keyWordStatus = EBiddingStatus.Bidding;
                    isRunAgainBid = true;
                    break;
                default:
                    keyWordStatus = EBiddingStatus.Bidding;
                    break;
            }
            mbiding.BiddingStatus = keyWordStatus;

            //启用集团竞价密码
            if (runbid.RunTask.UsedGroupRule && keyWordStatus == EBiddingStatus.Bidding)
            {
                if (runbid.RunTask.CmpGroupBidType == ECmpGroupBidType.OnlyBidGroup)//只有集团质量度达到要求词才能竞价
                {
                    status = ECompleteStatus.OnlyBidCompanyKeyword;
                }
                else if (runbid.RunTask.CmpGroupBidType == ECmpGroupBidType.FilterGroup)
                {
                    status = ECompleteStatus.FilterCompanyKeyword;
                }
                else
                {
                    status = ECompleteStatus.BidCompanyKeyword;
                }
            }
            mbiding.CompleteStatus = status;
            mbiding.Status = status;

            // The original position comes from the first position seen in the round, falling back
            // to the current one; with neither, OrgPostion and OrgRank stay unset.
            if (runbid.TheFirstADPostion != null)
            {
                mbiding.OrgPostion = (int)runbid.TheFirstADPostion.Postion;
                mbiding.OrgRank = runbid.TheFirstADPostion.Ranking;
            }
            else if (runbid.CurrentADPostion != null)
            {
                mbiding.OrgPostion = (int)runbid.CurrentADPostion.Postion;
                mbiding.OrgRank = runbid.CurrentADPostion.Ranking;
            }
            // The same time becomes the task's EndTime in FinishUpdateTask.
            mbiding.FinishDate = DateTime.Now;

            BManager.ICommand_BiddingUpdate(this.Network, mbiding);
        }

        /// <summary>
        /// task处理
        /// </summary>
        /// <param name="runTask"></param>
        /// <param name="status"></param>
        /// <param name="isaddtask">是否有添加任务</param>
        private void FinishUpdateTask(MRunTask runTask, ECompleteStatus status, EBiddingPause BidPause, DateTime finishTime, out bool isaddtask)
        {
            // Closes the task that just ran, with the round's status and the same finish time as
            // the bidding row.
            MTask mcurTask = new MTask();
            mcurTask.SetTaskuuid(runTask.Task.Taskuuid);
            mcurTask.Status = status;
            mcurTask.EndTime = finishTime;
            BManager.ICommand_TaskUpdate(this.Network, mcurTask);
            // The round's log line, from the bidding row FinishUpdateMBiding stored.
            BTaskLog.Add(new DBKey() { Type = this.Network }, runTask.Task.Taskuuid, runTask.Bidding.Biddinguuid);

            //添加新任务
            isaddtask = false;
            // A follow-up task is created only while the bidding is Running, so paused biddings
            // stop here, including every AutoBidTask and OnceBidTask round.
            if (BidPause == EBiddingPause.Running)
            {
                MTask newTask = new MTask();
                // An interval of zero or less becomes 30 minutes, and the value is written back
                // into the task's rule object.
                if (runTask.Rule.ScheduleInterval <= 0)
                {
                    runTask.Rule.ScheduleInterval = 30;
                }
                DateTime? newBeginTime = null;
                // Example: finishing at 10:00 with a 30-minute interval gives a planned start of
                // 10:30.
                newBeginTime = DateTime.Now.AddMinutes(runTask.Rule.ScheduleInterval);
                // With operating hours, the start comes from OptHours.GetBeginTime using
                // StartDate, EndDate and the planned time. When it returns null, no follow-up task
                // is inserted.
                if (runTask.Bidding.OptHours != null)
                {
                    newBeginTime = runTask.Bidding.OptHours.GetBeginTime(runTask.Bidding.StartDate, runTask.Bidding.EndDate, newBeginTime.Value);
                }
                else
                {
                    newTask.BeginTime = newBeginTime.Value;
                }
                if (newBeginTime != null)
                {
                    newTask.Taskuuid = MyTools.NewGuid();
                    newTask.Biddinguuid = runTask.Bidding.Biddinguuid;
                    newTask.Count = 0;
                    newTask.BeginTime = newBeginTime.Value;
                    // The new task runs for one day from its start, for example 10:30 to 10:30 the
                    // next day. It waits with count 0 at the bidding's priority.
                    newTask.EndTime = newTask.BeginTime.AddDays(1);
                    newTask.Priority = runTask.Bidding.Priority;
                    newTask.Status = ECompleteStatus.Waiting;
                    BManager.ICommand_TaskInsert(this.Network, newTask);
                    isaddtask = true;
                }
            }
        }

        /// <summary>
        /// 更新页面
        /// </summary>
        /// <param name="runbid"></param>
        private void FinishUpdateUI(BidTemplate runbid, MBidding mbiding, bool isaddtask)
        {
            // Without a last position, nothing is written to the keyword row, but the completion
            // event below still fires.
            MRunTask m = runbid.RunTask;
            if (runbid.TheLastADPostion != null)
            {
                double tempThelastprice = runbid.TheLastADPostion.Price;
                double tempoldprice = runbid.OriginalPrice;
                // Mobile rounds hold mobile prices, so both the last and the original price are
                // divided by Groupratio and rounded to two decimals before comparing, for example
                // 3.00 / 1.5 = 2.00.
                if (runbid.isMobileBid)//如果手机，不取PC价格
                {
                    tempThelastprice = Math.Round(tempThelastprice / runbid.Groupratio, 2, MidpointRounding.AwayFromZero);
                    tempoldprice = Math.Round(tempoldprice / runbid.Groupratio, 2, MidpointRounding.AwayFromZero);
                }
                //页面出发事件！！！出价成功才显示,都做完之后在出发事件
                DBKey bidKey = new DBKey() { Key = m.Bidding.AccountId.ToString(), Type = DBType.Shenma };
                string keyworduid = BKeyWord.GetKeyworduuidById(bidKey, m.Bidding.KeywordId);
                if (!string.IsNullOrEmpty(keyworduid))
                {
                    MKeyWord mkeyword = new MKeyWord();
                    mkeyword.KeyWorduuid = keyworduid;
                    // AutoBidPC and AutoBidTask store the final screenshot as the PC snapshot;
                    // every other way stores it as the mobile snapshot.
                    if (runbid.RunTask.Bidding.Ways == EBiddingWays.AutoBidPC || runbid.RunTask.Bidding.Ways == EBiddingWays.AutoBidTask)
                    {
                        mkeyword.SnapShotPath = runbid.TheLastADPostion.FileName;
                    }
                    else
                    {
                        mkeyword.MobileSnapShotPath = runbid.TheLastADPostion.FileName;
                    }
                    // The price, backup, online status and price tag change only when the price
                    // moved and is at least 0.01. For example, 1.20 to 1.35 writes 1.35, while an
                    // unchanged 1.20 only updates the snapshot and bidding status.
                    if (tempThelastprice != tempoldprice && tempThelastprice >= 0.01)
                    {
                        mkeyword.Price = tempThelastprice;
                        mkeyword.PriceBackup = mkeyword.Price;
                        mkeyword.OnlineStatus = (ShenmaEnum.OnlineStatus)mbiding.KeywordStatus;
                        mkeyword.PriceTag = ShenmaEnum.ColumnState.Initialization;
                    }
                    mkeyword.BiddingStatus = mbiding.Status;
                    BKeyWord.Update(bidKey, mkeyword);
                }
            }

            if (CompleteBidding != null)
            {
                // Compares the round's first position with the returned one and files the result
                // under the device that was bid; the other device reports 0.
                int aindexRankChange = _CompareAdpostion(runbid.TheFirstADPostion, runbid.ReturnPostion);
                int pcIndexRankChange = 0, mobileIndexRankChange = 0;
                if (runbid.isMobileBid)
                {
                    mobileIndexRankChange = aindexRankChange;
                }
                else
                {
                    pcIndexRankChange = aindexRankChange;
                }
                // Price changes are measured against the bidding's initial PC and mobile prices,
                // not the price before this round. The device not bid gets a derived price, for
                // example PC 2.00 with MobileRatio 1.5 gives mobile 3.00.
                double mdefaultprice = runbid.RunTask.Bidding.InitPrice;
                double mdefaultmobileprice = runbid.RunTask.Bidding.InitMobilePrice;
                double tempThelastprice = 0;
                double tempThelastMobileprice = 0;
                string tempPriceState = "";
                string tempMPriceState = "";
                if (runbid.TheLastADPostion == null)
                {
                    tempPriceState = tempMPriceState = "0";
                }
                else
                {
                    if (runbid.isMobileBid)
                    {
                        tempThelastMobileprice = runbid.TheLastADPostion.Price;
                        tempThelastprice = Math.Round(tempThelastMobileprice / runbid.Groupratio, 2, MidpointRounding.AwayFromZero);
                    }
                    else
                    {
                        tempThelastprice = runbid.TheLastADPostion.Price;
                        tempThelastMobileprice = Math.Round(tempThelastprice * runbid.RunTask.MobileRatio, 2, MidpointRounding.AwayFromZero);
                    }
                    if (tempThelastprice == mdefaultprice)
                    {
                        tempPriceState = "0";
                    }
                    else
                    {
                        tempPriceState = (tempThelastprice > mdefaultprice) ? "1" : "-1";
                    }
                    if (tempThelastMobileprice == mdefaultmobileprice)
                    {
                        tempMPriceState = "0";
                    }
                    else
                    {
                        tempMPriceState = (tempThelastMobileprice > mdefaultmobileprice) ? "1" : "-1";
                    }
                }
                // IsaddTask tells listeners whether a follow-up task was queued for this bidding.
                CompleteBidding(new CompleteBiddingInfo()
                {
                    KeywordId = m.Bidding.KeywordId,
                    Bidding = mbiding,
                    IsaddTask = isaddtask,
                    MobileRankChange = mobileIndexRankChange.ToString(),
                    PCRankChange = pcIndexRankChange.ToString(),
                    PCPriceChange = tempPriceState,
                    MobilePriceChange = tempMPriceState,
                });
            }
        }

        /// <summary>
        /// 向ProServer发送信息
        /// </summary>
        /// <param name="runbid"></param>
        /// <param name="status"></param>
        private void FinishSendProServer(BidTemplate runbid, EBiddingStatus status)
        {
        }

        /// <summary>
        /// 比较2个排名
        /// </summary>
        /// <param name="firstPost"></param>
        /// <param name="secondPost"></param>
        /// <returns></returns>
        private int _CompareAdpostion(MADPostion firstPost, MADPostion secondPost)
        {
            // A missing position on either side counts as no change.
            if (firstPost == null || secondPost == null)
            {
                return 0;
            }
            // Within the same position a smaller Ranking is higher, so going from rank 3 to rank 1
            // returns 1 (up) and from 1 to 3 returns -1 (down).
            if (firstPost.Postion == secondPost.Postion && firstPost.Ranking == secondPost.Ranking)
            {
                return 0;
            }
            else if (firstPost.Postion == secondPost.Postion && firstPost.Ranking > secondPost.Ranking)//上升
            {
                return 1;
            }
            else if (firstPost.Postion == secondPost.Postion && firstPost.Ranking < secondPost.Ranking)//下降
            {
                return -1;
            }
            //不一样的
            if (firstPost.Postion == EPostionType.Left)
            {
                // For different positions, leaving Left returns -1 and any other move returns 1.
                // For example, Left rank 2 to any other position gives -1, whatever the ranks.
                return -1;
            }
            else
            {
                return 1;
            }
        }

        /// <summary>
        /// 更新排名内存
        /// </summary>
        private void FinishSetMemoryRank(BidTemplate runbid, ECompleteStatus status)
        {
            MBidRankMemory mbidrank = new MBidRankMemory();
            // No rank memory is written when the round has no last position.
            if (runbid.TheLastADPostion == null)
            {
                return;
            }
            // Device is 0 for a PC round and 1 for a mobile round; it is used both for the rule
            // flag and for the stored row.
            int device = 0;
            if (runbid.isMobileBid)
            {
                device = 1;
            }
            // An existing memory row (Usered or Used) is updated by its RankId with the final
            // price, position, rank, status and task; only Usered also refreshes the rule flag.
            if (runbid.EBidMemoryState == EBidMemory.Usered || runbid.EBidMemoryState == EBidMemory.Used)
            {
                if (mbidrank == null)
                {
                    return;
                }
                mbidrank.SetRankId(runbid.BidRankMemory.RankId);
                if (runbid.EBidMemoryState == EBidMemory.Usered)
                {
                    mbidrank.RuleFlag = runbid.RunTask.GetBidRuleFlag(device);
                }
                mbidrank.Price = runbid.TheLastADPostion.Price;
                mbidrank.Postion = (int)runbid.TheLastADPostion.Postion;
                mbidrank.Rank = runbid.TheLastADPostion.Ranking;
                mbidrank.RankState = (int)status;
                mbidrank.FinishTaskuuid = runbid.RunTask.Task.Taskuuid;
                mbidrank.UpdateDate = DateTime.Now;
                BManager.ICommand_BidRankMemoryUpdate(this.Network, mbidrank);
            }
            else if (runbid.EBidMemoryState == EBidMemory.NotPacHasMemory)//之前没有匹配到记录，现在插入
            {
                int NewKeywordRegion = 0;//选择区域
                // Region falls back to 0 when the rule's Region text is not an integer.
                int.TryParse(runbid.RunTask.Rule.Region, out NewKeywordRegion);
                mbidrank = new MBidRankMemory();
                // A new row gets a fresh id, the keyword id, device, region and rule flag, plus
                // the same result fields as the update path.
                mbidrank.RankId = MyTools.NewGuid();
                mbidrank.KeywordId = runbid.RunTask.Bidding.KeywordId;
                mbidrank.Device = device;
                mbidrank.Region = NewKeywordRegion;
                mbidrank.RuleFlag = runbid.RunTask.GetBidRuleFlag(device);
                mbidrank.Price = runbid.TheLastADPostion.Price;
                mbidrank.Postion = (int)runbid.TheLastADPostion.Postion;
                mbidrank.Rank = runbid.TheLastADPostion.Ranking;
                mbidrank.RankState = (int)status;
                mbidrank.FinishTaskuuid = runbid.RunTask.Task.Taskuuid;
                mbidrank.UpdateDate = DateTime.Now;
                BManager.ICommand_BidRankMemoryInsert(this.Network, mbidrank);
            }
        }
        #endregion

        #region 暂停调价功能
        /// <summary>
        /// 暂停任务
        /// </summary>
        public static void StopBid(List<long> keywordidList)
        {
            // Runs under the registry lock, so a worker aborted here cannot remove its own entry
            // until the loop finishes. Keyword ids with no running thread are skipped.
            lock (BiddingShenmaManager.DicMThreads)
            {
                foreach (long keywordID in keywordidList)
                {
                    if (BiddingShenmaManager.DicMThreads.ContainsKey(keywordID))
                    {
                        // Thread.Abort raises ThreadAbortException in the worker, and the inner
                        // catch in ThreadPoolStartTask swallows it without logging. Both finally
                        // blocks still run to clear the entry and release the slot, and finish
                        // steps not yet reached are skipped.
                        BiddingShenmaManager.DicMThreads[keywordID].Abort();
                    }
                }
            }
        }
        #endregion
    }
}
