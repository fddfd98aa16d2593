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
        /// both words (2.6 and 3).
        /// </summary>
        private static long Rivalled(out SogouPlatformAccount account)
        {
            long id = SogouAccountTests.NewAccountId();
            account = SogouBidDataTests.ManagedAccount(id);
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
    }
}
