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
using Pro.Tests.Sogou;
using Pro.Bidding.Model;
using Pro.ProBiddingAd.Common;
using Pro.ProBiddingAd.Sogou;
using Pro.ProjectInterfaces;
using Pro.RoutedProtocol;
using Xunit;

namespace Pro.Tests.SogouBidding
{
    /// <summary>
    /// A bid round of the Sogou bidding: the rank is read from the keyword's search-result page (the platform's preview),
    /// and the price moves towards the rule's rank range within its lowest and highest price.
    /// </summary>
    [Collection("Sogou")]
    public class BidStrategyTests
    {
        /// <summary>
        /// The query of this test (each test has its own search page).
        /// </summary>
        private readonly string Word = "鲜花速递" + Guid.NewGuid().ToString("N").Substring(0, 6);

        static BidStrategyTests()
        {
            System.Text.Encoding.RegisterProvider(System.Text.CodePagesEncodingProvider.Instance);
            WpfTypesOnLinux.Install();
        }

        private static long NewId()
        {
            return 500000000L + new Random().Next(1, 99999999);
        }

        /// <summary>
        /// An account with one keyword on Word (at price) whose ad shows site; the account is one the bidding works on.
        /// </summary>
        private cpcType Keyword(string site, double price, bool mine)
        {
            long id = NewId();
            SogouPlatformAccount account = SogouPlatform.AddAccount(id, "sg" + id, "pw");
            account.Info.balance = 100;
            cpcPlanType plan = new cpcPlanType { cpcPlanId = NewId(), cpcPlanName = "plan", status = 11 };
            cpcGrpType group = new cpcGrpType { cpcGrpId = NewId(), cpcPlanId = plan.cpcPlanId.Value, cpcGrpName = "group", maxPrice = 1, status = 21 };
            cpcType keyword = new cpcType { cpcId = NewId(), cpcGrpId = group.cpcGrpId, cpc = Word, price = price, status = 35, visitUrl = "http://" + site + "/a" };
            account.Plans.Add(plan);
            account.Groups.Add(group);
            account.Keywords.Add(keyword);
            account.Ideas.Add(new cpcIdeaType { cpcIdeaId = NewId(), cpcGrpId = group.cpcGrpId, title = site, showUrl = site, visitUrl = "http://" + site + "/a" });
            if (mine)
            {
                ProjectMain.Settings.Add(new ISettingItem { AccountID = id.ToString(), AccountName = "sg" + id, AccountPassword = "pw", Platform = PlatformType.Sogou });
            }
            return keyword;
        }

        private ECompleteStatus Round(cpcType keyword, int rankBegin, int rankEnd, double maxBid, EBiddingWays way = EBiddingWays.prepare, BidTemplate engine = null)
        {
            SogouPlatformAccount account = ProjectMain.Settings.Select(s => SogouPlatform.GetAccount(s.AccountName))
                .First(a => a != null && a.Keywords.Contains(keyword));
            cpcGrpType group = account.Groups.Single();
            MRunTask task = new MRunTask
            {
                Bidding = new MBidding
                {
                    AccountId = account.Info.accountid.Value, CampaignId = group.cpcPlanId, AdGroupId = group.cpcGrpId,
                    KeywordId = keyword.cpcId, Keyword = Word, Ways = way
                },
                Rule = new MBiddingRules { AdRankBegin = rankBegin, AdRankEnd = rankEnd, MinBid = 0.1, MaxBid = maxBid, Region = "1000" }
            };
            return (engine ?? new BidTemplate(DBType.BiddingSogou, new BiddingSogouInstance(), new MBidSleep { LocalSleep = 0 })).RunBidTask(task);
        }

        [Fact]
        public void TheRankFromTheSearchPageSetsThePrice()
        {
            cpcType rival = Keyword("rival-" + NewId() + ".com", 2.3, false);

            // At the target already: nothing changes.
            cpcType top = Keyword("mine-" + NewId() + ".com", 2.6, true);
            Assert.Equal(ECompleteStatus.BidSucced, Round(top, 1, 1, 5));
            Assert.Equal(2.6, top.price);

            // Below the target: raised step by step until it leads.
            cpcType low = Keyword("mine-" + NewId() + ".com", 2.0, true);
            Assert.Equal(ECompleteStatus.BidSucced, Round(low, 1, 1, 5));
            Assert.True(low.price > 2.6 && low.price < 3.2, "raised to " + low.price);
        }

        [Fact]
        public void AnAdAboveItsRangeIsLoweredAndTheCeilingIsKept()
        {
            cpcType rival = Keyword("rival-" + NewId() + ".com", 2.5, false);

            // Above the range (first, wanted second): lowered until it is second.
            cpcType high = Keyword("mine-" + NewId() + ".com", 3.0, true);
            Assert.Equal(ECompleteStatus.BidSucced, Round(high, 2, 2, 5));
            Assert.True(high.price < 2.5 && high.price >= 2.2, "lowered to " + high.price);

            // The first place needs more than the highest price: the round stops at it.
            cpcType capped = Keyword("mine-" + NewId() + ".com", 2.0, true);
            Assert.Equal(ECompleteStatus.NormalEnd, Round(capped, 1, 1, 2.3));
            Assert.Equal(2.3, capped.price);
        }

        [Fact]
        public void ARuleSetOnTwoDownloadedKeywordsRunsItsRoundsAndTheAnalysisShowsTheResult()
        {
            // A downloaded account with two live keywords; a rival outbids the first.
            long id = SogouAccountTests.NewAccountId();
            SogouPlatformAccount account = SogouBidDataTests.ManagedAccount(id);
            cpcType low = account.Keywords.Single(k => k.cpcId == id * 10 + 3), alone = account.Keywords.Single(k => k.cpcId == id * 10 + 4);
            low.cpc = Word;
            low.price = 2.0;
            alone.cpc = Word + "独";
            Keyword("rival-" + NewId() + ".com", 2.3, false);
            ProjectMain.Settings.Add(new ISettingItem { AccountID = id.ToString(), AccountName = "flower" + id, AccountPassword = "pw", Platform = PlatformType.SogouWeb });
            Assert.Equal(ResultRouted.EState.Complete, SogouBidDataTests.AccountDownload(id, "pw").State);

            // The rule editor's save (BiddingRule.AddRuleOption): the page's account key, its keywords, one rule each.
            DBKey page = new DBKey { Type = DBType.Account, Key = id.ToString() };
            List<string> ids = new List<string> { low.cpcId.ToString(), alone.cpcId.ToString() };
            List<MBidding> rules = BKeyword.GetBiddingList(page, ids).Select(k => new MBidding
            {
                IsRunAtOnce = true, AccountId = id, CampaignId = k.PlanID, AdGroupId = k.GroupID, KeywordId = k.KeyWordID, Keyword = k.KeyWord,
                CurrentPrice = k.PriceBackup, InitPrice = k.PriceBackup, Ways = EBiddingWays.调整一次, Network = DBType.Account,
                Rule = new MBiddingRules { AdRankBegin = 1, AdRankEnd = 1, MinBid = 0.1, MaxBid = 5, Region = "1000" }
            }).ToList();
            BBidding.Insert(new DBKey { Type = DBType.倍赢 }, rules);
            Assert.Equal(2, BBidding.GetListSimple(new DBKey { Type = DBType.Bid }, ids).Count);

            // The page's bidding manager runs the due rounds (one at a time, as a plan of one round allows).
            ProjectMain.BiddingManager.MaxNumber = 1;
            string running;
            ProjectMain.BiddingManager.ShowContinueControl(out running);
            ProjectMain.BiddingManager.InitPause();
            Stopwatch wait = Stopwatch.StartNew();
            while (BBidding.GetListSimple(new DBKey { Type = DBType.Bid }, ids).Any(b => b.FinishDate == default(DateTime)) && wait.Elapsed < TimeSpan.FromSeconds(90))
                Thread.Sleep(500);

            Assert.True(low.price > 2.3 && low.price < 3.0, "raised to " + low.price);
            Assert.Equal(1.1, alone.price);
            BidAnalyticView shown = Assert.Single(BTask.GetAnalyticList(new DBKey { Type = DBType.BiddingSogou }, new[] { low.cpcId }));
            Assert.Equal(low.price, shown.CurrentPrice);
            Assert.Equal(1, shown.CurrentRank);
            Assert.Equal(EPostionType.Left, shown.CurrentPostion);
            // The grid's row and export line (BidSogouAnalyticView.Copy) show the rule's region, first rank and prices.
            Pro.ProBiddingAd.Sogou.Model.BidSogouAnalyticView row = new Pro.ProBiddingAd.Sogou.Model.BidSogouAnalyticView();
            row.Copy(shown);
            Assert.Equal("北京 计算机 左:2 2.00 " + (low.price.Value - 2.0).ToString("f2"), string.Join(" ", row.ShowRegion, row.ShowDevice, row.ShowOrgRank, row.InitPrice.ToString("f2"), row.PcPriceChange.ToString("f2")));
            Assert.Equal(low.price, Assert.Single(BKeyword.GetListPrice(page, new List<string> { low.cpcId.ToString() })).Price);
            // Its rank rose (排名变化 上升); a live update's price moves its price change.
            Assert.Equal(1, row.PostionChange);
            row.CurrentPrice = 3.0;
            Assert.Equal("1.00", row.PcPriceChange.ToString("f2"));

            // The page's search and 排名变化 filters on the account node (_loadDataView).
            Func<SqlWhere, long[]> listed = w => BTask.GetKeywordAnsylistIds(new DBKey { Type = DBType.BiddingSogou }, new List<SqlWhere>
                { new SqlWhere { Connection = ConnectionSign.And, ColumnName = EBidding.AccountId.ToString(), Search = SearchSign.IsEqual, Value = id.ToString() }, w }, null).Select(long.Parse).ToArray();
            Assert.Equal(new[] { alone.cpcId }, listed(new SqlWhere { Connection = ConnectionSign.And, Wheres = new List<SqlWhere>
                { new SqlWhere { Connection = ConnectionSign.Or, ColumnName = EBidding.KeywordBidding.ToString(), Search = SearchSign.Likely, Value = "%独%" } } }));
            Assert.Equal(new[] { low.cpcId }, listed(new SqlWhere { Connection = ConnectionSign.And, ColumnName = "PostionChange", Search = SearchSign.Bigger, Value = 0 }));
            Assert.Equal(new[] { alone.cpcId }, listed(new SqlWhere { Connection = ConnectionSign.And, ColumnName = "PostionChange", Search = SearchSign.IsEqual, Value = 0 }));
        }

        [Fact]
        public void RulesOfTheMobileEditorsAreBidAsMobile()
        {
            // Sogou: the mobile editor's 循环点击 and 单次出价, the PC editor's 循环出价; the round as the Sogou manager runs it.
            cpcType mine = Keyword("mine-" + NewId() + ".com", 2.6, true);
            Func<EBiddingWays, bool> sogou = way =>
            {
                BidTemplate engine = new BidTemplate(DBType.BiddingSogou, new BiddingSogouInstance(), new MBidSleep { LocalSleep = 0 });
                Round(mine, 1, 1, 5, way, engine);
                return engine.isMobileBid;
            };
            Assert.Equal(new[] { true, true, false }, new[] { EBiddingWays.循环点击, EBiddingWays.单次出价, EBiddingWays.循环出价 }.Select(sogou).ToArray());

            // Shenma: the mobile editor's loop (Time), the PC editor's Loop and Once; the round as the Shenma manager runs it.
            long id = Pro.Tests.ShenmaModule.BiddingShenmaTests.NewAccountId();
            long keyword = Pro.Tests.ShenmaModule.BiddingPageTests.Alone(id, "绿萝")["绿萝"];
            Func<EBiddingWays, bool> shenma = way =>
            {
                MBidding rule = Pro.Tests.ShenmaModule.BiddingPageTests.Rule(id, keyword, way, EBiddingPause.Start, 5);
                BidTemplate engine = new BidTemplate(DBType.BiddingShenma, new Pro.ProBiddingAd.Shenma.BiddingShenmaInstance(), new MBidSleep { LocalSleep = 0 }) { MinInterval = 0.2 };
                Assert.Equal(ECompleteStatus.BidSucced, engine.RunBidTask(new MRunTask { Bidding = rule, Rule = rule.Rule }));
                return engine.isMobileBid;
            };
            Assert.Equal(new[] { true, false, false }, new[] { EBiddingWays.Time, EBiddingWays.Loop, EBiddingWays.Once }.Select(shenma).ToArray());
        }
    }
}
