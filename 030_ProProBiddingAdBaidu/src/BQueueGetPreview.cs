/*
 * Serves per-keyword search-result previews by turning blocking caller requests into batched work
 * for three timer-driven workers. RunQueue builds the nested device→region→keyword structures,
 * queues the keyword once, creates a ManualResetEvent for it and blocks until a worker sets it.
 * Each worker picks an account from BQueueAccount, takes keywords through getAdKeywords while
 * holding the listTasks lock, and calls GetChanelHtml outside the lock. GetChanelHtml fetches
 * through the batch service or a paced live-page request and stores a ResultHtml, or null, per
 * keyword in queusResults. The worker then sets the events so RunQueue can read and remove the
 * result. All state is static and shared by callers and workers, and the Tokens pool is rotated by
 * RemoveAPIToken and ReSetAPIToken.
 */
namespace Pro.ProBiddingAd.Baidu {
    using Pro.ProBiddingAd.Baidu.Common;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Threading;

    public class BQueueGetPreview {
        /// <summary>
        /// Pool of API tokens, guarded by locking the list itself. GetApiPreview uses Tokens[0],
        /// RemoveAPIToken moves a token to OverdueTokens, and ReSetAPIToken moves the tokens back.
        /// </summary>
        public static List<string> Tokens = new List<string>();
        public static List<string> OverdueTokens = new List<string>();
        /// <summary>
        /// Keyword tasks not yet taken by a worker. Workers read listTasks[0] to choose which
        /// device/region queue to drain, so this list and queueLibrarys are only changed together
        /// under the listTasks lock.
        /// </summary>
        private static List<MQueue> listTasks = new List<MQueue>();
        /// <summary>
        /// Tasks already taken by a worker. getAdKeywords adds to this list, and RunQueue removes
        /// from it once the result has been read.
        /// </summary>
        private static List<MQueue> listTasksTemp = new List<MQueue>();
        /// <summary>
        /// Device → region → FIFO of keywords waiting to be fetched. Its Contains check is what
        /// keeps the same keyword from being queued twice while it is still waiting.
        /// </summary>
        private static Dictionary<int, Dictionary<int, Queue<string>>> queueLibrarys = new Dictionary<int, Dictionary<int, Queue<string>>>();
        /// <summary>
        /// Device → region → keyword → result. A key holding null means the fetch finished with
        /// nothing usable, and RunQueue returns null for it.
        /// </summary>
        private static Dictionary<int, Dictionary<int, Dictionary<string, ResultHtml>>> queusResults = new Dictionary<int, Dictionary<int, Dictionary<string, ResultHtml>>>();
        /// <summary>
        /// Device → region → keyword → event that a waiting RunQueue caller blocks on until a
        /// worker sets it.
        /// </summary>
        private static Dictionary<int, Dictionary<int, Dictionary<string, ManualResetEvent>>> resetEvents = new Dictionary<int, Dictionary<int, Dictionary<string, ManualResetEvent>>>();
        /// <summary>
        /// Midnight of the current day, because parsing a "yyyy-MM-dd" string gives a time of
        /// 00:00. ReSetAPIToken moves it to the next midnight.
        /// </summary>
        public static DateTime NextRunTime = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd"));
        /// <summary>
        /// Created with a period of -1, so each timer fires once. Each callback rearms its own
        /// timer in finally, which keeps any one worker from overlapping itself.
        /// </summary>
        private static System.Threading.Timer TimerTaskManager = null;
        private static System.Threading.Timer TimerTaskManagerTwo = null;
        private static System.Threading.Timer TimerTaskManagerTrd = null;
        /// <summary>
        /// Counter of code-0 "502" failures in GetApiPreview, shared across accounts under the
        /// Tokens lock and compared against 5 there.
        /// </summary>
        private static int numberError = 0;
        /// <summary>
        /// Lock guarding DicAccountLock, DicSleep and DicSleepTime, so that concurrent workers
        /// create and read per-user entries consistently.
        /// </summary>
        public static object _baiduoperationlive_lock = "mytimemanager.baiduoperationlive_lock";
        /// <summary>
        /// Captured once at type initialization and used as the first "last request time" for a
        /// user name seen for the first time.
        /// </summary>
        private static DateTime _baiduoperationlive_datetimer = DateTime.Now;
        /// <summary>
        /// Previous random delay in seconds, kept so the next draw in GetFengChaoPreview can be
        /// forced to differ from it.
        /// </summary>
        private static int _baiduoperationlive_randSecound = 2;
        /// <summary>
        /// Per user name: true when the last live request was classified Busy, which stretches the
        /// next wait to 60 seconds.
        /// </summary>
        public static Dictionary<string, bool> DicSleep = new Dictionary<string, bool>();
        /// <summary>
        /// Per user name: when the last live request finished, which is the base point for pacing
        /// the next one.
        /// </summary>
        public static Dictionary<string, DateTime> DicSleepTime = new Dictionary<string, DateTime>();
        /// <summary>
        /// Per user name: the object locked to serialize live requests for that user across all
        /// three workers.
        /// </summary>
        public static Dictionary<string, string> DicAccountLock = new Dictionary<string, string>();

        /// <summary>
        /// Blocks the calling thread until a worker has processed mq.Keyword for mq.Device and
        /// mq.Region, then returns the stored ResultHtml or null. If the keyword is still waiting
        /// in the queue, no second task is added and the caller waits on the existing event. The
        /// first waiter to reach the result removes it, so any other waiter on the same event finds
        /// no entry and gets null.
        /// </summary>
        public static ResultHtml RunQueue(MQueue mq)
        {
            // Timers are created lazily on the first call, under the queusResults lock, so each of
            // the three workers is started once.
            lock (queusResults)
            {
                if (TimerTaskManager == null)
                {
                    // First run after 1000 ms with no period. The state argument false is not read
                    // by the callback.
                    TimerTaskManager = new System.Threading.Timer(new System.Threading.TimerCallback(KeywordGetHtmlTask_DoWork), false, 1000, -1);
                }
                if (TimerTaskManagerTwo == null)
                {
                    TimerTaskManagerTwo = new System.Threading.Timer(new System.Threading.TimerCallback(KeywordGetHtmlTaskTwo_DoWork), false, 1000, -1);
                }
                if (TimerTaskManagerTrd == null)
                {
                    TimerTaskManagerTrd = new System.Threading.Timer(new System.Threading.TimerCallback(KeywordGetHtmlTaskTrd_DoWork), false, 1000, -1);
                }
                // Each nested level is created under the lock of its parent dictionary, so two
                // callers for a new device or region never both create the inner collection.
                if (!queusResults.ContainsKey(mq.Device))
                {
                    queusResults[mq.Device] = new Dictionary<int, Dictionary<string, ResultHtml>>();
                }
            }
            lock (queusResults[mq.Device])
            {
                if (!queusResults[mq.Device].ContainsKey(mq.Region))
                {
                    queusResults[mq.Device][mq.Region] = new Dictionary<string, ResultHtml>();
                }
            }
            lock (queueLibrarys)
            {
                if (!queueLibrarys.ContainsKey(mq.Device))
                {
                    queueLibrarys[mq.Device] = new Dictionary<int, Queue<string>>();
                }
            }
            lock (queueLibrarys[mq.Device])
            {
                if (!queueLibrarys[mq.Device].ContainsKey(mq.Region))
                {
                    queueLibrarys[mq.Device][mq.Region] = new Queue<string>();
                }
            }
            lock (resetEvents)
            {
                if (!resetEvents.ContainsKey(mq.Device))
                {
                    resetEvents[mq.Device] = new Dictionary<int, Dictionary<string, ManualResetEvent>>();
                }
            }
            lock (resetEvents[mq.Device])
            {
                if (!resetEvents[mq.Device].ContainsKey(mq.Region))
                {
                    resetEvents[mq.Device][mq.Region] = new Dictionary<string, ManualResetEvent>();
                }
            }
            // Holding listTasks makes the enqueue, the event creation and the task add one step
            // for the workers. They read all three under that same lock, so none of them can take
            // a keyword whose event does not exist yet.
            lock (listTasks)
            {
                lock (queueLibrarys[mq.Device][mq.Region])
                {
                    // Queue.Contains is a linear scan over the keywords waiting for this
                    // device/region.
                    if (!queueLibrarys[mq.Device][mq.Region].Contains(mq.Keyword))
                    {
                        queueLibrarys[mq.Device][mq.Region].Enqueue(mq.Keyword);
                        resetEvents[mq.Device][mq.Region][mq.Keyword] = new ManualResetEvent(false);
                        listTasks.Add(mq);
                    }
                }
            }
            // WaitOne has no timeout and waits until a worker's finally block sets the event.
            // Workers set it even after an exception, so the caller then wakes and returns null
            // when no entry was stored.
            if (resetEvents[mq.Device][mq.Region][mq.Keyword].WaitOne())
            {
                lock (queusResults[mq.Device][mq.Region])
                {
                    if (queusResults[mq.Device][mq.Region].ContainsKey(mq.Keyword))
                    {
                        ResultHtml mR = queusResults[mq.Device][mq.Region][mq.Keyword];
                        queusResults[mq.Device][mq.Region][mq.Keyword] = null;
                        queusResults[mq.Device][mq.Region].Remove(mq.Keyword);
                        // Builds an MQueue with the same device, region and keyword to drop the
                        // entry that getAdKeywords moved into listTasksTemp.
                        MQueue backT = new MQueue() { Device = mq.Device, Region = mq.Region, Keyword = mq.Keyword };
                        listTasksTemp.Remove(backT);
                        return mR;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Asks the ranking preview service for a keyword batch using the first pooled token and
        /// loops until a response decides the outcome. A null response or a code-0 failure without
        /// "502" repeats the call immediately, with no pause or limit. Codes 8402/8802 retire the
        /// token and retry with the next one, and 8904 doubles the account interval. Other codes
        /// end the loop, and the loop then resets the counters.
        /// </summary>
        private static API.Baidu.RankService.PreviewInfo[] GetApiPreview(MAccountInf account, string[] keywords, int device, int region)
        {
            API.Baidu.RankService.PreviewInfo[] roobj = null;
            API.Baidu.BaiduAuthHeader baiduAuth;
            try
            {
                API.Baidu.MyResHeader baidu;
                baiduAuth = new API.Baidu.BaiduAuthHeader();
                baiduAuth.Username = account.UserName;
                baiduAuth.Password = account.Password;
                lock (Tokens)
                {
                    // With an empty token pool the account is marked TodayDisenabled and null is
                    // returned before any request is made.
                    if (Tokens.Count <= 0)
                    {
                        account.AccountState = AccountState.TodayDisenabled;
                        return null;
                    }
                    baiduAuth.Token = Tokens[0];
                }
                while (true)
                {
                    account.ExecDateTime = System.DateTime.Now;
                    baidu = API.Baidu.ServiceRank.GetPreview(baiduAuth, keywords, device, region, 0, 0, 0, out roobj);

                    if (baidu == null)
                    {
                        continue;
                    }
                    // A response with no failures is a success: roobj keeps what the call wrote
                    // through its out parameter.
                    if (baidu.Failures == null || baidu.Failures.Count <= 0)
                    {
                        break;
                    }
                    // Code-0 failures end the call only when the message contains "502". Before
                    // breaking, the token is retired once numberError exceeds 5; otherwise the
                    // counter is raised.
                    if (baidu.Failures[0].Code == 0)
                    {
                        if (baidu.Failures[0].Message.IndexOf("502") <= -1)
                        {
                            continue;
                        }
                        lock (Tokens)
                        {
                            if (numberError > 5)
                            {
                                RemoveAPIToken(baiduAuth.Token);
                                numberError = 0;
                            }
                            else
                            {
                                numberError++;
                            }
                        }
                        roobj = null;
                        break;
                    }
                    // Quota-style back-off: the interval doubles per hit and is capped at 80, e.g.
                    // 10 → 20 → 40 → 80, after which a further hit (160) is clamped back to 80 and
                    // logged.
                    if (baidu.Failures[0].Code == 8904)
                    {
                        account.ErrorNumber += 1;
                        account.Interval *= 2;
                        if (account.Interval > 80.0)
                        {
                            account.Interval = 80.0;
                            Pro.Log.MyLog.MyTime.Print.Error(account.UserName + "请求次数太多建议增加加速账户!");
                        }
                        roobj = null;
                        break;
                    }
                    // Any other code ends the loop. For 8803 the account is marked Error and the
                    // result is discarded; for unlisted codes roobj keeps whatever the call
                    // returned.
                    if ((baidu.Failures[0].Code != 8402) && (baidu.Failures[0].Code != 8802))
                    {
                        if (baidu.Failures[0].Code == 8803)
                        {
                            numberError = 0;
                            account.AccountState = AccountState.Error;
                            Pro.Log.MyLog.MyTime.Print.Error(account.UserName + "API调价只对激活账户有效!");
                            roobj = null;
                        }
                        break;
                    }
                    // Codes 8402 and 8802 retire the current token and mark the account
                    // TodayDisenabled, then retry with the next token if one remains. Nothing
                    // later in this method sets the state back.
                    RemoveAPIToken(baiduAuth.Token);
                    numberError = 0;
                    account.AccountState = AccountState.TodayDisenabled;
                    roobj = null;
                    if (Tokens.Count <= 0)
                    {
                        account.AccountState = AccountState.TodayDisenabled;
                        break;
                    }
                    baiduAuth.Token = Tokens[0];
                }
                // Reached on every break out of the loop, including failure breaks, so those exits
                // also clear ErrorNumber and numberError.
                account.ExecDateTime = System.DateTime.Now;
                account.ErrorNumber = 0;
                numberError = 0;
            }
            catch (Exception ex)
            {
                // On an exception the method returns whatever roobj last held, which may be a
                // value already written by the call.
                Pro.Log.MyLog.PromotePlatformBaidu.Print.Error("调用API调价接口失败 GetApiPreview", ex);
            }
            return roobj;
        }

        /// <summary>
        /// Sends the whole keyword batch, with account credentials, to the preview service and
        /// deserializes the JSON body into result beans. It returns null for empty bodies, known
        /// failures and exceptions.
        /// </summary>
        private static Pro.PromotePlatformBaidu.SearchResultBean[] GetProSeverPreview(MAccountInf account, string[] keywords, int device, int region)
        {
            PromotePlatformBaidu.SearchResultBean[] roobj = null;
            try
            {
                long userID = 0;
                // TryParse leaves userID at 0 when UserNameIndex is not a number.
                long.TryParse(Pro.Model.DBKey.UserNameIndex, out userID);

                // Only the first keyword is used, and only for the debug log lines. An empty array
                // throws here, the exception is caught and null is returned.
                string keyword = keywords[0];
                PromotePlatformBaidu.ProPreview.ReqBaiduPreview requestInfo = new PromotePlatformBaidu.ProPreview.ReqBaiduPreview();
                requestInfo.ks = keywords;
                requestInfo.d = device;
                requestInfo.r = region;
                requestInfo.a = account.UserName;
                requestInfo.p = account.Password;
                requestInfo.ui = userID;
                requestInfo.ai = account.AccountID;
                Pro.Log.MyLog.MyTime.Print.Debug("调用开始:" + keyword);

                PromotePlatformBaidu.ProPreview.MyServiceContent proContent = new PromotePlatformBaidu.ProPreview.MyServiceContent();
                PromotePlatformBaidu.ProPreview.ResponseData result = proContent.BaiduPreview(requestInfo);
                if (result.Header != null && result.Header.Status == PromotePlatformBaidu.ProPreview.EResHeaderStatus.Sucess)
                {
                    // A successful header with no body and no data, or with a body of "[]",
                    // returns null before ExecDateTime and ErrorNumber are updated.
                    if ((string.IsNullOrEmpty(result.Body) && (result.Header.Data == null)) || result.Body == "[]")
                    {
                        return null;
                    }
                    Pro.Log.MyLog.MyTime.Print.Debug("成功完成:" + keyword);
                    string searchInfoJson = result.Body;
                    roobj = Pro.Common.MyJson.Deserialize<Pro.PromotePlatformBaidu.SearchResultBean[]>(searchInfoJson);
                }
                else
                {
                    Pro.Log.MyLog.MyTime.Print.Debug("失败完成:" + keyword);
                    // If Header is null this dereference throws, and the catch block logs it and
                    // returns null. Code 1014 marks the account ErrorLogin and 2012 marks it
                    // TodayDisenabled.
                    if (result.Header.Failure != null && result.Header.Failure.code == 1014)
                    {
                        Pro.Log.MyLog.PromotePlatformBaidu.Print.Error("无效的配额登录账户：" + account.UserName);
                        account.AccountState = AccountState.ErrorLogin;
                        return null;
                    }
                    if (result.Header.Failure != null && result.Header.Failure.code == 2012)
                    {
                        Pro.Log.MyLog.PromotePlatformBaidu.Print.Error("账户：[" + account.UserName + "]配额已经用完");
                        account.AccountState = AccountState.TodayDisenabled;
                        return null;
                    }
                }
                // Reached after a parsed success or after an unrecognized failure, which returns
                // null with the timestamps still updated.
                account.ExecDateTime = System.DateTime.Now;
                account.ErrorNumber = 0;
            }
            catch (Exception ex)
            {
                Pro.Log.MyLog.PromotePlatformBaidu.Print.Error("调用GetProSeverPreview调价接口失败", ex);
            }
            return roobj;
        }

        /// <summary>
        /// Fetches one keyword's live result page with the account's own login, pacing requests per
        /// user name. The wait is a random 2–30 s, or 60 s after a Busy reply, measured from the
        /// previous request's completion. The page is then classified and setAccountState is
        /// applied. It returns the raw request result, or null on an exception.
        /// </summary>
        private static Pro.ProBiddingAd.Common.RequestResult GetFengChaoPreview(MAccountInf account, string strkeywod, int device, int WebRegionCode)
        {
            Pro.PromotePlatformBaidu.BaiduRequestState _baidusate = Pro.PromotePlatformBaidu.BaiduRequestState.Unknown;
            Pro.ProBiddingAd.Common.RequestResult requestResult = null;

            try
            {
                account.ExecDateTime = DateTime.Now;

                string userKey = account.UserName;
                int sleepS = 0;
                // Per-user entries are created under the shared lock so concurrent workers agree
                // on one lock object and one start time per user name.
                lock (_baiduoperationlive_lock)
                {
                    if (!DicAccountLock.ContainsKey(userKey))
                    {
                        DicAccountLock[userKey] = Pro.Common.MyTools.NewGuid();
                    }
                    if (!DicSleepTime.ContainsKey(userKey))
                    {
                        DicSleepTime[userKey] = _baiduoperationlive_datetimer;
                    }
                }
                // Holding the per-user lock across the sleep and the request serializes all
                // workers using the same user name, while different user names proceed in
                // parallel.
                lock (DicAccountLock[userKey])
                {
                    int tempsleepMS = 1000;
                    Random random = new Random();
                    // next falls in 2..29. A repeat of the previous value is bumped by one, so 29
                    // after 29 becomes 30, giving an effective range of 2..30 seconds.
                    int next = random.Next(2, 30);
                    if (next == _baiduoperationlive_randSecound)
                    {
                        next++;
                    }
                    _baiduoperationlive_randSecound = next;
                    DateTime lastTime;
                    lock (_baiduoperationlive_lock)
                    {
                        if (DicSleep.ContainsKey(userKey) && DicSleep[userKey])
                        {
                            tempsleepMS = 1000 * 60;
                        }
                        else
                        {
                            tempsleepMS = 1000 * next;
                        }
                        lastTime = DicSleepTime[userKey];
                    }
                    // The absolute value from GetDateTimeTicks(lastTime) is taken from the
                    // millisecond target to get the remaining wait. For example, a target of 12000
                    // and a value of 5000 sleeps 7000 ms, while a value of 15000 sleeps 0. The
                    // Convert.ToInt32 conversion only runs when the value is below the target,
                    // which is at most 60000.
                    long subtime = Math.Abs(Pro.Common.MyTools.GetDateTimeTicks(lastTime));
                    if (tempsleepMS > subtime)
                    {
                        sleepS = tempsleepMS - Convert.ToInt32(subtime);
                    }
                    else
                    {
                        sleepS = 0;
                    }

                    if (sleepS > 0)
                    {
                        Thread.Sleep(sleepS);
                    }

                    // Device 0 uses the PC page and any other value uses the mobile page, both
                    // with the region's web code.
                    if (device == 0)//PC
                    {
                        requestResult = Pro.PromotePlatformBaidu.MyServicePath.OperationGetLivePC(account.UserName, account.Password, strkeywod, WebRegionCode, string.Empty, 0);
                    }
                    else
                    {
                        requestResult = Pro.PromotePlatformBaidu.MyServicePath.OperationGetLiveMobile(account.UserName, account.Password, strkeywod, WebRegionCode, string.Empty);
                    }

                    // Only a successful transport result is parsed into a request state. Other
                    // failures except UnknownError add a 2 s pause, and _baidusate stays Unknown
                    // in every failure case.
                    if (requestResult.State == System.Net.WebExceptionStatus.Success)
                    {
                        _baidusate = Pro.PromotePlatformBaidu.HtmlParsing.VerificationReturnHtml(requestResult.Html, account.UserName);
                    }
                    else if (requestResult.State != System.Net.WebExceptionStatus.UnknownError)
                    {
                        Thread.Sleep(2000);
                    }
                    // The Busy flag and the completion time are recorded after the request, so the
                    // next wait for this user is measured from when this one ended.
                    lock (_baiduoperationlive_lock)
                    {
                        if (_baidusate == Pro.PromotePlatformBaidu.BaiduRequestState.Busy)
                        {
                            DicSleep[userKey] = true;
                        }
                        else
                        {
                            DicSleep[userKey] = false;
                        }
                        DicSleepTime[userKey] = System.DateTime.Now;
                    }
                }
                // Unknown is neither UnLogin, Error nor Busy, so a failed transport still sets the
                // account to Normal here.
                setAccountState(account, _baidusate);

            }
            catch (Exception ex)
            {
                Pro.Log.MyLog.PromotePlatformBaidu.Print.Error("解析时况页面异常 GetPcPreview", ex);
                // An exception before the bookkeeping block leaves DicSleep and DicSleepTime
                // unchanged for this user.
                requestResult = null;
            }
            return requestResult;
        }

        /// <summary>
        /// Must be called while holding the listTasks lock; each worker does this, which is also
        /// what protects the Dequeue here. The first task picks the device/region queue, and up to
        /// 5 keywords are taken for the API and ProSeverAccount channels, or 1 for the others.
        /// </summary>
        private static List<string> getAdKeywords(out MQueue mq, AccountChannelType accountChannel)
        {
            int number = 1;
            if (accountChannel == AccountChannelType.API || accountChannel == AccountChannelType.ProSeverAccount)
            {
                number = 5;
            }
            List<string> keywordList = new List<string>();
            if (listTasks.Count <= 0)
            {
                // Callers check the count first under the same lock, so this only throws if that
                // check is bypassed.
                throw new Exception("getAdKeywords Error");
            }
            mq = listTasks[0];
            for (int i = 1; i <= number; i++)
            {
                if (queueLibrarys[mq.Device][mq.Region].Count <= 0)
                {
                    break;
                }
                keywordList.Add(queueLibrarys[mq.Device][mq.Region].Dequeue());
            }
            // keywordList is created above and cannot be null. When the chosen queue is already
            // empty, the task's own keyword is used so the batch is never empty.
            if (keywordList == null || keywordList.Count <= 0)
            {
                keywordList.Add(mq.Keyword);
            }
            // Each taken keyword's task, matched by device, region and keyword, moves from
            // listTasks to listTasksTemp.
            foreach (string newK in keywordList)
            {
                MQueue tempMQ = new MQueue() { Device = mq.Device, Region = mq.Region, Keyword = newK, RegionBidding = mq.RegionBidding };
                listTasks.Remove(tempMQ);
                listTasksTemp.Add(tempMQ);
            }
            return keywordList;
        }

        /// <summary>
        /// Maps a live-page state onto the account. UnLogin or Error sends the account to re-login.
        /// Busy counts delays and forces a re-login on the fifth in a row, e.g. RequestDelayNumber
        /// 4 → 5 triggers it and resets the count to 0. Any other state, Unknown included, resets
        /// the counters and sets Normal.
        /// </summary>
        private static void setAccountState(MAccountInf account, Pro.PromotePlatformBaidu.BaiduRequestState requestState)
        {
            if ((requestState == Pro.PromotePlatformBaidu.BaiduRequestState.UnLogin)
                || (requestState == Pro.PromotePlatformBaidu.BaiduRequestState.Error))
            {
                account.RequestDelayNumber = 0;
                account.ErrorNumber = 0;
                account.AccountState = Pro.ProBiddingAd.Baidu.Common.AccountState.UnLogin;
                BQueueAccount.SetReLoginAccount(account);
            }
            else if (requestState == Pro.PromotePlatformBaidu.BaiduRequestState.Busy)
            {
                account.ErrorNumber = 0;
                account.RequestDelayNumber = account.RequestDelayNumber + 1;
                if (account.RequestDelayNumber >= 5)
                {
                    account.RequestDelayNumber = 0;
                    BQueueAccount.SetReLoginAccount(account);
                }
            }
            else
            {
                account.RequestDelayNumber = 0;
                account.ErrorNumber = 0;
                account.AccountState = Pro.ProBiddingAd.Baidu.Common.AccountState.Normal;
            }

            // The shared BaiduJSSecretCount rises on each Busy while it is at most 10, so starting
            // from 0 the twelfth consecutive Busy finds 11, resets it and clears BaiduJSSecret.
            // Any non-Busy state resets the count.
            if (requestState == Pro.PromotePlatformBaidu.BaiduRequestState.Busy)
            {
                if (Pro.PromotePlatformBaidu.BaseOperation.BaiduJSSecretCount <= 10)
                {
                    Pro.PromotePlatformBaidu.BaseOperation.BaiduJSSecretCount++;
                }
                else
                {
                    Pro.PromotePlatformBaidu.BaseOperation.BaiduJSSecretCount = 0;
                    Pro.PromotePlatformBaidu.BaseOperation.BaiduJSSecret = string.Empty;
                }
            }
            else
            {
                Pro.PromotePlatformBaidu.BaseOperation.BaiduJSSecretCount = 0;
            }
        }

        /// <summary>
        /// One of three identical worker loops, differing only in the timer they rearm. Each run
        /// takes one batch of keywords, fetches it outside the listTasks lock, releases the waiting
        /// callers and schedules the next run.
        /// </summary>
        private static void KeywordGetHtmlTask_DoWork(object sender)
        {
            // Delay before the next run: 200 ms after work or when no account is available, and
            // 500 ms when no tasks are waiting.
            int sleepTime = 200;
            List<ManualResetEvent> takenEvents = new List<ManualResetEvent>();
            MQueue mq = null;
            MAccountInf bidAccount = null;
            List<string> keywordList = new List<string>();
            try
            {
                bidAccount = BQueueAccount.GetActiveAccount();
                if (bidAccount == null)
                {
                    sleepTime = 200;
                    return;
                }
                // Keywords and their events are taken under the listTasks lock so two workers
                // never take the same queued keyword. The network call happens after the lock is
                // released.
                lock (listTasks)
                {
                    if (listTasks.Count <= 0)
                    {
                        sleepTime = 500;
                        return;
                    }
                    keywordList = getAdKeywords(out mq, bidAccount.AccountChannelType);
                    foreach (string key in keywordList)
                    {
                        takenEvents.Add(resetEvents[mq.Device][mq.Region][key]);
                    }
                    if (mq == null)
                    {
                        Pro.Log.MyLog.Bidding.Print.Error("GetHtmlTaskTwo_DoWork Error: Mqueue is NUll");
                        return;
                    }
                    if (keywordList.Count <= 0)
                    {
                        Pro.Log.MyLog.Bidding.Print.Error("GetHtmlTaskTwo_DoWork Error: keywordList is NUll");
                        return;
                    }
                }
                GetChanelHtml(mq, bidAccount, keywordList);
            }
            catch (Exception ex)
            {
                Pro.Log.MyLog.PromotePlatformBaidu.Print.Error("KeywordGetHtmlTask_DoWork Error", ex);
            }
            finally
            {
                // Every taken event is set on each path that got past getAdKeywords, including
                // exceptions in GetChanelHtml, so RunQueue callers are not left blocked. When
                // getAdKeywords throws, mq stays null and nothing is set.
                if (mq != null)
                {
                    foreach (ManualResetEvent ev in takenEvents)
                    {
                        ev.Set();
                    }
                }
                // An account left in Busy state is handed back as Normal so GetActiveAccount can
                // return it again.
                if (bidAccount != null && bidAccount.AccountState == AccountState.Busy)
                {
                    bidAccount.AccountState = AccountState.Normal;
                }
                keywordList.Clear();
                keywordList = null;
                // Rearming in finally means the loop continues after early returns and exceptions
                // as well.
                TimerTaskManager.Change(sleepTime, -1);
            }
        }

        /// <summary>
        /// Same flow as KeywordGetHtmlTask_DoWork, rearming TimerTaskManagerTwo.
        /// </summary>
        private static void KeywordGetHtmlTaskTwo_DoWork(object sender)
        {
            int sleepTime = 200;
            List<ManualResetEvent> takenEvents = new List<ManualResetEvent>();
            MQueue mq = null;
            MAccountInf bidAccount = null;
            List<string> keywordList = new List<string>();
            try
            {
                bidAccount = BQueueAccount.GetActiveAccount();
                if (bidAccount == null)
                {
                    sleepTime = 200;
                    return;
                }
                lock (listTasks)
                {
                    if (listTasks.Count <= 0)
                    {
                        sleepTime = 500;
                        return;
                    }
                    keywordList = getAdKeywords(out mq, bidAccount.AccountChannelType);
                    foreach (string key in keywordList)
                    {
                        takenEvents.Add(resetEvents[mq.Device][mq.Region][key]);
                    }
                    if (mq == null)
                    {
                        Pro.Log.MyLog.Bidding.Print.Error("GetHtmlTaskTwo_DoWork Error: Mqueue is NUll");
                        return;
                    }
                    if (keywordList.Count <= 0)
                    {
                        Pro.Log.MyLog.Bidding.Print.Error("GetHtmlTaskTwo_DoWork Error: keywordList is NUll");
                        return;
                    }
                }
                GetChanelHtml(mq, bidAccount, keywordList);
            }
            catch (Exception ex)
            {
                Pro.Log.MyLog.PromotePlatformBaidu.Print.Error("KeywordGetHtmlTaskTwo_DoWork Error", ex);
            }
            finally
            {
                if (mq != null)
                {
                    foreach (ManualResetEvent ev in takenEvents)
                    {
                        ev.Set();
                    }
                }
                if (bidAccount != null && bidAccount.AccountState == AccountState.Busy)
                {
                    bidAccount.AccountState = AccountState.Normal;
                }
                keywordList.Clear();
                keywordList = null;
                TimerTaskManagerTwo.Change(sleepTime, -1);
            }
        }

        /// <summary>
        /// Same flow as KeywordGetHtmlTask_DoWork, rearming TimerTaskManagerTrd.
        /// </summary>
        private static void KeywordGetHtmlTaskTrd_DoWork(object sender)
        {
            int sleepTime = 200;
            List<ManualResetEvent> takenEvents = new List<ManualResetEvent>();
            MQueue mq = null;
            MAccountInf bidAccount = null;
            List<string> keywordList = new List<string>();
            try
            {
                bidAccount = BQueueAccount.GetActiveAccount();
                if (bidAccount == null)
                {
                    sleepTime = 200;
                    return;
                }
                lock (listTasks)
                {
                    if (listTasks.Count <= 0)
                    {
                        sleepTime = 500;
                        return;
                    }
                    keywordList = getAdKeywords(out mq, bidAccount.AccountChannelType);
                    foreach (string key in keywordList)
                    {
                        takenEvents.Add(resetEvents[mq.Device][mq.Region][key]);
                    }
                    if (mq == null)
                    {
                        Pro.Log.MyLog.Bidding.Print.Error("GetHtmlTaskTwo_DoWork Error: Mqueue is NUll");
                        return;
                    }
                    if (keywordList.Count <= 0)
                    {
                        Pro.Log.MyLog.Bidding.Print.Error("GetHtmlTaskTwo_DoWork Error: keywordList is NUll");
                        return;
                    }
                }
                GetChanelHtml(mq, bidAccount, keywordList);
            }
            catch (Exception ex)
            {
                Pro.Log.MyLog.PromotePlatformBaidu.Print.Error("KeywordGetHtmlTaskTrd_DoWork Error", ex);
            }
            finally
            {
                if (mq != null)
                {
                    foreach (ManualResetEvent ev in takenEvents)
                    {
                        ev.Set();
                    }
                }
                if (bidAccount != null && bidAccount.AccountState == AccountState.Busy)
                {
                    bidAccount.AccountState = AccountState.Normal;
                }
                keywordList.Clear();
                keywordList = null;
                TimerTaskManagerTrd.Change(sleepTime, -1);
            }
        }

        /// <summary>
        /// Routes a batch by account channel and writes one queusResults entry per keyword for
        /// RunQueue to pick up. Accounts of any other channel type store nothing, so their waiters
        /// return null.
        /// </summary>
        private static void GetChanelHtml(MQueue mq, MAccountInf myAccount, List<string> keywordList)
        {
            // Both the API and ProSeverAccount channels use the batch service call.
            if (myAccount.AccountChannelType == AccountChannelType.ProSeverAccount || myAccount.AccountChannelType == AccountChannelType.API)
            {
                Pro.PromotePlatformBaidu.SearchResultBean[] roobj = GetProSeverPreview(myAccount, keywordList.ToArray(), mq.Device, mq.Region);

                lock (queusResults[mq.Device][mq.Region])
                {
                    if (roobj != null)
                    {
                        // Beans are stored under the keyword each bean reports. Every requested
                        // keyword still without an entry then gets a null value, so RunQueue finds
                        // the key and returns null for it.
                        foreach (Pro.PromotePlatformBaidu.SearchResultBean tempObj in roobj)
                        {
                            ResultHtml roHtml = new ResultHtml();
                            roHtml.BidAccount = myAccount;
                            roHtml.keyword = tempObj.Keyword;
                            roHtml.ResultBean = tempObj;
                            queusResults[mq.Device][mq.Region][roHtml.keyword] = roHtml;
                        }
                    }
                    foreach (string uk in keywordList)
                    {
                        if (!queusResults[mq.Device][mq.Region].ContainsKey(uk))
                        {
                            queusResults[mq.Device][mq.Region][uk] = null;
                        }
                    }
                }
            }
            else if (myAccount.AccountChannelType == AccountChannelType.FengchaoAccount)
            {
                // Only the first keyword is used; getAdKeywords gives this channel a single
                // keyword. RegionBidding is cast to API.RegionBiddingItem to read its WebCode.
                string tempK = keywordList[0];
                Pro.ProBiddingAd.Common.RequestResult _requestResult = GetFengChaoPreview(myAccount, tempK, mq.Device, Convert.ToInt32(((API.RegionBiddingItem)mq.RegionBidding).WebCode));

                lock (queusResults[mq.Device][mq.Region])
                {
                    ResultHtml roHtml = new ResultHtml();
                    roHtml.BidAccount = myAccount;
                    roHtml.keyword = tempK;
                    // A failed or thrown request still stores a ResultHtml, with an empty string
                    // as its only page.
                    if (_requestResult == null)
                    {
                        roHtml.HtmlLists.Add(string.Empty);
                    }
                    else
                    {
                        roHtml.HtmlLists.Add(_requestResult.Html);
                    }
                    queusResults[mq.Device][mq.Region][tempK] = roHtml;

                    if (!queusResults[mq.Device][mq.Region].ContainsKey(tempK))
                    {
                        queusResults[mq.Device][mq.Region][tempK] = null;
                    }
                }
            }
        }

        /// <summary>
        /// Moves a token out of the active pool into OverdueTokens, adding it there at most once
        /// even if called repeatedly.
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

        /// <summary>
        /// Returns every retired token to the active pool without duplicates and flags
        /// BQueueAccount that tokens changed. It sets NextRunTime to the following midnight; for
        /// example, a call at 15:30 gives 00:00 of the next day.
        /// </summary>
        public static void ReSetAPIToken()
        {
            lock (Tokens)
            {
                foreach (string str in OverdueTokens)
                {
                    if (!Tokens.Contains(str))
                    {
                        Tokens.Add(str);
                    }
                }
                OverdueTokens.Clear();
                BQueueAccount.IsTokenChanged = true;
                DateTime now = DateTime.Now;
                NextRunTime = Convert.ToDateTime(now.AddDays(1.0).ToString("yyyy-MM-dd"));
            }
        }

        /// <summary>
        /// Counts only tasks still waiting to be taken. Tasks already moved to listTasksTemp by a
        /// worker are not included.
        /// </summary>
        public static int CurrentTaskCount
        {
            get
            {
                int count;
                lock (listTasks)
                {
                    count = listTasks.Count;
                }
                return count;
            }
        }
    }
}
