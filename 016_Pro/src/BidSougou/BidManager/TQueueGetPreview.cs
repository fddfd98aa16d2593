/*
 * Serializes search-result preview requests. Callers hand an MQueue to RunQueueTask, which
 * registers a wait handle for it, pushes it onto one blocking queue and blocks until a worker
 * signals that handle. A single background thread drains the queue: when the DataTaskDispatch is
 * idle the request goes to it as an API task, and otherwise the thread waits for an active account
 * from TQueueAccount and fetches the page on a dedicated thread through SogouService. Workers fill
 * ResultHtml and ResultBean on the shared MQueue, then Global_TaskDone sets its event and writes
 * the account's state back. GetPreviewPage fetches and parses a page through the API directly,
 * with retries under a lock.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Jwsem.sogouapi.Api;
using Jwsem.sogouapi.Common;
using Pro.Bidding;
using Pro.BidSogou.BidManager;
using Pro.BidSogou.Platform;
using Pro.BidSogou.BidManager.Enum;
using Pro.BidSogou.BidManager.Model;
using Pro.BidSogou.Common;

namespace Pro.BidSogou.BidManager
{
    public class TQueueGetPreview
    {
        /// <summary>
        /// Static token pool shared across threads; RemoveAPIToken locks on this list while moving
        /// a token out of it into OverdueTokens.
        /// </summary>
        public static List<string> Tokens = new List<string>();
        public static List<string> OverdueTokens = new List<string>(); //api接口frequently访问的token作废

        /// <summary>
        /// Created on the first RunQueueTask call. ThreadExec reads IsBusy from it to choose
        /// between the dispatcher and a dedicated account thread.
        /// </summary>
        static DataTaskDispatch dataTask = null;
        /// <summary>
        /// Unbounded handoff from RunQueueTask callers to the single ThreadExec consumer; Take
        /// blocks that thread while the queue is empty.
        /// </summary>
        static BlockingCollection<MQueue> SingleQueue = new BlockingCollection<MQueue>();
        static Thread ExcutingThread = null;
        //队列项 item1  出价的区域对应的分析图执行序列号
        static ConcurrentDictionary<Bidding.Enum.BidEnum.EDeviceType,ConcurrentDictionary<int,ConcurrentDictionary<MQueue, ManualResetEvent>>> mishRunningUnitBidTask = new ConcurrentDictionary<Bidding.Enum.BidEnum.EDeviceType,ConcurrentDictionary<int,ConcurrentDictionary<MQueue, ManualResetEvent>>>();

        /// <summary>
        /// Both lock fields hold the same interned literal, so locking on either one takes the same
        /// monitor. Queue registration, the release paths and GetPreviewPage's API calls therefore
        /// all exclude each other.
        /// </summary>
        public static string lockTQueue = "lock";
        public static string lockTQueueGerPreview = "lock";

        /// <summary>
        /// 分析图
        /// </summary>
        /// <param name="mq"></param>
        /// <returns></returns>
        public static MQueue RunQueueTask(MQueue mq)
        {
            // Setup and registration happen under the lock so the dispatcher and consumer thread
            // are created once, and the event is in the map before any worker can look it up.
            lock (lockTQueue)
            {
                //空队列
                if (dataTask == null)
                {
                    int taskCount = AppGlobal.Permission.ApichanelCount;
                 
                    // Whatever ApichanelCount says, the count ends as 1 when the API permission is
                    // set and 0 when it is not.
                    taskCount = 1;
                    if (!AppGlobal.Permission.IsAPI)
                        taskCount = 0;

                    dataTask = new DataTaskDispatch(taskCount);
                }

                if (ExcutingThread == null)
                {
                    ExcutingThread = new Thread(ThreadExec);
                    ExcutingThread.IsBackground = true;
                    ExcutingThread.Start();
                }

                // The two-level map is filled in lazily per device and region. The event starts
                // unsignalled, so the caller's WaitOne blocks until a worker calls Set.
                if (!mishRunningUnitBidTask.ContainsKey(mq.Device))
                    mishRunningUnitBidTask[mq.Device] = new ConcurrentDictionary<int, ConcurrentDictionary<MQueue, ManualResetEvent>>();
                if (!mishRunningUnitBidTask[mq.Device].ContainsKey(mq.Region))
                    mishRunningUnitBidTask[mq.Device][mq.Region] = new ConcurrentDictionary<MQueue, ManualResetEvent>();
                mishRunningUnitBidTask[mq.Device][mq.Region][mq] = new ManualResetEvent(false);
                SingleQueue.Add(mq);  //send
            }

            // Waiting happens outside the lock because the release paths take lockTQueue to Set
            // the event; waiting inside it would keep them from ever releasing this caller.
            mishRunningUnitBidTask[mq.Device][mq.Region][mq].WaitOne();  //receive

            ManualResetEvent um = null;
            // The entry is removed once signalled, so a later equal request gets a fresh event.
            // The returned MQueue is the same object, now carrying whatever ResultHtml and
            // ResultBean the worker set.
            mishRunningUnitBidTask[mq.Device][mq.Region].TryRemove(mq, out um);
            return mq;
        }

        /// <summary>
        /// Runs forever on the one background consumer thread. For each request it either hands the
        /// work to the dispatcher when that is idle or, while the dispatcher is busy, polls every
        /// 200 ms for an active account and starts a dedicated thread with it. Cancelled requests
        /// are released without any fetch.
        /// </summary>
        static void ThreadExec(object state)
        {
            while (true)
            {
                MLoginAccount activeAcc = null;
                MQueue mq = null;
                try
                {
                    mq = SingleQueue.Take();   //as fast as possible
                    bool IsIdle = !dataTask.IsBusy;
                    // The loop ends on the first of three events: the request is cancelled, the
                    // dispatcher becomes idle, or TQueueAccount returns an account. For example,
                    // if an account appears on the second poll, the request goes to its own thread
                    // even though the dispatcher is still busy.
                    while (activeAcc == null && !IsIdle)  // 任意一组KEY找都OK
                    {
                        if (mq.MCancle.IsCancle)
                        {
                            break;
                        }

                        IsIdle = !dataTask.IsBusy;
                        if (IsIdle)
                        {
                            break;
                        }
                        Thread.Sleep(200);
                        DoEventHelper.DoEvent();                  
                        activeAcc = TQueueAccount.GetActiveAccount();
                    }


                    // A cancelled request still has its waiter released and any claimed account
                    // set back to Normal, so the caller of RunQueueTask does not block forever on
                    // it.
                    if (mq == null || mq.MCancle.IsCancle)
                    {
                        Global_TaskDone(mq, activeAcc);
                        continue;
                    }

                    if (!IsIdle && activeAcc == null)
                    {
                        BidSogouLog.BidSogou.Print.Error("无可用的分析图账户");
                        IsIdle = true;   //执行左侧分析图
                    }

                    List<MQueue> mql = new List<MQueue>();
                    mql.Add(mq);
                    // When idle, the request goes to the dispatcher as an API preview task, with
                    // activeAcc possibly null; otherwise it runs through DoGetPreView on a new
                    // background thread named after the account's ItemId.
                    if (IsIdle)
                    {
                        var TaskBody = new PreviewWorkItem(activeAcc, mql);
                        MTaskControl task = new MTaskControl() { TaskBody = TaskBody };
                        var previewTask = new SogouPreviewAPITask(task);
                        dataTask.AddTask(previewTask);
                    }
                    else
                    {
                        var TaskBody = new PreviewWorkItem(activeAcc, mql);
                        Thread t = new Thread(DoGetPreView);
                        t.Name = activeAcc.ItemId;
                        t.IsBackground = true;
                        t.Start(TaskBody);
                    }
                }
                catch (Exception ex)
                {
                    // On any failure the waiter is released under the same lock as the normal
                    // path, so the caller of RunQueueTask does not hang.
                    lock (lockTQueue)
                    {
                        Global_TaskDone(mq, activeAcc);
                    }
                    BidSogouLog.BidSogou.Print.Error("线程执行分析页面", ex);
                }
            }
        }

        /// <summary>
        /// Releases by identity string: every waiting request in the same device and region whose
        /// ItemId matches mq's has its event set, so duplicates of one request are answered
        /// together. A claimed account is then set back to Normal.
        /// </summary>
        static void Global_TaskDone(MQueue mq, MLoginAccount account)
        {
            try
            {
                if (mq != null)
                {
                    foreach (var q in mishRunningUnitBidTask[mq.Device][mq.Region])
                    {
                        MQueue item2 = q.Key;
                        if (string.Compare(item2.ItemId, mq.ItemId) == 0)
                        {
                            mishRunningUnitBidTask[item2.Device][item2.Region][item2].Set();
                        }
                    }
                }

                if (account != null)
                    TQueueAccount.UpdateExecAccountState(account.ItemId, AccountState.Normal);
            }
            catch (Exception ex)
            {
                BidSogouLog.BidSogou.Print.Error("线程完成索引 ", ex);
            }
        }

        /// <summary>
        /// Fetches one preview through the account's session, making up to three attempts. A null
        /// response sleeps 2 s and retries, and a NotFund status marks the account UnLogin and
        /// stops; otherwise the HTML decides the account state. Normal stores the page and parsed
        /// bean and stops, Error or ErrorLogin clears the results and stops, and any other state
        /// clears them and tries again.
        /// </summary>
        static void DoGetPreView(object state)
        {
            try
            {
                var WorkItem = state as PreviewWorkItem;
                if (WorkItem == null || WorkItem.GetAccount() == null)
                {
                    if (WorkItem.GetAccount() != null)
                        TQueueAccount.UpdateExecAccountState(WorkItem.GetAccount().ItemId, AccountState.Normal);

                    BidSogouLog.BidSogou.Print.Error("线程参数为空，线程释放");
                    return;
                }

                AccountState accState = AccountState.Normal;

                MLoginAccount exec = WorkItem.GetAccount();
                // If every attempt returns null, accState stays at this saved status, so the
                // finally block writes the account's original state back.
                accState = exec.Status; //保存该账户的原是状态


                if (WorkItem.GetQueues() == null || WorkItem.GetQueues().Count <= 0)
                {
                    if (exec != null)
                        TQueueAccount.UpdateExecAccountState(exec.ItemId, AccountState.Normal);
                    BidSogouLog.BidSogou.Print.Error("线程参数issue为空，线程释放");
                    return;
                }


                try
                {

                    MQueue mq = WorkItem.GetQueues()[0];
                    // Only the first queued request is processed, and it takes its ChannelType
                    // from the account doing the work.
                    mq.ChannelType = exec.ChannelType;

                    for (int i = 0; i < 3; i++)
                    {
                        //操作已经终止或已经执行结束
                        if (mq.MCancle.IsCancle)
                        {
                            mq.ResultHtml = string.Empty;
                            mq.ResultBean = null;
                            break;
                        }

                        var webcode = mq.RegionItem;

                        //  以账户维度进行请求
                        var res = Pro.PlatformSogou.Platform.SogouService.OperationGetPreview(exec.AccountID, mq.Keyword, (int)mq.Device, webcode.WebCode, webcode.CityCode);
                        if (res == null)
                        {
                            System.Threading.Thread.Sleep(2000);
                        }
                        else
                        {
                            if(res.State != Pro.Common.HttpRequest.EWebStatus.Normal)
                            {
                                if (res.State == Pro.Common.HttpRequest.EWebStatus.NotFund)
                                {
                                    //账户未登录
                                    Pro.PlatformSogou.Common.PlatformSogouLog.PlatformSogou.Print.Error("账户已过期:" + exec.AccountName);
                                    accState = AccountState.UnLogin;
                                    exec.Status = AccountState.UnLogin;
                                    // Returning here still runs the finally block, which releases
                                    // the waiter and records UnLogin for the account.
                                    return;
                                }
                            }

                            accState = HtmlParsingPC.IsAccountNormal(exec.AccountName, res.Html);
                            if (accState == AccountState.Normal)
                            {
                                mq.ResultHtml = res.Html;
                                // Parsing is chosen by device: PC pages go through HtmlParsingPC,
                                // and any other device goes through HtmlParsingMB.
                                if (mq.Device == Bidding.Enum.BidEnum.EDeviceType.PC)
                                    mq.ResultBean = HtmlParsingPC.GetResultBean(mq.Keyword, res.Html);
                                else
                                    mq.ResultBean = HtmlParsingMB.GetResultBean(mq.Keyword, res.Html);

                                break;
                            }
                            else if (accState == AccountState.Error ||
                                accState == AccountState.ErrorLogin)
                            {
                                mq.ResultHtml = string.Empty;
                                mq.ResultBean = null;
                                break;
                            }
                            else
                            {
                                mq.ResultHtml = string.Empty;
                                mq.ResultBean = null;
                                continue;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    BidSogouLog.BidSogou.Print.Error("调用redirectapi接口", ex);
                    // An exception resets the state to Normal, so the account is put back into use
                    // rather than left in its saved status.
                    accState = AccountState.Normal;
                }
                finally
                {
                    // This always runs, so every request in the work item is released and the
                    // account state decided above is stored, whichever path left the loop.
                    Global_TaskDone(WorkItem.GetQueues());

                    if (exec != null)
                        TQueueAccount.UpdateExecAccountState(exec.ItemId, accState);
                }
            }
            catch (Exception ex)
            {
                BidSogouLog.BidSogou.Print.Error("线程执行调用实时出价", ex);
            }
        }


        /// <summary>
        /// 获取分析页面
        /// </summary>
        /// <param name="searchResult"></param>
        /// <param name="resultBeans"></param>
        /// <returns></returns>
        internal static AccountState GetPreviewPage(MQueue searchResult,
            out SearchResultBean[] resultBeans)
        {
            // Fetches and parses one preview through the API for the request's own AccountID. With
            // no auth header or token it returns Normal and leaves the request's results
            // untouched. An API failure clears the results and returns Error; success stores the
            // decoded HTML and one parsed bean, which is also returned through resultBeans.
            resultBeans = null;
            Bidding.Enum.BidEnum.EDeviceType pcOrMobile = searchResult.Device;
            string cityCode = searchResult.RegionItem.CityCode;
            long accountId = searchResult.AccountID;
            string keyword = searchResult.Keyword;
            string regionId = searchResult.RegionItem.WebCode;

            var resultList = new List<SearchResultBean>();

            //  以账户维度进行请求
            Jwsem.sogouapi.Common.SogouAuthHeader authKey = Pro.BidSogou.Common.AppGlobal.GetAuthHeader(accountId);


            if (authKey == null || string.IsNullOrEmpty(authKey.Token))
            {
                BidSogouLog.BidSogou.Print.Error("已无可用账户");
                return AccountState.Normal;
            }

            string strresult = string.Empty;
            string decodestr = string.Empty;
            MyResHeader resp = null;
            ServicePagePreview service = new ServicePagePreview(authKey);

            // A successful response with non-empty text stops the loop at once, and any failure
            // other than the one below stops it after that try. The failure code the comment marks
            // as too-frequent requests waits 20 s and retries, so the worst case is three calls
            // and 60 s of sleep.
            for (int i = 0; i < 3; i++)
            {
                //操作已经终止或已经执行结束
                if (searchResult.MCancle.IsCancle)
                {
                    searchResult.ResultHtml = string.Empty;
                    searchResult.ResultBean = null;
                    break;
                }

                // API calls are made one at a time under this lock, which also shuts out queue
                // registration and release while a call is in flight.
                lock (lockTQueueGerPreview)
                {
                    if (pcOrMobile == Bidding.Enum.BidEnum.EDeviceType.Mobile) //无线
                        resp = service.GetMobilePagePreview(keyword, regionId.ToString(), cityCode, ref strresult);
                    else
                        resp = service.GetPCPagePreview(keyword, regionId.ToString(), cityCode, ref strresult);
                }

                if (resp != null && !resp.IsFail && !string.IsNullOrEmpty(strresult))
                    break;

                if (resp != null && resp.failures != null && resp.failures.Count > 0 && resp.failures[0].code == 1024001) //frequently
                {
                    BidSogouLog.BidSogou.Print.Error("被记录频繁请求,code:" + resp.failures[0].code + "\t" + resp.failures[0].message);
                    System.Threading.Thread.Sleep(20000);
                    continue;
                }
                break;
            }

            // A non-null failures list counts as an error even when it is empty. So does a null
            // response, including the case where cancellation stopped the loop before any call was
            // made.
            if (resp == null || resp.failures != null || resp.IsFail)
            {
                searchResult.ResultHtml = string.Empty;
                searchResult.ResultBean = null;
                return AccountState.Error;
            }


            // The raw text is decoded before parsing, and the decoded form is what ends up in
            // ResultHtml.
            decodestr = Pro.BidSogou.Common.DecodeSogouHtml.Decode(strresult, true);


            if (pcOrMobile == Bidding.Enum.BidEnum.EDeviceType.PC)
            {
                SearchResultBean sr = HtmlParsingPC.GetResultBean(keyword, decodestr);
                searchResult.ResultBean = sr;
                resultList.Add(sr);
            }
            else if (pcOrMobile == Bidding.Enum.BidEnum.EDeviceType.Mobile)
            {
                SearchResultBean sr = HtmlParsingMB.GetResultBean(keyword, decodestr);
                searchResult.ResultBean = sr;
                resultList.Add(sr);
            }

            // The array holds the single parsed bean for PC or Mobile and is empty for any other
            // device value.
            resultBeans = resultList.ToArray();

            searchResult.ResultHtml = decodestr;

            return AccountState.Normal;
        }

        /// <summary>
        /// Releases each listed request whose event is still registered under its device and
        /// region; a request with no entry is logged by keyword and skipped. Unlike the
        /// two-argument overload, it matches by the MQueue key itself rather than by ItemId, and it
        /// leaves account state to the caller.
        /// </summary>
        internal static void Global_TaskDone(List<MQueue> L)
        {
            try
            {
                //队列唯一性判断
                lock (lockTQueue)
                {
                    //item1 任务
                    foreach (MQueue q in L)
                    {
                        if (mishRunningUnitBidTask.ContainsKey(q.Device)&&
                            mishRunningUnitBidTask[q.Device].ContainsKey(q.Region) &&
                            mishRunningUnitBidTask[q.Device][q.Region].ContainsKey(q))
                        {
                            mishRunningUnitBidTask[q.Device][q.Region][q].Set();
                        }
                        else
                        {
                            BidSogouLog.BidSogou.Print.Error("字典中没有发现任务=" + q.Keyword);
                        }

                    }

                }
            }
            catch (Exception ex)
            {
                BidSogouLog.BidSogou.Print.Error("任务数据做recod索引", ex);
            }
        }


        //api接口frequently访问的token作废
        public static void RemoveAPIToken(string strToken)
        {
            // Under the list lock the token is taken out of the active pool and recorded once in
            // OverdueTokens; calling this again for the same token changes nothing.
            lock (Tokens)
            {
                if (Tokens.Contains(strToken))
                    Tokens.Remove(strToken);

                if (!OverdueTokens.Contains(strToken))
                    OverdueTokens.Add(strToken);
            }
        }




    }
}
