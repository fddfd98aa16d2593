/*
 * Serializes preview-page fetches for keywords. Callers of RunQueue register a
 * device/region/keyword task and then block on a ManualResetEvent for that keyword. Three
 * self-rescheduling timers each run DoWorkRuntime, which picks the oldest task, gets an active
 * account and fetches the page through either the web preview or the API preview. The two sides
 * meet in shared static state: listTasks holds pending tasks, queueLibrarys holds a keyword queue
 * per device and region, resetEvents holds the wait handles and queusResults holds finished pages
 * until the waiting caller removes them. The worker sets every event it took, even after a
 * failure, so a waiter wakes and gets null when no result was stored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Collections;
using Pro.PromotePlatformShenma;
using Pro.PromotePlatformShenma.MyClass;
using Pro.API;
using Pro.ProBiddingAd.Shenma.Common;
using Pro.API.Shenma;

namespace Pro.ProBiddingAd.Shenma
{
    public class BQueueGetPreview
    {
        /// <summary>
        /// Tokens and OverdueTokens are both guarded by locking Tokens in RemoveAPIToken.
        /// </summary>
        public static List<string> Tokens = new List<string>();
        public static List<string> OverdueTokens = new List<string>();

        /// <summary>
        /// 待执行任务队列
        /// </summary> 
        private static List<MQueue> listTasks = new List<MQueue>();

        /// <summary>
        /// 关键词队列 设备标识/地域标识/关键词队列
        /// </summary>
        private static Dictionary<int, Dictionary<int, Queue<string>>> queueLibrarys = new Dictionary<int, Dictionary<int, Queue<string>>>();
        /// <summary>
        /// 采集结果 设备标识/地域标识/采集结果
        /// </summary>
        private static Dictionary<int, Dictionary<int, Dictionary<string, ResultHtml>>> queusResults = new Dictionary<int, Dictionary<int, Dictionary<string, ResultHtml>>>();//设备标识/地域标识/采集结果
        /// <summary>
        /// Wait handles per device, region and keyword. RunQueue creates each one unsignaled when
        /// it enqueues a keyword, and DoWorkRuntime sets it once the fetch for that keyword has
        /// ended.
        /// </summary>
        private static Dictionary<int, Dictionary<int, Dictionary<string, System.Threading.ManualResetEvent>>> resetEvents = new Dictionary<int, Dictionary<int, Dictionary<string, System.Threading.ManualResetEvent>>>();

        /// <summary>
        /// Three independent one-shot timers act as three workers pulling from the same queues, so
        /// up to three fetches can run at once. Each callback re-arms its own timer with the delay
        /// that DoWorkRuntime returns.
        /// </summary>
        private static System.Threading.Timer TimerTaskManager = null; //定时任务管理器
        private static System.Threading.Timer TimerTaskManagerTwo = null; //定时任务管理器
        private static System.Threading.Timer TimerTaskManagerTrd = null; //定时任务管理器

        /// <summary>
        /// Midnight of the day the type was first initialized: formatting as yyyy-MM-dd drops the
        /// time, and Convert.ToDateTime parses the text back as 00:00.
        /// </summary>
        public static DateTime NextRunTime = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd"));

        /// <summary>
        /// Registers one fetch and blocks the calling thread until a worker signals it, then
        /// returns the stored result and removes it. It returns null at once for a duplicate
        /// request. It also returns null after waking if the worker stored nothing, for example
        /// when the fetch threw.
        /// </summary>
        public static ResultHtml RunQueue(MQueue mq)
        {
            ResultHtml obj;
            lock (queusResults)//锁住队列结果
            {
                // The timers are created lazily under the queusResults lock, so concurrent first
                // callers create each timer only once. A due time of 1000 ms with an Infinite
                // period fires once, and the callback re-arms it.
                if (TimerTaskManager == null)
                {
                    TimerTaskManager = new System.Threading.Timer( new System.Threading.TimerCallback(KeywordGetHtmlTask_DoWork), false, 1000, Timeout.Infinite);
                }
                if (TimerTaskManagerTwo == null)
                {
                    TimerTaskManagerTwo = new System.Threading.Timer(new System.Threading.TimerCallback(KeywordGetHtmlTaskTwo_DoWork), false, 1000, Timeout.Infinite);
                }
                if (TimerTaskManagerTrd == null)
                {
                    TimerTaskManagerTrd = new System.Threading.Timer(new System.Threading.TimerCallback(KeywordGetHtmlTaskTrd_DoWork), false, 1000, Timeout.Infinite);
                }

                // Each shared map gets its device and region entries under its own lock, outer map
                // first, so later code can index [Device][Region] without checking keys.
                if (!queusResults.ContainsKey(mq.Device))
                {
                    queusResults[mq.Device] = new Dictionary<int, Dictionary<string, ResultHtml>>();
                }
                lock (queusResults[mq.Device])
                    if (!queusResults[mq.Device].ContainsKey(mq.Region))
                    {
                        queusResults[mq.Device][mq.Region] = new Dictionary<string, ResultHtml>();
                    }
            }

            lock (queueLibrarys)//锁住关键词队列
            {
                if (!queueLibrarys.ContainsKey(mq.Device))
                {
                    queueLibrarys[mq.Device] = new Dictionary<int, Queue<string>>();
                }
                lock (queueLibrarys[mq.Device])
                    if (!queueLibrarys[mq.Device].ContainsKey(mq.Region))
                    {
                        queueLibrarys[mq.Device][mq.Region] = new Queue<string>();
                    }
            }

            lock (resetEvents)   //锁住队列信号队列
            {
                if (!resetEvents.ContainsKey(mq.Device))
                {
                    resetEvents[mq.Device] = new Dictionary<int, Dictionary<string, System.Threading.ManualResetEvent>>();
                }
                lock (resetEvents[mq.Device])
                    if (!resetEvents[mq.Device].ContainsKey(mq.Region))
                    {
                        resetEvents[mq.Device][mq.Region] = new Dictionary<string, System.Threading.ManualResetEvent>();
                    }

            }
            lock (listTasks)
            {

                // MQueue equality compares only Device|Region|Keyword. A second request for the
                // same triple therefore returns null instead of waiting, even when its
                // RegionBidding, AccountID or platform differ.
                if (listTasks.Contains(mq))
                {
                    return null;
                }

                // Enqueueing, creating the event and registering the task all happen while
                // listTasks is locked, so a worker never sees a new task whose keyword lacks a
                // queue entry or an event.
                lock (queueLibrarys[mq.Device][mq.Region])
                {
                    if (!queueLibrarys[mq.Device][mq.Region].Contains(mq.Keyword))
                    {
                        queueLibrarys[mq.Device][mq.Region].Enqueue(mq.Keyword);
                        lock (resetEvents[mq.Device][mq.Region])
                            resetEvents[mq.Device][mq.Region][mq.Keyword] = new System.Threading.ManualResetEvent(false);
                        listTasks.Add(mq);
                    }
                    else
                    {
                        // The keyword is already waiting in this device and region queue, so this
                        // caller gets null rather than a second wait handle.
                        return null;
                    }
                }
            }

            System.Threading.ManualResetEvent signal;
            lock (resetEvents[mq.Device][mq.Region])
                signal = resetEvents[mq.Device][mq.Region][mq.Keyword];
            // WaitOne has no timeout: the caller stays blocked until a worker's finally block sets
            // the event.
            if (signal.WaitOne())
            {
                lock (queusResults[mq.Device][mq.Region])
                {
                    if (queusResults[mq.Device][mq.Region].ContainsKey(mq.Keyword))
                    {
                        obj = queusResults[mq.Device][mq.Region][mq.Keyword];
                        // The result is removed as it is returned, so a later request for the same
                        // keyword waits for a fresh fetch.
                        queusResults[mq.Device][mq.Region].Remove(mq.Keyword);
                        return obj;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Makes up to four attempts (i runs 0 through 3) and stops early once the state is Ok with
        /// more than 1024 characters of HTML. A final Ok result is returned as it is, even if
        /// short. On a non-Ok state the HTML is blanked and the account state is set from the login
        /// state. An exception is logged and yields null.
        /// </summary>
        private static RequestResult GetShenMaPreview(MAccountInf account, string strkeywod, int platform, string WebRegionCode)
        {
            try
            {
                BidLoginHelper shenmaLogin = new BidLoginHelper();
                account.ExecDateTime = DateTime.Now;
                RequestResult ret = null;
                for (int i = 0; i <= 3; ++i)
                {
                    ret = shenmaLogin.GetPreview(account.UserName, strkeywod,WebRegionCode,platform);
                    if ((ret.State == RequestResult.EnumState.Ok) && (!string.IsNullOrEmpty(ret.Html)) && (ret.Html.Length > 1024))
                        break;
                }
                if (ret.State == RequestResult.EnumState.Ok)
                {
                    return ret;
                }
                ret.Html = string.Empty;
                setAccountState(account, ret.loginState);
                return ret;
            }
            catch (Exception ex)
            {
                Pro.Log.MyLog.PromotePlatformShenma.Print.Error("解析时况页面异常 GetPcPreview", ex);
                return null;
            }
        }
        /// <summary>
        /// Maps the login state of an unsuccessful fetch onto the account: Logined sets Normal and
        /// any other state sets UnLogin. ErrorNumber is reset to 0 in both cases.
        /// </summary>
        private static void setAccountState(MAccountInf account, PromotePlatformShenma.BidModel.EShenmaLogin.LogonState logonState)
        {
            switch (logonState)
            {
                case PromotePlatformShenma.BidModel.EShenmaLogin.LogonState.Logined:
                    account.ErrorNumber = 0;
                    account.AccountState = Common.AccountState.Normal;
                    break;
                default:
                    account.ErrorNumber = 0;
                    account.AccountState = Common.AccountState.UnLogin;
                    break;
            }
        }

        /// <summary>
        /// Takes the first pending task and dequeues one keyword from its device and region queue,
        /// falling back to the task's own keyword when that queue is empty. It then removes the
        /// matching task. It indexes listTasks[0] without a count check, so listTasks must not be
        /// empty.
        /// </summary>
        private static List<string> getFengChaoKeyword(out MQueue mq)
        {
            List<string> keywordList = new List<string>();
            lock (listTasks)
            {

                mq = listTasks[0];
                if (queueLibrarys[mq.Device][mq.Region].Count > 0)
                {
                    keywordList.Add(queueLibrarys[mq.Device][mq.Region].Dequeue());
                }
                if (keywordList == null || keywordList.Count <= 0)
                {
                    keywordList.Add(mq.Keyword);
                }
                foreach (string key in keywordList)
                {
                    MQueue mqt = new MQueue() { Device = mq.Device, Region = mq.Region, Keyword = key, RegionBidding = mq.RegionBidding };
                    listTasks.Remove(mqt);
                }
            }
            return keywordList;
        }

        /// <summary>
        /// Makes a single attempt and passes the account id through. A non-Ok result is blanked and
        /// updates the account state, and an exception is logged and yields null. The finally block
        /// returns a Busy account to Normal whether the call succeeded, failed or threw.
        /// </summary>
        private static RequestResult GetShenMaAPIPreview(MAccountInf account, string strkeywod, int platform, string WebRegionCode, long AccountID)
        {
            try
            {
                BidLoginHelper shenmaLogin = new BidLoginHelper();
                account.ExecDateTime = DateTime.Now;
                RequestResult ret = null;
                ret = shenmaLogin.GetAPIPreview(account.UserName, strkeywod, WebRegionCode, platform, AccountID);
                if (ret.State == RequestResult.EnumState.Ok)
                {
                    return ret;
                }
                ret.Html = string.Empty;
                setAccountState(account, ret.loginState);
                return ret;
            }
            catch (Exception ex)
            {
                Pro.Log.MyLog.PromotePlatformShenma.Print.Error("解析时况页面异常 GetPcPreview", ex);
                return null;
            }
            finally
            {
                if (account.AccountState == Common.AccountState.Busy)
                {
                    account.AccountState = Common.AccountState.Normal;
                }
            }
        }


        /// <summary>
        /// Timer callback for the first worker. The next run is scheduled once, after the delay
        /// DoWorkRuntime returns, with no period.
        /// </summary>
        private static void KeywordGetHtmlTask_DoWork(object sender)
        {
            int co = DoWorkRuntime();
            TimerTaskManager.Change(co, Timeout.Infinite);
        }

        private static void KeywordGetHtmlTaskTwo_DoWork(object sender)
        {
            int co = DoWorkRuntime();
            TimerTaskManagerTwo.Change(co, Timeout.Infinite);
        }

        private static void KeywordGetHtmlTaskTrd_DoWork(object sender)
        {
            int co = DoWorkRuntime();
            TimerTaskManagerTrd.Change(co, Timeout.Infinite);
        }

        /// <summary>
        /// Runs one unit of work and returns the delay in ms before the same timer fires again. The
        /// delay is 500 when no task is pending or no task could be taken, and 200 when no active
        /// account exists, after work, or after an exception. Task selection and event lookup
        /// happen under the listTasks lock. The network fetch runs outside that lock, so other
        /// workers and RunQueue callers are not blocked during it.
        /// </summary>
        private static int DoWorkRuntime()
        {
            MQueue mq = null;
            MAccountInf ac = null;
            List<string> keywordList = new List<string>();
            List<ManualResetEvent> takenEvents = new List<ManualResetEvent>();
            try
            {

                lock (listTasks)
                {
                    if (listTasks.Count <= 0)
                    {
                        return 500;
                    }

                    // The account is requested only after a task is known to exist. A null account
                    // leaves every task in place, and the worker retries after 200 ms.
                    ac = BQueueAccount.GetActiveAccount();
                    if (ac == null)
                    {
                        return 200;
                    }

                    keywordList = getAdKeywords(out mq, ac.AccountChannelType);

                    if (mq == null)
                    {
                        Log.MyLog.Bidding.Print.Error("DoWorkRuntime Error: Mqueue is NUll");
                        return 500;
                    }
                    // Events for the taken keywords are collected here, so the finally block can
                    // wake their waiters even if the fetch throws.
                    lock (resetEvents[mq.Device][mq.Region])
                        foreach (string key in keywordList)
                        {
                            takenEvents.Add(resetEvents[mq.Device][mq.Region][key]);
                        }

                    if (keywordList.Count <= 0)
                    {
                        Log.MyLog.Bidding.Print.Error("DoWorkRuntime Error: keywordList is NUll");
                        return 500;
                    }
                }

                GetChanelHtml(mq, ac, keywordList);

            }
            catch (Exception ex)
            {
                Log.MyLog.PromotePlatformBaidu.Print.Error("DoWorkRuntime Error", ex);
            }
            finally
            {
                // Cleanup runs on every path, including the early returns. A Busy account goes
                // back to Normal, and each captured event is set, which releases the blocked
                // RunQueue callers. A caller then finds a result only if GetChanelHtml stored one.
                try
                {
                    if (ac != null)
                    {
                        if (ac.AccountState == Common.AccountState.Busy)
                        {
                            ac.AccountState = Common.AccountState.Normal;
                        }
                    }

                    if (mq != null)
                    {
                        foreach (ManualResetEvent ev in takenEvents)
                        {
                            ev.Set();
                        }
                    }
                    keywordList.Clear();
                    keywordList = null;
                }
                catch (Exception ex)
                {
                    Log.MyLog.PromotePlatformBaidu.Print.Error("DoWorkRuntime Final Error", ex);
                }
            }
            return 200;
        }

        /// <summary>
        /// Called while DoWorkRuntime holds the listTasks lock. Takes the first task, dequeues up
        /// to keywordNumber (one) keywords from its device and region queue, and falls back to the
        /// task's own keyword when that queue is empty. Example: with tasks 1|2|a and 1|2|b pending
        /// and queue [a, b], keyword a is dequeued, and the MQueue built for 1|2|a removes that
        /// task.
        /// </summary>
        private static List<string> getAdKeywords(out MQueue mq, AccountChannelType accountChannel)
        {
            int keywordNumber = 1;
            List<string> keywordList = new List<string>();

            if (listTasks.Count <= 0)
            {
                throw new Exception("getAdKeywords Error");
            }
            mq = listTasks[0];
            for (int i = 1; i <= keywordNumber; ++i)
            {
                if (queueLibrarys[mq.Device][mq.Region].Count <= 0)
                {
                    break;
                }
                keywordList.Add(queueLibrarys[mq.Device][mq.Region].Dequeue());
            }
            if (keywordList == null || keywordList.Count <= 0)
            {
                keywordList.Add(mq.Keyword);
            }
            foreach (string key in keywordList)
            {
                // Removal matches on Device|Region|Keyword, so this new instance removes the
                // pending task with the same triple.
                MQueue mqt = new MQueue() { Device = mq.Device, Region = mq.Region, Keyword = key, RegionBidding = mq.RegionBidding };
                listTasks.Remove(mqt);
            }
            return keywordList;
        }

        /// <summary>
        /// Fetches pages for the taken keywords and stores them in queusResults[Device][Region],
        /// keyed by keyword, for RunQueue to collect. Shenma accounts, or any account when
        /// IsShenMaAPIFile is set, fetch every keyword. ApiAccount fetches only the first keyword,
        /// and other channel types store nothing. Exceptions are logged and swallowed, which leaves
        /// the waiters to get null.
        /// </summary>
        private static void GetChanelHtml(MQueue mq, MAccountInf myAccount, List<string> keywordList)
        {
            try
            {
                if (myAccount.AccountChannelType == AccountChannelType.ShenmaAccount|| PromotePlatformShenma.MyClass.HtmlParsing.IsShenMaAPIFile)
                {
                    foreach (string keyword in keywordList)
                    {
                        // The region code is parentareacode-areacode; for example, parent 10 and
                        // area 20 give "10-20".
                        RequestResult htmlResult = GetShenMaPreview(myAccount, keyword, mq.platform, mq.RegionBidding.parentareacode + "-" + mq.RegionBidding.areacode);
                        // A null result (the fetch threw) stores nothing, so that keyword's caller
                        // wakes to null. A non-Ok result still stores an entry whose only page is
                        // an empty string.
                        if (htmlResult != null)
                        {
                            lock (queusResults[mq.Device][mq.Region])
                            {
                                ResultHtml obj = new ResultHtml() { ChannelType = AccountChannelType.ShenmaAccount, keyword = keyword, BidAccount = myAccount };
                                obj.HtmlLists.Add(htmlResult.Html);
                                queusResults[mq.Device][mq.Region][keyword] = obj;
                                if (!queusResults[mq.Device][mq.Region].ContainsKey(keyword))
                                {
                                    queusResults[mq.Device][mq.Region][keyword] = null;
                                }
                            }
                        }
                    }
                }
                else if (myAccount.AccountChannelType == AccountChannelType.ApiAccount)
                {
                    string bidWord = keywordList[0];
                    // Default region text. It is replaced by the province name plus the area name
                    // when the parent code resolves to a province with a name; for example,
                    // province P and area C give "P-C".
                    string webRegionCode = mq.RegionBidding.areaname + "-" + mq.RegionBidding.areaname;

                    if (!string.IsNullOrEmpty(mq.RegionBidding.parentareacode))
                    {
                        MRegionProvinceItem pItem = ShenmaWebRegionManager.GetProvinceItemByCode(mq.RegionBidding.parentareacode);

                        if (pItem != null && pItem.ProvinceItem != null && !string.IsNullOrEmpty(pItem.ProvinceItem.areaname))
                        {
                            webRegionCode = pItem.ProvinceItem.areaname + "-" + mq.RegionBidding.areaname;
                        }
                    }
                    RequestResult htmlResult = GetShenMaAPIPreview(myAccount, bidWord, mq.platform, webRegionCode, mq.AccountID);
                    if (htmlResult != null)
                    {
                        lock (queusResults[mq.Device][mq.Region])
                        {
                            ResultHtml obj = new ResultHtml() { ChannelType = AccountChannelType.ApiAccount, keyword = bidWord, BidAccount = myAccount };
                            obj.HtmlLists.Add(htmlResult.Html);
                            queusResults[mq.Device][mq.Region][bidWord] = obj;
                            if (!queusResults[mq.Device][mq.Region].ContainsKey(bidWord))
                            {
                                queusResults[mq.Device][mq.Region][bidWord] = null;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.MyLog.PromotePlatformBaidu.Print.Error("GetChanelHtml Error", ex);
            }
        }

        /// <summary>
        /// Moves a token from the active list to the overdue list. Removing an absent token does
        /// nothing, and a token already overdue is not added twice.
        /// </summary>
        public static void RemoveAPIToken(string strToken)
        {
            lock (Tokens)
            {
                if (Tokens.Contains(strToken))
                {
                    Tokens.Remove(strToken);
                }
                if (!OverdueTokens.Contains(strToken))
                {
                    OverdueTokens.Add(strToken);
                }
            }
        }

    }


    /// <summary>
    /// Identity is the string Device|Region|Keyword, for example 1|2|shoes. Equals and GetHashCode
    /// both use it, so listTasks.Contains and Remove match new instances built from the same three
    /// values and ignore RegionBidding, AccountID and platform.
    /// </summary>
    public class MQueue
    {
        public MRegionCodeItem RegionBidding { get; set; }
        public long AccountID { get; set; }

        public string Keyword
        {
            get;
            set;
        }

        /// <summary>
        /// 地域
        /// </summary>
        public int Region
        {
            get;
            set;
        }

        /// <summary>
        ///平台
        /// </summary>
        public int platform
        {
            get;
            set;
        }

        /// <summary>
        /// 设备
        /// </summary>
        public int Device
        {
            get;
            set;
        }

        public override string ToString()
        {
            return Device + "|" + Region + "|" + Keyword;
        }
        public override int GetHashCode()
        {
            return ToString().GetHashCode();
        }
        public override bool Equals(object obj)
        {
            return obj.ToString() == this.ToString();
        }
    }


    /// <summary>
    /// One fetch outcome: the channel used, the keyword, the account that fetched it and its pages.
    /// HtmlLists starts as an empty list, and GetChanelHtml adds one page to it.
    /// </summary>
    public class ResultHtml
    {
        public AccountChannelType ChannelType
        {
            get;
            set;
        }
        public string keyword
        {
            get;
            set;
        }

        public List<String> HtmlLists
        {
            get
            {
                return myList;
            }
            set
            {
                myList = value;
            }
        }
        List<string> myList = new List<string>();
        public MAccountInf BidAccount
        {
            get;
            set;
        }
    }
}
