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
    /// Mobile rules of the Sogou bidding page as its manager runs their rounds: the rank is read from the keyword's mobile
    /// search page, and a round whose steps run out below the rule's highest price is not taken for one that reached it.
    /// </summary>
    [Collection("SogouRounds")]
    public class SogouMobileRoundTests
    {
        static SogouMobileRoundTests()
        {
            System.Text.Encoding.RegisterProvider(System.Text.CodePagesEncodingProvider.Instance);
            WpfTypesOnLinux.Install();
        }

        [Fact]
        public void AMobileRuleReachesItsRankAndARoundOutOfStepsIsNotOverTheCeiling()
        {
            // A downloaded account: 红玫瑰 (2.5) and 白玫瑰 (1.1), each on a word of its own, and a rival ad of another site
            // on both words (2.6 and 3).
            long id = SogouAccountTests.NewAccountId(), red = id * 10 + 3, white = id * 10 + 4;
            SogouPlatformAccount account = SogouBidDataTests.ManagedAccount(id);
            foreach (cpcType k in account.Keywords) k.cpc += id;
            ProjectMain.Settings.Add(new ISettingItem { AccountID = id.ToString(), AccountName = "flower" + id, AccountPassword = "pw", Platform = PlatformType.SogouWeb });
            Assert.Equal(ResultRouted.EState.Complete, SogouBidDataTests.AccountDownload(id, "pw").State);
            account.Groups.Add(new cpcGrpType { cpcGrpId = id * 10 + 6, cpcPlanId = id * 10 + 1, cpcGrpName = "对手", maxPrice = 1, pause = false, status = 21 });
            account.Ideas.Add(new cpcIdeaType { cpcIdeaId = id * 10 + 7, cpcGrpId = id * 10 + 6, title = "对手", visitUrl = "http://rival.example", showUrl = "rival.example", pause = false, status = 44 });
            account.Keywords.Add(new cpcType { cpcId = id * 10 + 8, cpcGrpId = id * 10 + 6, cpc = "红玫瑰" + id, price = 2.6, pause = false, status = 35 });
            account.Keywords.Add(new cpcType { cpcId = id * 10 + 9, cpcGrpId = id * 10 + 6, cpc = "白玫瑰" + id, price = 3, pause = false, status = 35 });

            // The mobile rule editor's save (BiddingRuleMobile under 移动调价): 红玫瑰 mobile loop, 白玫瑰 mobile once, both
            // for the first place, highest price 99.
            DBKey page = new DBKey { Type = DBType.Account, Key = id.ToString() };
            BBidding.Insert(new DBKey { Type = DBType.移动调价 }, BKeyword.GetBiddingList(page, new List<string> { red.ToString(), white.ToString() }).Select(k => new MBidding
            {
                AccountId = id, CampaignId = k.PlanID, AdGroupId = k.GroupID, KeywordId = k.KeyWordID, Keyword = k.KeyWord, CurrentPrice = k.PriceBackup,
                Ways = k.KeyWordID == red ? EBiddingWays.循环点击 : EBiddingWays.单次出价, BiddingPause = EBiddingPause.启用, IsRunAtOnce = true,
                Rule = new MBiddingRules { AdRankBegin = 1, AdRankEnd = 1, MinBid = 0.1, MaxBid = 99, Region = "1000", ScheduleInterval = 30 }
            }).ToList());

            // The page's bidding manager runs the due rounds, each of at most one price change after the first.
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

            // 红玫瑰 leads the mobile page after one raise; 白玫瑰 ran out of steps far below 99 and is not listed under
            // 调价详情 超过最高出价 (QuickSearchManager's value).
            MBidding redRow = BBidding.GetListSimple(new DBKey { Type = DBType.Bid }, new[] { red }).Single();
            Assert.Equal(ECompleteStatus.BidSucced, redRow.CompleteStatus);
            Assert.Equal(1, redRow.CurrentRank);
            Assert.Equal(2.75, account.Keywords.Single(k => k.cpcId == red).price);
            Assert.Equal(1.5, account.Keywords.Single(k => k.cpcId == white).price);
            List<SqlWhere> over = new List<SqlWhere> { new SqlWhere { Connection = ConnectionSign.None, ColumnName = EBidding.completeStatus.ToString(), Search = SearchSign.In, Value = new object[] { (int)ECompleteStatus.NormalEnd } } };
            Assert.DoesNotContain(white.ToString(), BBidding.GetKeywordIds(new DBKey { Type = DBType.Bid }, over));
        }
    }
}
