using System.Collections.Generic;
using System.Linq;
using Jwsem.qh360api.InMemory;
using Pro.Bidding.BidHandler;
using Pro.Bidding.Model;
using Pro.Bidding.SQLite;
using Pro.BidQH360.BidManager;
using Pro.BidQH360.BidManager.Model;
using Pro.BidQH360.Bll.BidData;
using Pro.BidQH360.Bll.BidTask;
using Pro.BidQH360.Client.Common;
using Pro.BidQH360.Common;
using Pro.BidQH360.DBFactory;
using Pro.BidQH360.Model.BidData;
using Pro.BidQH360.Model.BidTask;
using Xunit;
using static Pro.Bidding.Enum.BidEnum;

namespace Pro.Tests.QH360
{
    [Collection("QH360")]
    public class RoundEventsTests
    {
        /// <summary>
        /// A keyword on the platform and, with a PC rule of the way, in the account's bid database, started: at 1.00
        /// the ad ranks fourth (rivals 3.00, 2.00, 1.50); second place needs more than the ceiling 1.80.
        /// </summary>
        private static PlatformKeyword StartedPcKeyword(long id, PlatformGroup group, DBKey key, string word, EBiddingWays ways)
        {
            PlatformKeyword keyword = QH360Platform.AddKeyword(new PlatformKeyword { GroupId = group.Id, Word = word, Price = 1.00 });
            QH360Platform.SetRivalBids(word, 3.00, 2.00, 1.50);
            Assert.True(BBidKeywordBase.Insert(key, new MBidKeyword { KeywordID = keyword.Id, AccountID = id, PlanID = group.CampaignId, GroupID = group.Id, Keyword = word, PCPrice = 1.00, InitPCPrice = 1.00 }));
            Assert.True(BBidKeywordRulesBase.Insert(key, new MBidKeywordRules
            {
                KeyWordID = keyword.Id, Device = EDeviceType.PC, Ways = ways, Region = 1, MinBid = 0.30, MaxBid = 1.80,
                AdRankBegin = 1, AdRankEnd = 2, Strategy = EBiddingRulesStrategy.OptimalRanking
            }));
            Assert.True(BTask.StartBidding(key, new List<long> { keyword.Id }, out _, out _));
            return keyword;
        }

        /// <summary>
        /// What the runner hands the keyword page in a round, for a single-round and a looping keyword: the page
        /// copies only flagged values into the row, counts every status but Start as the keyword's finish, and puts
        /// a log line in the panel its position type names. So: Start with the price while the round runs, the
        /// completion status once at its end with the price and rank the platform then holds, and a line for each
        /// rank read.
        /// </summary>
        [Fact]
        public void ARoundHandsThePageItsPriceRankAndStatusFlaggedAndItsLogLines()
        {
            long id = AccountDownloadTests.ManagedAccount();
            var group = QH360Platform.AddGroup(new PlatformGroup { CampaignId = QH360Platform.AddCampaign(new PlatformCampaign { AccountId = id, Name = "鲜花" }).Id, Name = "玫瑰" });
            DBKey key = BidDBFactory.GetBidDBKey(id);
            Assert.True(BidDBFactory.InitDataBase(key));
            foreach (EBiddingWays ways in new[] { EBiddingWays.Once, EBiddingWays.Loop })
            {
                string word = ways + "玫瑰" + id;
                PlatformKeyword keyword = StartedPcKeyword(id, group, key, word, ways);
                List<BidUpdateUIEvent> screen = new List<BidUpdateUIEvent>();
                List<BidPrintLogEvent> log = new List<BidPrintLogEvent>();
                BidUpdateUIHandler onScreen = (s, e) => { if (e.KeywordId == keyword.Id) screen.Add(e); };
                BidPrintLogHandler onLog = (s, e) => { if (e.KeywordId == keyword.Id) log.Add(e); };
                OperatorUI.UpdateUI_Event += onScreen;
                OperatorLog.BidPrintLog_Event += onLog;
                ECompleteStatus status;
                try
                {
                    BidAlgorithm bid = new BidAlgorithm(BTask.ParseBidRunTask(BTask.GetBidTask(new[] { id })), new KeywordBidTests.RankFromTheApiTask(), new MBidSleep(), 0.3M);
                    BidQH360Manager.JoinEvents(bid);
                    status = BidQH360Manager.RunBidTimer(bid);
                }
                finally
                {
                    OperatorUI.UpdateUI_Event -= onScreen;
                    OperatorLog.BidPrintLog_Event -= onLog;
                }

                Assert.Equal(ECompleteStatus.MaxBidBestRank, status);
                Assert.All(screen, e => Assert.True(e.IsStatus && e.IsPcPrice));
                Assert.All(screen.Take(screen.Count - 1), e => Assert.Equal(ECompleteStatus.Start, e.Status));
                Assert.Contains(screen, e => e.PcPrice > 1.00m && e.PcPrice < 1.80m);
                BidUpdateUIEvent end = screen.Last();
                Assert.Equal(status, end.Status);
                Assert.Equal((decimal)QH360Platform.Keyword(keyword.Id).Price, end.PcPrice);
                Assert.True(end.IsAdPostion);
                Assert.Equal(QH360Platform.RankOf(id, word), end.AdPostion.Ranking);
                Assert.NotEmpty(log);
                Assert.All(log, e => { Assert.Equal(EPostionType.PCLeft, e.PostionType); Assert.Contains(word, e.Message); });
            }
        }

        /// <summary>
        /// A PC round that raises the price counts as 加价 on the page's bid panel: the runner's round event names
        /// the rule's device (PC), the page takes the round's prices for its Pc.
        /// </summary>
        [Fact]
        public void APcRoundsPricesReachTheDisplayTask()
        {
            long id = AccountDownloadTests.ManagedAccount();
            var group = QH360Platform.AddGroup(new PlatformGroup { CampaignId = QH360Platform.AddCampaign(new PlatformCampaign { AccountId = id, Name = "鲜花" }).Id, Name = "玫瑰" });
            DBKey key = BidDBFactory.GetBidDBKey(id);
            Assert.True(BidDBFactory.InitDataBase(key));
            PlatformKeyword keyword = StartedPcKeyword(id, group, key, "红玫瑰" + id, EBiddingWays.Once);
            BidDisplayTasks.IniSingleTasks(new List<long> { keyword.Id });
            OperatorUI.UpdateUI_Event += AsThePage;
            try
            {
                RunRound(BTask.GetBidTask(new[] { id }));
            }
            finally
            {
                OperatorUI.UpdateUI_Event -= AsThePage;
            }

            Assert.True(QH360Platform.Keyword(keyword.Id).Price > 1.00);
            Assert.Equal(1, BidDisplayTasks.mSingleTasks.Display.AddPriceCount);
        }

        /// <summary>
        /// The lines of the page's handler (013 BidKeywordSet.ProgressAndMonitors.xaml.cs HandleBidUpdateUI, on a WPF page) that hand a
        /// finished round's PC prices and its price and rank changes to the display task.
        /// </summary>
        private static void AsThePage(object sender, BidUpdateUIEvent e)
        {
            if (e.Status == ECompleteStatus.Start) return;
            BidStaticItem item = new BidStaticItem(Pro.BidQH360.BidManager.Enum.AdTaskState.OnlinePromotion, e.KeywordId, EBiddingWays.Match);
            if (e.Device == EDeviceType.Pc)
            {
                if (e.IsInitPcPrice) item.IniPrice = e.InitPcPrice;
                if (e.IsPcPrice) item.FinilPrice = e.PcPrice;
            }
            if (e.IsPriceChange) item.PriceState = System.Math.Sign(e.PriceChange);
            if (e.IsPostionChange) item.RankState = e.PostionChange;
            BidDisplayTasks.SetTasksFinish(item);
        }

        /// <summary>The round the manager runs for a task, behind the licence gate.</summary>
        private static void RunRound(MTask task)
        {
            BidAlgorithm bid = new BidAlgorithm(BTask.ParseBidRunTask(task), new KeywordBidTests.RankFromTheApiTask(), new MBidSleep(), 0.3M);
            BidQH360Manager.JoinEvents(bid);
            BidQH360Manager.RunBidTimer(bid);
        }

        /// <summary>
        /// Two looping keywords bid for three rounds each, their rivals moving between rounds so each round moves the
        /// price: the loop panel's 改价/加价/降价 count each keyword once, by its latest round.
        /// </summary>
        [Fact]
        public void TheLoopPanelCountsEachKeywordsPriceChangesOnce()
        {
            long id = AccountDownloadTests.ManagedAccount();
            var group = QH360Platform.AddGroup(new PlatformGroup { CampaignId = QH360Platform.AddCampaign(new PlatformCampaign { AccountId = id, Name = "鲜花" }).Id, Name = "玫瑰" });
            DBKey key = BidDBFactory.GetBidDBKey(id);
            Assert.True(BidDBFactory.InitDataBase(key));
            string[] words = { "白玫瑰" + id, "黄玫瑰" + id };
            BidDisplayTasks.IniLoopTasks(words.Select(w => StartedPcKeyword(id, group, key, w, EBiddingWays.Loop).Id).ToList());
            int interval = BidQH360Manager.LoopIntervalSeconds;
            BidQH360Manager.LoopIntervalSeconds = 1;
            OperatorUI.UpdateUI_Event += AsThePage;
            try
            {
                for (int round = 0; round < 6; round++)
                {
                    if (round % 2 == 0) foreach (string word in words) QH360Platform.SetRivalBids(word, round % 4 == 0 ? new[] { 3.00, 2.00, 1.50 } : new[] { 1.20, 1.10, 1.00 });
                    MTask task;
                    while ((task = BTask.GetBidTask(new[] { id })) == null) System.Threading.Thread.Sleep(100);
                    RunRound(task);
                }
            }
            finally
            {
                OperatorUI.UpdateUI_Event -= AsThePage;
                BidQH360Manager.LoopIntervalSeconds = interval;
            }

            BidStaticDisplay display = BidDisplayTasks.mLoopTasks.Display;
            Assert.Equal(2, display.FinishCount);
            Assert.Equal(2, display.PriceChangeCount);
            Assert.Equal(2, display.AddPriceCount + display.PriceDownCount);
        }
    }
}
