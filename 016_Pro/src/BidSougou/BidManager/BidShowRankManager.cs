/*
 * Queues keyword show-rank lookups and runs each on its own worker thread, one lookup per keyword
 * per device. SetKeywordTask loads the keywords for the given IDs and builds one MKeywordShowRank
 * per device, or two for _PCMobile. AddUpdateBidKeyword registers each one in the PC or MB frozen
 * dictionary, updates that device's counters, marks it in the UI and puts it on the blocking
 * queue. A background dispatcher started by IniBidShowRankManager takes items from the queue and
 * starts one HandelBidKeyword thread per item, keeping at most m_MaxThread of them running. Each
 * handler fetches idea URLs, queries the ad position, and writes the result to the UI and the
 * rules store; its finally block frees the slot and unregisters the keyword. Until
 * IniBidShowRankManager is called with a positive value, queued items wait.
 */
namespace Pro.BidSogou.BidManager
{
    using Pro.Bidding.BidHandler;
    using Pro.Bidding.Common;
    using Pro.Bidding.Enum;
    using Pro.Bidding.Interface;
    using Pro.Bidding.Model.Algorithm;
    using Pro.Bidding.Model.Parameter;
    using Pro.Bidding.SQLite;
    using Pro.BidSogou.BidInstance;
    using Pro.BidSogou.Bll.BidData;
    using Pro.BidSogou.Common;
    using Pro.BidSogou.Model.BidData;
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using System.Threading;
    using Pro.BidSogou.BidUI.BidShowRank;

    public static partial class BidShowRankManager
    {
        //显示排名Task
        private static BlockingCollection<MKeywordShowRank> m_KeywordBidA = new BlockingCollection<MKeywordShowRank>();
        //冰冻词组
        public static ConcurrentDictionary<long, MKeywordShowRank> ForzenKeywordPC = new ConcurrentDictionary<long, MKeywordShowRank>();
        /// <summary>
        /// Both dictionaries are keyed by KeywordId. An entry exists from the moment a keyword is
        /// queued until its handler's finally block removes it, so a second request for the same
        /// keyword on the same device is ignored while one is pending.
        /// </summary>
        public static ConcurrentDictionary<long, MKeywordShowRank> ForzenKeywordMB = new ConcurrentDictionary<long, MKeywordShowRank>();
        //记录排名Task
        public static BidShowRankStaticDisplay BidShowRankPCDisplay = new BidShowRankStaticDisplay();
        /// <summary>
        /// Per-device statistics. ActiveBidShowRankTask counts pending lookups, AllBidShowRankTask
        /// counts queued ones, and SuccessBidShowRankTask and FailBidShowRankTask count results;
        /// StartTime marks when the current batch began.
        /// </summary>
        public static BidShowRankStaticDisplay BidShowRankMBDisplay = new BidShowRankStaticDisplay();

        /// <summary>
        /// The upper bound on handler threads running at once. It defaults to 1 and is replaced
        /// only by a positive argument to IniBidShowRankManager.
        /// </summary>
        private static int m_MaxThread = 1;
        /// <summary>
        /// The number of handler threads that have been started and not yet finished. The
        /// dispatcher increments it before starting a thread, and each handler decrements it in its
        /// finally block.
        /// </summary>
        private static int m_CurrentThread = 0;
        /// <summary>
        /// The single dispatcher thread. It is created at most once and loops for the life of the
        /// process.
        /// </summary>
        private static Thread mWorkKeywordThread = null;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void IniBidShowRankManager(int _MaxThread)
        {
            // A zero or negative argument changes nothing and does not start the dispatcher.
            if (_MaxThread > 0)
            {
                m_MaxThread = _MaxThread;

                // Later calls only change the limit. The dispatcher reads m_MaxThread on every
                // wait, so a new limit applies from the next queued item.
                if (mWorkKeywordThread == null)
                {
                    mWorkKeywordThread = new System.Threading.Thread(new ParameterizedThreadStart(StartHandelBidKeyword));
                    mWorkKeywordThread.Name = "查询关键词展现名次WorkKeyword-0116";
                    mWorkKeywordThread.IsBackground = true;
                    mWorkKeywordThread.Start();
                }
            }
        }

        /// <summary>
        /// 根据关键词集合对关键词处理
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetKeywordTask(DBKey dkey, BidEnum.EDeviceType device, string aRegion, List<long> list, bool isBidRegion, Dictionary<long, string> dicKeywordRegion)
        {
            try
            {
                // When nothing is pending on either device, the previous batch's statistics are
                // cleared so the counters describe only the new batch. While lookups are still
                // pending, new keywords add to the existing counts.
                if ((ForzenKeywordPC.Count == 0 || ForzenKeywordPC == null) && (ForzenKeywordMB.Count == 0 || ForzenKeywordMB == null))
                {
                    BidShowRankPCDisplay.ClearStaticInfo();
                    BidShowRankMBDisplay.ClearStaticInfo();
                }
                List<MBidKeyword> keywords = BBidKeyword.GetList(dkey, list);
                // A null or empty result queues nothing.
                if ((keywords != null) && (keywords.Count > 0))
                {
                    foreach (MBidKeyword keyword in keywords)
                    {
                        MKeywordShowRank item = new MKeywordShowRank();
                        if (isBidRegion)
                        {
                            // A KeywordId missing from dicKeywordRegion throws here. The catch
                            // below logs it, and keywords later in the list are not queued.
                            item.Region = dicKeywordRegion[keyword.KeywordID];
                        }
                        else
                        {
                            item.Region = aRegion;
                        }
                        item.Device = device;
                        item.KeywordId = keyword.KeywordID;
                        item.Keyword = keyword.Keyword;
                        item.AccountId = keyword.AccountID;
                        item.PlanId = keyword.PlanID;
                        item.GroupId = keyword.GroupID;
                        item.VisitUrl = keyword.Visiturl;

                        // _PCMobile is split into a PC entry using BidPCInstance and a copy
                        // switched to MB using BidMBInstance, so each device gets its own lookup,
                        // dictionary entry and counters.
                        if (item.Device == BidEnum.EDeviceType._PCMobile)
                        {
                            item.BidRank = new BidPCInstance();
                            item.Device = BidEnum.EDeviceType.PC;
                            AddUpdateBidKeyword(item);
                            MKeywordShowRank one = item.Copy();
                            one.BidRank = new BidMBInstance();
                            one.Device = BidEnum.EDeviceType.MB;
                            AddUpdateBidKeyword(one);
                        }
                        else if (item.Device == BidEnum.EDeviceType.MB)
                        {
                            item.BidRank = new BidMBInstance();
                            AddUpdateBidKeyword(item);
                        }
                        else
                        {
                            item.BidRank = new BidPCInstance();
                            AddUpdateBidKeyword(item);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                BidSogouLog.BidSogou.Print.Error("BidShowRankManager   SetKeywordTask   ：", ex);
            }
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        static void AddUpdateBidKeyword(MKeywordShowRank c)
        {
            // Only a keyword that was newly registered is shown in the UI and enqueued.
            bool IsAddKeyword = false;
            if (c.Device == BidEnum.EDeviceType.MB)
            {
                // StartTime is reset only when no lookup for this device is pending, so it marks
                // the start of the current batch.
                if (BidShowRankMBDisplay.ActiveBidShowRankTask == 0)
                {
                    BidShowRankMBDisplay.StartTime = DateTime.Now;
                }
                // A duplicate of a pending keyword is dropped: no counter changes, no UI update
                // and no second queue entry.
                if (!ForzenKeywordMB.ContainsKey(c.KeywordId))
                {
                    ForzenKeywordMB[c.KeywordId] = c;
                    BidShowRankMBDisplay.ActiveBidShowRankTask++;
                    BidShowRankMBDisplay.AllBidShowRankTask++;
                    IsAddKeyword = true;
                }
            }
            else
            {
                if (BidShowRankPCDisplay.ActiveBidShowRankTask == 0)
                {
                    BidShowRankPCDisplay.StartTime = DateTime.Now;
                }
                if (!ForzenKeywordPC.ContainsKey(c.KeywordId))
                {
                    ForzenKeywordPC[c.KeywordId] = c;
                    BidShowRankPCDisplay.ActiveBidShowRankTask++;
                    BidShowRankPCDisplay.AllBidShowRankTask++;
                    IsAddKeyword = true;
                }
            }
            if (IsAddKeyword)
            {
                BidUpdateUIEvent updateUI = new BidUpdateUIEvent(EBidUpdateUIType.UpdateShowRank);
                updateUI.KeywordId = c.KeywordId;
                updateUI.Device = c.Device;
                // While it waits, the UI marks the entry as _40; the handler's finally block
                // switches it to _30.
                updateUI.LookingType = BidEnum.EPostionType._40;
                OperatorUI.UpdateUI(c, updateUI);
                m_KeywordBidA.Add(c);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void StartHandelBidKeyword(object c)
        {
            while (true)
            {
                try
                {
                    // Take blocks until an item is available, so the loop idles instead of
                    // spinning.
                    MKeywordShowRank keywordShowRank = m_KeywordBidA.Take();
                    // Polls once a second until a slot frees. For example, with m_MaxThread 3 and
                    // three handlers running, the count is 3 and the dispatcher sleeps until a
                    // finally block lowers it to 2; other items stay queued meanwhile.
                    while (m_CurrentThread >= m_MaxThread)
                    {
                        Thread.Sleep(1000);
                    }
                    // Counting here, before the thread starts, means the next check already
                    // includes this thread even if it has not begun running.
                    Interlocked.Increment(ref m_CurrentThread);
                    Thread tHandel = new Thread(new ParameterizedThreadStart(HandelBidKeyword));
                    tHandel.Name = "HandelKeyword-0116" + keywordShowRank.Keyword;
                    tHandel.IsBackground = true;
                    // One thread per keyword; it ends when HandelBidKeyword returns.
                    tHandel.Start(keywordShowRank);
                }
                catch (Exception ex)
                {
                    BidSogouLog.BidSogou.Print.Error("BidShowRankManager    StartHandelBidKeyword   ：", ex);
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void HandelBidKeyword(object c)
        {
            MKeywordShowRank keywordShowRank = c as MKeywordShowRank;
            try
            {
                // The finally block still runs on this return, so the slot is released.
                if (keywordShowRank == null)
                {
                    return;
                }
                // The throw goes to the catch, which only logs. Cleanup still happens, but neither
                // the success nor the fail counter changes.
                if (keywordShowRank.AccountId <= 0L)
                {
                    throw new Exception("AccountId 为空");
                }
                IBidInterface IBidRank = keywordShowRank.BidRank;
                ParaIdea ideaParaWebAd = new ParaIdea(keywordShowRank.AccountId, keywordShowRank.PlanId, keywordShowRank.GroupId);
                ideaParaWebAd.MCancle = new MCancelToken();
                // The results are read back from ideaParaWebAd after the call: IdeaUrls,
                // IsOnlySecondUrl and the content-regex settings.
                IBidRank.GetIdeaUrls(ideaParaWebAd);
                List<string> listIdeaUrls = ideaParaWebAd.IdeaUrls;
                // With no idea URLs, the lookup counts as a failure and no position query is made.
                if ((listIdeaUrls == null) || (listIdeaUrls.Count <= 0))
                {
                    if (keywordShowRank.Device == BidEnum.EDeviceType.MB)
                    {
                        BidShowRankMBDisplay.FailBidShowRankTask++;
                    }
                    else
                    {
                        BidShowRankPCDisplay.FailBidShowRankTask++;
                    }
                    return;
                }
                bool isOnlySecondUrl = ideaParaWebAd.IsOnlySecondUrl;
                // The host of the keyword's own visit URL is added to the URLs to match unless it
                // is empty or already present. isOnlySecondUrl is passed through to decide how the
                // host is taken.
                string hostUrl = UrlAdValidation.GetHostUrl(keywordShowRank.VisitUrl, isOnlySecondUrl);
                if (!string.IsNullOrEmpty(hostUrl) && !listIdeaUrls.Contains(hostUrl))
                {
                    listIdeaUrls.Add(hostUrl);
                }
                ParaWebAdPostion parameter = new ParaWebAdPostion(keywordShowRank.AccountId, keywordShowRank.GroupId)
                {
                    AccountId = keywordShowRank.AccountId,
                    PlanId = keywordShowRank.PlanId,
                    GroupId = keywordShowRank.GroupId,
                    KeywordId = keywordShowRank.KeywordId,
                    Keyword = keywordShowRank.Keyword,
                    Ideaurls = listIdeaUrls,
                    MCancle = new MCancelToken(),
                    IsSecoundURL = ideaParaWebAd.IsOnlySecondUrl,
                    IsContentRegex = ideaParaWebAd.IsContentRegex,
                    ContentRegex = ideaParaWebAd.ContentRegex,
                    RegexType = ideaParaWebAd.RegexType,
                    IsShowRank = true
                };
                int result = 0;
                // Region must be numeric; for example "110" becomes RegionCode 110. A non-numeric
                // region is logged and the query still runs with -1.
                if (int.TryParse(keywordShowRank.Region, out result))
                {
                    parameter.RegionCode = result;
                }
                else
                {
                    BidSogouLog.BidSogou.Print.Error("BidShowRankManager    HandelKeyword   地区名 ：" + keywordShowRank.Region + "   转换Int失败");
                    parameter.RegionCode = -1;
                }
                // Any status other than Sucess counts as a failure, and nothing is written to the
                // store.
                BidEnum.ECompleteStatus CompleteStatus = IBidRank.GetAdPostionWebManager(parameter);
                if (CompleteStatus == BidEnum.ECompleteStatus.Sucess)
                {
                    BidUpdateUIEvent updateUI = new BidUpdateUIEvent(EBidUpdateUIType.UpdateShowRank);
                    updateUI.KeywordId = keywordShowRank.KeywordId;
                    updateUI.AdPostion = parameter.ResultPostion;
                    updateUI.Device = keywordShowRank.Device;
                    OperatorUI.UpdateUI(keywordShowRank, updateUI);
                    // The store key is built from the keyword's AccountId with DBType.Bid.
                    DBKey dkey = new DBKey()
                    {
                        Key = keywordShowRank.AccountId.ToString(),
                        Type = DBType.Bid
                    };
                    MBidKeywordRules newParam = new MBidKeywordRules();
                    newParam.SetKeyWordID(updateUI.KeywordId);
                    newParam.UpdateTime = DateTime.Now;
                    // MB results fill the mobile position and rank fields and MBSnapShotPath; PC
                    // results fill CurrentPostion, CurrentRank and PCSnapShotPath. The
                    // neighbouring ad URL fields are shared, so whichever device's lookup finishes
                    // later overwrites them for the keyword.
                    if (keywordShowRank.Device == BidEnum.EDeviceType.MB)
                    {
                        newParam.CurrentMobilePostion = updateUI.AdPostion.Postion;
                        newParam.CurrentMobileRank = updateUI.AdPostion.Ranking;
                        newParam.PreAdUrl = updateUI.AdPostion.PreAdUrl;
                        newParam.LastAdUrl = updateUI.AdPostion.LastAdUrl;
                        newParam.FirstAdUrl = updateUI.AdPostion.FirstAdUrl;
                        newParam.SecAdUrl = updateUI.AdPostion.SecAdUrl;
                        newParam.ThdAdUrl = updateUI.AdPostion.ThdAdUrl;
                        newParam.FourAdUrl = updateUI.AdPostion.FourAdUrl;
                        newParam.FifAdUrl = updateUI.AdPostion.FifAdUrl;
                        newParam.BidUrl = updateUI.AdPostion.BidUrl;
                        newParam.MBSnapShotPath = updateUI.AdPostion.FileHtml;
                        BidShowRankMBDisplay.SuccessBidShowRankTask++;
                    }
                    else
                    {
                        newParam.CurrentPostion = updateUI.AdPostion.Postion;
                        newParam.CurrentRank = updateUI.AdPostion.Ranking;
                        newParam.PreAdUrl = updateUI.AdPostion.PreAdUrl;
                        newParam.LastAdUrl = updateUI.AdPostion.LastAdUrl;
                        newParam.FirstAdUrl = updateUI.AdPostion.FirstAdUrl;
                        newParam.SecAdUrl = updateUI.AdPostion.SecAdUrl;
                        newParam.ThdAdUrl = updateUI.AdPostion.ThdAdUrl;
                        newParam.FourAdUrl = updateUI.AdPostion.FourAdUrl;
                        newParam.FifAdUrl = updateUI.AdPostion.FifAdUrl;
                        newParam.BidUrl = updateUI.AdPostion.BidUrl;
                        newParam.PCSnapShotPath = updateUI.AdPostion.FileHtml;
                        BidShowRankPCDisplay.SuccessBidShowRankTask++;
                    }
                    BBidKeywordRulesBase.AsynUpdate(dkey, newParam, null);
                }
                else
                {
                    if (keywordShowRank.Device == BidEnum.EDeviceType.MB)
                    {
                        BidShowRankMBDisplay.FailBidShowRankTask++;
                    }
                    else
                    {
                        BidShowRankPCDisplay.FailBidShowRankTask++;
                    }
                }
            }
            catch (Exception exc)
            {
                BidSogouLog.BidSogou.Print.Error("BidShowRankManager    HandelKeyword   ：", exc);
            }
            finally
            {
                // Runs on every exit path, including the null return, the early failure and
                // exceptions, so the dispatcher's running count always goes back down.
                Interlocked.Decrement(ref m_CurrentThread);
                // Removing the keyword lets it be queued again. Once both dictionaries are empty,
                // the next SetKeywordTask clears the statistics.
                if (keywordShowRank != null)
                {
                    MKeywordShowRank outIDs;
                    if (keywordShowRank.Device == BidEnum.EDeviceType.MB)
                    {
                        ForzenKeywordMB.TryRemove(keywordShowRank.KeywordId, out outIDs);
                        BidShowRankMBDisplay.ActiveBidShowRankTask--;
                    }
                    else
                    {
                        ForzenKeywordPC.TryRemove(keywordShowRank.KeywordId, out outIDs);
                        BidShowRankPCDisplay.ActiveBidShowRankTask--;
                    }
                    BidUpdateUIEvent args = new BidUpdateUIEvent(EBidUpdateUIType.UpdateShowRank);
                    args.KeywordId = keywordShowRank.KeywordId;
                    args.Device = keywordShowRank.Device;
                    // _30 marks the lookup as finished, whether it succeeded or failed.
                    args.LookingType = BidEnum.EPostionType._30;
                    OperatorUI.UpdateUI(keywordShowRank, args);
                }
            }
        }
    }
}
