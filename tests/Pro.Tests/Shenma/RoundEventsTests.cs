using System.Collections.Generic;
using System.Linq;
using Jw.SDK.Feed.Huichuan;
using Jw.SDK.Feed.Huichuan.Model;
using Pro.Bidding.BidHandler;
using Pro.Bidding.Model;
using Pro.Bidding.SQLite;
using Pro.BidShenma.BidManager;
using Pro.BidShenma.Bll.BidData;
using Pro.BidShenma.Bll.BidTask;
using Pro.BidShenma.Client.Common;
using Pro.BidShenma.Common;
using Pro.BidShenma.Model.BidData;
using Xunit;
using static Pro.Bidding.Enum.BidEnum;

namespace Pro.Tests.Shenma
{
    // The display task is static: the classes whose tests drive it run one at a time.
    [Collection("ShenmaDisplayTask")]
    public class RoundEventsTests
    {
        /// <summary>
        /// What the runner hands the keyword page in a round, for a single-round and a looping keyword: the page
        /// copies only flagged values into the row, counts a task-carrying update as the keyword's finish unless
        /// its status is the one it reads as a running round (已下线), and shows the line in log. So: 已下线 with the
        /// price while the round runs,
        /// the completion status once at its end with the price and rank the platform then holds, and a line for
        /// each rank read.
        /// </summary>
        [Fact]
        public void ARoundHandsThePageItsPriceRankAndStatusFlaggedAndItsLogLines()
        {
            long accountId = AccountDownloadTests.NewAccountId();
            DBKey key = BTask.AccountKey(accountId);
            string[] words = { "玫瑰" + accountId, "百合" + accountId };
            Platform.Put(accountId, new AccountInfo { UserName = "shop" }, new GroupInfo[0], new PlanInfo[0], new IdeaInfo[0], new[]
            {
                new KeywordInfo { GroupId = 11, PlanId = 21, KeywordId = 31, Keyword = words[0], Price = 1.00, Pause = false },
                new KeywordInfo { GroupId = 11, PlanId = 21, KeywordId = 32, Keyword = words[1], Price = 1.00, Pause = false }
            });
            foreach (EBiddingWays ways in new[] { EBiddingWays.Once, EBiddingWays.Loop })
            {
                long id = ways == EBiddingWays.Once ? 31 : 32;
                string word = words[id - 31];
                // At 1.00 the ad ranks fourth; second place needs more than the ceiling.
                SearchResult.PutRivals(word, 3.00, 2.00, 1.50);
                Assert.True(BBidKeywordBase.Insert(key, new MBidKeyword { KeywordID = id, AccountID = accountId, PlanID = 21, GroupID = 11, Keyword = word, PCPrice = 1.00, InitPCPrice = 1.00 }));
                Assert.True(BBidKeywordRulesBase.Insert(key, new MBidKeywordRules
                {
                    KeyWordID = id, Device = EDeviceType.PC, Ways = ways, MinBid = 0.30, MaxBid = 1.80,
                    AdRankBegin = 1, AdRankEnd = 2, Strategy = EBiddingRulesStrategy.OptimalRanking
                }));
                Assert.True(BTask.StartBidding(key, new List<long> { id }, out _, out _));
                // Behind the licence gate: the task, instance and events the manager would join.
                BidAlgorithm bid = new BidAlgorithm(BTask.ParseBidRunTask(BTask.GetBidTask(new[] { accountId })), BidShenmaManager.CreateInstance(), new MBidSleep(), 0.3M);
                bid.UpdateDB_Event += OperatorDB.UpdateDB;
                bid.UpdateUI_Event += OperatorUI.UpdateUI;
                bid.DisplayLog_Event += OperatorLog.BidPrintLog;
                List<BidUpdateUIEvent> screen = new List<BidUpdateUIEvent>();
                List<BidPrintLogEvent> log = new List<BidPrintLogEvent>();
                BidUpdateUIHandler onScreen = (s, e) => { if (s == bid) screen.Add(e); };
                BidPrintLogHandler onLog = (s, e) => { if (s == bid) log.Add(e); };
                OperatorUI.UpdateUI_Event += onScreen;
                OperatorLog.BidPrintLog_Event += onLog;
                ECompleteStatus status;
                try
                {
                    status = BidShenmaManager.RunBidTimer(bid);
                }
                finally
                {
                    OperatorUI.UpdateUI_Event -= onScreen;
                    OperatorLog.BidPrintLog_Event -= onLog;
                }

                Assert.Equal(ECompleteStatus.MaxBidBestRank, status);
                Assert.All(screen, e => Assert.True(e.IsStatus && e.IsPcPrice));
                Assert.All(screen.Take(screen.Count - 1), e => Assert.Equal(ECompleteStatus.已下线, e.Status));
                Assert.Contains(screen, e => e.PcPrice > 1.00m && e.PcPrice < 1.80m);
                BidUpdateUIEvent end = screen.Last();
                Assert.Equal(status, end.Status);
                Assert.Equal((decimal)Keyword.List(accountId, new[] { id }, EIdType.keywordId).Datas[0].Price, end.PcPrice);
                Assert.True(end.IsAdPostion);
                Assert.Equal(SearchResult.Rank(accountId, id, word), end.AdPostion.Ranking);
                Assert.NotEmpty(log);
                Assert.All(log, e => Assert.Contains(word, e.log));
            }
        }

        /// <summary>
        /// A keyword on the platform and, with a PC (or the given device's) once rule, in the account's bid database
        /// (PC and mobile price 1.00, rivals 3.00, 2.00, 1.50, ceiling 1.80), started; behind the licence gate, the
        /// round the manager would run, with its database and screen events joined.
        /// </summary>
        private static BidAlgorithm StartedPcRound(long accountId, long id, string word, bool pausedOnPlatform, EDeviceType device = EDeviceType.PC)
        {
            DBKey key = BTask.AccountKey(accountId);
            Platform.Put(accountId, new AccountInfo { UserName = "shop" }, new GroupInfo[0], new PlanInfo[0], new IdeaInfo[0],
                new[] { new KeywordInfo { GroupId = 11, PlanId = 21, KeywordId = id, Keyword = word, Price = 1.00, Pause = pausedOnPlatform } });
            SearchResult.PutRivals(word, 3.00, 2.00, 1.50);
            // As the download stores it (014 DataMethods.ListEvent): the platform's GroupId as PlanID, its PlanId as GroupID.
            Assert.True(BBidKeywordBase.Insert(key, new MBidKeyword { KeywordID = id, AccountID = accountId, PlanID = 11, GroupID = 21, Keyword = word, PCPrice = 1.00, InitPCPrice = 1.00, MobilePrice = 1.00, InitMobilePrice = 1.00 }));
            Assert.True(BBidKeywordRulesBase.Insert(key, new MBidKeywordRules
            {
                KeyWordID = id, Device = device, Ways = EBiddingWays.Once, MinBid = 0.30, MaxBid = 1.80,
                AdRankBegin = 1, AdRankEnd = 2, Strategy = EBiddingRulesStrategy.OptimalRanking
            }));
            Assert.True(BTask.StartBidding(key, new List<long> { id }, out _, out _));
            BidAlgorithm bid = new BidAlgorithm(BTask.ParseBidRunTask(BTask.GetBidTask(new[] { accountId })), BidShenmaManager.CreateInstance(), new MBidSleep(), 0.3M);
            bid.UpdateDB_Event += OperatorDB.UpdateDB;
            bid.UpdateUI_Event += OperatorUI.UpdateUI;
            return bid;
        }

        /// <summary>
        /// A keyword paused on the platform: the round ends at the keyword check with 已暂停 (the page marks the
        /// keyword paused on it) and sets no price.
        /// </summary>
        [Fact]
        public void AKeywordPausedOnThePlatformEndsItsRoundPausedAndKeepsItsPrice()
        {
            long accountId = AccountDownloadTests.NewAccountId();
            BidAlgorithm bid = StartedPcRound(accountId, 33, "郁金香" + accountId, true);
            List<BidUpdateUIEvent> screen = new List<BidUpdateUIEvent>();
            BidUpdateUIHandler onScreen = (s, e) => { if (s == bid) screen.Add(e); };
            OperatorUI.UpdateUI_Event += onScreen;
            try
            {
                Assert.Equal(ECompleteStatus.已暂停, BidShenmaManager.RunBidTimer(bid));
            }
            finally
            {
                OperatorUI.UpdateUI_Event -= onScreen;
            }

            Assert.Equal(ECompleteStatus.已暂停, screen.Last().Status);
            Assert.Equal(1.00, Keyword.List(accountId, new[] { 33L }, EIdType.keywordId).Datas[0].Price);
            Assert.Equal(1.00, BBidKeyword.GetMKeyword(BTask.AccountKey(accountId), 33).PCPrice);
        }

        /// <summary>
        /// A keyword whose plan (the platform's group) or group (the platform's plan) is paused on the platform: the round
        /// ends at the plan or group check with 已暂停 and sets no price.
        /// </summary>
        [Fact]
        public void AKeywordUnderAPlanOrGroupPausedOnThePlatformEndsItsRoundPausedAndKeepsItsPrice()
        {
            foreach (bool planPaused in new[] { true, false })
            {
                long accountId = AccountDownloadTests.NewAccountId();
                BidAlgorithm bid = StartedPcRound(accountId, 34, "水仙" + accountId, false);
                HcPauseEdit pause = new HcPauseEdit { Ids = new[] { planPaused ? 11L : 21L }, Pause = true };
                if (planPaused) Group.EditPaused(accountId, pause);
                else Plan.EditPaused(accountId, pause);

                Assert.Equal(ECompleteStatus.已暂停, BidShenmaManager.RunBidTimer(bid));
                Assert.Equal(1.00, Keyword.List(accountId, new[] { 34L }, EIdType.keywordId).Datas[0].Price);
                Assert.Equal(1.00, BBidKeyword.GetMKeyword(BTask.AccountKey(accountId), 34).PCPrice);
            }
        }

        /// <summary>
        /// A PC round that changes the price counts in the page's 改价数: the runner's round event names the rule's
        /// device (PC), the page takes the round's prices for its Pc.
        /// </summary>
        [Fact]
        public void APcRoundsPricesReachTheDisplayTask()
        {
            long accountId = AccountDownloadTests.NewAccountId();
            BidAlgorithm bid = StartedPcRound(accountId, 731, "红玫瑰" + accountId, false);
            BidDisplayTasks.IniSingleTasks(new List<long> { 731 });
            // The lines of the page's handler (015 BidKeywordSet.ExportAndMenus.xaml.cs OnBidUpdateUI, on a WPF page) that hand
            // a finished round's PC prices to the display task.
            BidUpdateUIHandler asThePage = (s, e) =>
            {
                if (s != bid || e.Status == ECompleteStatus.已下线) return;
                BidStaticItem value = new BidStaticItem(AdTaskState.竞价格局变化, e.KeywordId, EBiddingWays.无);
                if (e.Device == EDeviceType.Pc)
                {
                    if (e.IsInitPcPrice) value.IniPrice = e.InitPcPrice;
                    if (e.IsPcPrice) value.FinilPrice = e.PcPrice;
                }
                BidDisplayTasks.SetTasksFinish(value);
            };
            OperatorUI.UpdateUI_Event += asThePage;
            try
            {
                BidShenmaManager.RunBidTimer(bid);
            }
            finally
            {
                OperatorUI.UpdateUI_Event -= asThePage;
            }

            Assert.NotEqual(1.00, Keyword.List(accountId, new[] { 731L }, EIdType.keywordId).Datas[0].Price);
            Assert.Equal(1, BidDisplayTasks.SingleDisplay.EditCount);
        }

        /// <summary>
        /// A round hands the page's row only its own device's prices (015 BidKeywordSet.AccountsAndFilters ApplyKeywordUpdate copies a
        /// price only with its flag): a PC round no mobile price, a mobile round no PC price, so the row keeps them.
        /// </summary>
        [Fact]
        public void ARoundHandsThePageOnlyItsOwnDevicesPrices()
        {
            foreach (EDeviceType device in new[] { EDeviceType.PC, EDeviceType.Mobile })
            {
                long accountId = AccountDownloadTests.NewAccountId();
                BidAlgorithm bid = StartedPcRound(accountId, 741, "紫罗兰" + accountId, false, device);
                List<BidUpdateUIEvent> screen = new List<BidUpdateUIEvent>();
                BidUpdateUIHandler onScreen = (s, e) => { if (s == bid) screen.Add(e); };
                OperatorUI.UpdateUI_Event += onScreen;
                try
                {
                    BidShenmaManager.RunBidTimer(bid);
                }
                finally
                {
                    OperatorUI.UpdateUI_Event -= onScreen;
                }

                bool mobile = device == EDeviceType.Mobile;
                Assert.NotEmpty(screen);
                Assert.All(screen, e => Assert.Equal((!mobile, mobile), (e.IsPcPrice || e.IsInitPcPrice, e.IsMobilePrice || e.IsInitMobilePrice)));
            }
        }
    }
}
