using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using Jwsem.sogouapi;
using Jwsem.sogouapi.Model;
using Pro.Bll.Bidding;
using Pro.Bll.Sogou;
using Pro.Model;
using Pro.Model.Bidding;
using Pro.Model.Sogou;
using Pro.ProBiddingAd.Common;
using Pro.ProBiddingAd.Sogou;
using Pro.ProjectInterfaces;
using Pro.RoutedProtocol;
using Pro.Tests.Sogou;
using Xunit;

namespace Pro.Tests.SogouBidding
{
    /// <summary>
    /// The tests that shorten the bid engine's step limit (BidTemplate.MaxSteps, shared by every platform's rounds): they
    /// run alone, after the parallel collections.
    /// </summary>
    [CollectionDefinition("SogouRounds", DisableParallelization = true)]
    public class SogouRoundsCollection
    {
    }

    /// <summary>
    /// Rules of the Sogou bidding page as its manager runs their rounds: a mobile rule's rank is read from the keyword's
    /// mobile search page, a round whose steps run out below the rule's highest price is not taken for one that reached it,
    /// and its row keeps the last price it set.
    /// </summary>
    [Collection("SogouRounds")]
    public class SogouMobileRoundTests
    {
        static SogouMobileRoundTests()
        {
            System.Text.Encoding.RegisterProvider(System.Text.CodePagesEncodingProvider.Instance);
            WpfTypesOnLinux.Install();
        }

        /// <summary>
        /// A downloaded account: 红玫瑰 (2.5) and 白玫瑰 (1.1), each on a word of its own, and a rival ad of another site on
        /// both words (2.6 and 3); its plan's mobile rate is the one given (the platform's 1 when none).
        /// </summary>
        private static long Rivalled(out SogouPlatformAccount account, double? mobileRate = null)
        {
            long id = SogouAccountTests.NewAccountId();
            account = SogouBidDataTests.ManagedAccount(id);
            account.Plans[0].mobilePriceRate = mobileRate;
            foreach (cpcType k in account.Keywords) k.cpc += id;
            ProjectMain.Settings.Add(new ISettingItem { AccountID = id.ToString(), AccountName = "flower" + id, AccountPassword = "pw", Platform = PlatformType.SogouWeb });
            Assert.Equal(ResultRouted.EState.Complete, SogouBidDataTests.AccountDownload(id, "pw").State);
            account.Groups.Add(new cpcGrpType { cpcGrpId = id * 10 + 6, cpcPlanId = id * 10 + 1, cpcGrpName = "对手", maxPrice = 1, pause = false, status = 21 });
            account.Ideas.Add(new cpcIdeaType { cpcIdeaId = id * 10 + 7, cpcGrpId = id * 10 + 6, title = "对手", visitUrl = "http://rival.example", showUrl = "rival.example", pause = false, status = 44 });
            account.Keywords.Add(new cpcType { cpcId = id * 10 + 8, cpcGrpId = id * 10 + 6, cpc = "红玫瑰" + id, price = 2.6, pause = false, status = 35 });
            account.Keywords.Add(new cpcType { cpcId = id * 10 + 9, cpcGrpId = id * 10 + 6, cpc = "白玫瑰" + id, price = 3, pause = false, status = 35 });
            return id;
        }

        /// <summary>
        /// The rule editor's save (under its key) of running rules of the account's keywords, red in the first way and
        /// white in the second, for the first place, highest price 99; then the page's bidding manager runs their due
        /// rounds, each of at most one price change.
        /// </summary>
        private static void RunRounds(long id, DBType editor, EBiddingWays redWay, EBiddingWays whiteWay)
        {
            long red = id * 10 + 3, white = id * 10 + 4;
            DBKey page = new DBKey { Type = DBType.Account, Key = id.ToString() };
            BBidding.Insert(new DBKey { Type = editor }, BKeyword.GetBiddingList(page, new List<string> { red.ToString(), white.ToString() }).Select(k => new MBidding
            {
                AccountId = id, CampaignId = k.PlanID, AdGroupId = k.GroupID, KeywordId = k.KeyWordID, Keyword = k.KeyWord, CurrentPrice = k.PriceBackup,
                InitPrice = k.PriceBackup, MobilePrice = k.VMobilePrice, InitMobilePrice = k.VMobilePrice, PriceRatio = k.VPriceRate,
                Ways = k.KeyWordID == red ? redWay : whiteWay, BiddingPause = EBiddingPause.启用, IsRunAtOnce = true,
                Rule = new MBiddingRules { AdRankBegin = 1, AdRankEnd = 1, MinBid = 0.1, MaxBid = 99, Region = "1000", ScheduleInterval = 30 }
            }).ToList());

            int steps = BidTemplate.MaxSteps;
            BidTemplate.MaxSteps = 1;
            try
            {
                string running;
                ProjectMain.BiddingManager.ShowContinueControl(out running);
                ProjectMain.BiddingManager.InitPause();
                Stopwatch wait = Stopwatch.StartNew();
                while (BBidding.GetListSimple(new DBKey { Type = DBType.Bid }, new[] { red, white }).Any(b => b.FinishDate == default(DateTime)) && wait.Elapsed < TimeSpan.FromSeconds(90))
                    Thread.Sleep(500);
            }
            finally
            {
                BidTemplate.MaxSteps = steps;
            }
        }

        [Fact]
        public void AMobileRuleReachesItsRankAndARoundOutOfStepsIsNotOverTheCeiling()
        {
            SogouPlatformAccount account;
            long id = Rivalled(out account), red = id * 10 + 3, white = id * 10 + 4;
            // The mobile rule editor (BiddingRuleMobile under 移动调价): 红玫瑰 mobile loop, 白玫瑰 mobile once.
            RunRounds(id, DBType.移动调价, EBiddingWays.循环点击, EBiddingWays.单次出价);

            // 红玫瑰 leads the mobile page after one raise; 白玫瑰 ran out of steps far below 99 and is not listed under
            // 调价详情 超过最高出价 (QuickSearchManager's value).
            MBidding redRow = BBidding.GetListSimple(new DBKey { Type = DBType.Bid }, new[] { red }).Single();
            Assert.Equal(ECompleteStatus.BidSucced, redRow.CompleteStatus);
            Assert.Equal(1, redRow.CurrentRank);
            Assert.Equal(2.75, account.Keywords.Single(k => k.cpcId == red).price);
            Assert.Equal(1.3, account.Keywords.Single(k => k.cpcId == white).price);
            List<SqlWhere> over = new List<SqlWhere> { new SqlWhere { Connection = ConnectionSign.None, ColumnName = EBidding.completeStatus.ToString(), Search = SearchSign.In, Value = new object[] { (int)ECompleteStatus.NormalEnd } } };
            Assert.DoesNotContain(white.ToString(), BBidding.GetKeywordIds(new DBKey { Type = DBType.Bid }, over));
        }

        [Fact]
        public void APcRoundOutOfStepsStoresThePriceItSetLast()
        {
            SogouPlatformAccount account;
            long id = Rivalled(out account), red = id * 10 + 3, white = id * 10 + 4;
            // The PC rule editor (BiddingRule under 倍赢): 红玫瑰 PC loop, 白玫瑰 PC once.
            RunRounds(id, DBType.倍赢, EBiddingWays.循环出价, EBiddingWays.调整一次);

            // 红玫瑰 leads after one raise; 白玫瑰's round made its one change (1.1 to 1.3) and read it: its row holds the
            // price the platform holds.
            Dictionary<long, MBidding> rows = BBidding.GetListSimple(new DBKey { Type = DBType.Bid }, new[] { red, white }).ToDictionary(b => b.KeywordId);
            Assert.Equal(new[] { 2.75, 1.3 }, new[] { red, white }.Select(k => account.Keywords.Single(c => c.cpcId == k).price.Value).ToArray());
            Assert.Equal(new[] { 2.75, 1.3 }, new[] { rows[red].CurrentPrice, rows[white].CurrentPrice });
            Assert.Equal(new[] { ECompleteStatus.BidSucced, ECompleteStatus.StopMaxNumber }, new[] { rows[red].CompleteStatus, rows[white].CompleteStatus });
        }

        [Fact]
        public void ARoundsLiveUpdateHandsTheRulesStartingPrices()
        {
            SogouPlatformAccount account;
            long id = Rivalled(out account), red = id * 10 + 3, white = id * 10 + 4;
            // Earlier rounds left 红玫瑰 at 2.0 and 白玫瑰 at 1.5 on the platform; the rules started from 2.5 and 1.1.
            account.Keywords.Single(k => k.cpcId == red).price = 2.0;
            account.Keywords.Single(k => k.cpcId == white).price = 1.5;
            Dictionary<long, BidTemplate.MUpdateInfo> shown = new Dictionary<long, BidTemplate.MUpdateInfo>();
            ProjectMain.BiddingManager.UpdateBidInfo_Event += info => { lock (shown) shown[info.KeywordId] = info; };
            RunRounds(id, DBType.倍赢, EBiddingWays.循环出价, EBiddingWays.调整一次);

            // Each round's last update hands the rule's starting prices; the bidding grid's row takes them as the page's
            // live update does (BiddingSettings.BiddingHandlers: price, starting prices, mobile price) and shows the change from them.
            Assert.Equal(new[] { 2.5, 2.5, 1.1, 1.1 }, new[] { red, white }.SelectMany(k => new[] { shown[k].InitPrice, shown[k].InitMobilePrice }).ToArray());
            Func<BidTemplate.MUpdateInfo, string> change = info =>
                new Pro.ProBiddingAd.Sogou.Model.MBidKeywordView { Price = info.Price, InitPrice = info.InitPrice, InitMobilePrice = info.InitMobilePrice, MobilePrice = info.MobilePrice }.ShowPriceChangeValue;
            Assert.Equal(new[] { "-0.30", "+0.60" }, new[] { change(shown[red]), change(shown[white]) });
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void ARoundStoresThePriceAndItsMobileBidOfThePlansRate(bool mobile)
        {
            SogouPlatformAccount account;
            long id = Rivalled(out account, 1.2), red = id * 10 + 3, white = id * 10 + 4;
            Dictionary<long, BidTemplate.MUpdateInfo> shown = new Dictionary<long, BidTemplate.MUpdateInfo>();
            Dictionary<long, BiddingSogouManager.CompleteBiddingInfo> ended = new Dictionary<long, BiddingSogouManager.CompleteBiddingInfo>();
            ProjectMain.BiddingManager.UpdateBidInfo_Event += info => { lock (shown) shown[info.KeywordId] = info; };
            ProjectMain.BiddingManager.CompleteBidding_Event += info => { lock (ended) ended[info.KeywordId] = info; };
            // The mobile rule editor's save: 红玫瑰 (2.5, mobile 3.0) mobile loop, 白玫瑰 (1.1, mobile 1.32) mobile once; or the PC one's.
            if (mobile) RunRounds(id, DBType.移动调价, EBiddingWays.循环点击, EBiddingWays.单次出价);
            else RunRounds(id, DBType.倍赢, EBiddingWays.循环出价, EBiddingWays.调整一次);

            // One raise each (2.75 and 1.3, mobile bids 3.3 and 1.56): the last live update, the rule row and the keyword
            // table hold the price and the mobile bid; both rose from the rule's starting prices.
            long[] both = { red, white };
            Dictionary<long, MBidding> rows = BBidding.GetListSimple(new DBKey { Type = DBType.Bid }, both).ToDictionary(b => b.KeywordId);
            Dictionary<long, VKeyWord> keywords = BKeyword.GetBiddingList(new DBKey { Type = DBType.Account, Key = id.ToString() }, both.Select(k => k.ToString()).ToList()).ToDictionary(k => k.KeyWordID);
            Assert.Equal(new[] { 2.75, 1.3 }, both.Select(k => account.Keywords.Single(c => c.cpcId == k).price.Value).ToArray());
            Assert.Equal(new[] { 2.75, 3.3, 1.3, 1.56 }, both.SelectMany(k => new[] { shown[k].Price, shown[k].MobilePrice }).ToArray());
            Assert.Equal(new[] { 2.75, 3.3, 1.3, 1.56 }, both.SelectMany(k => new[] { rows[k].CurrentPrice, rows[k].MobilePrice }).ToArray());
            Assert.Equal(new[] { 2.75, 1.3 }, both.Select(k => keywords[k].PriceBackup).ToArray());
            Assert.Equal(new[] { "1", "1", "1", "1" }, both.SelectMany(k => new[] { ended[k].PCPriceChange, ended[k].MobilePriceChange }).ToArray());

            // The 调价分析 grid's rows take the round's end as its end handler does, and tell the grid.
            List<string> told = new List<string>();
            Pro.ProBiddingAd.Sogou.Model.BidSogouAnalyticView view = new Pro.ProBiddingAd.Sogou.Model.BidSogouAnalyticView();
            view.PropertyChanged += (s, e) => told.Add(e.PropertyName);
            foreach (long k in both) view.EndTime = ended[k].Bidding.FinishDate;
            Assert.Equal(new[] { "EndTime", "EndTime" }, told);
            // Scrolled, the grid puts the next page's loaded row (the page's loader) into the shown one (ProCopyItem): it shows 白玫瑰's.
            List<Pro.ProBiddingAd.Sogou.Model.BidSogouAnalyticView> page = BTask.GetAnalyticList(new DBKey { Type = DBType.BiddingSogou }, both).OrderBy(v => v.KeywordId != red).Select(v =>
                { Pro.ProBiddingAd.Sogou.Model.BidSogouAnalyticView row = new Pro.ProBiddingAd.Sogou.Model.BidSogouAnalyticView(); row.Copy(v); return row; }).ToList();
            view.Copy(page[0]);
            told.Clear();
            view.Copy(page[1]);
            Assert.Equal(new object[] { white, page[1].Keyword, 1.3, 1.56, page[1].EndTime }, new object[] { view.KeywordId, view.Keyword, view.CurrentPrice, view.MobilePrice, view.EndTime });
            Assert.Contains("", told);
        }
    }
}
