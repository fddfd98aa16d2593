using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using Jwsem.shenmaapi;
using Pro.API.Shenma;
using Pro.API.Shenma.Model;
using Pro.Bll.Bidding;
using Pro.Bll.Shenma;
using Pro.Common;
using Pro.Model;
using Pro.Model.Bidding;
using Pro.Model.Shenma;
using Pro.ProBiddingAd.Common;
using Pro.ProBiddingAd.Shenma;
using Pro.ProBiddingAd.Shenma.Common;
using Pro.ProjectInterfaces;
using Pro.RoutedProtocol;
using Xunit;

namespace Pro.Tests.ShenmaModule
{
    /// <summary>
    /// The Shenma keyword-bidding page (032) on the platform stand-in, through the calls the page makes with its keys
    /// (its code-behind names WPF types): 账户下载, the account tree, a plan's keywords in the grid, the rule window's
    /// save, and the rounds of the page's bidding manager.
    /// </summary>
    public class BiddingPageTests
    {
        private static long Keyword(ShenmaAuthHeader header, long groupId, string word, double price, string url)
        {
            List<MKeywordInfo> keywords = new List<MKeywordInfo>();
            new KeywordService(header).addKeyword(new List<MKeywordInfo> { new MKeywordInfo { adgroupId = groupId, keyword = word, price = price, destinationUrl = url } }, ref keywords);
            return keywords[0].keywordId.Value;
        }

        private static long Group(ShenmaAuthHeader header, string plan, string group, bool paused)
        {
            List<MCampaignInfo> campaigns = new List<MCampaignInfo>();
            new CampaignService(header).addCampaign(new List<MCampaignInfo> { new MCampaignInfo { campaignName = plan } }, ref campaigns);
            List<MAdgroupInfo> groups = new List<MAdgroupInfo>();
            new AdgroupService(header).addAdgroup(new List<MAdgroupInfo> { new MAdgroupInfo { campaignId = campaigns[0].campaignId, adgroupName = group, maxPrice = 1, pause = paused } }, ref groups);
            return groups[0].adgroupId.Value;
        }

        private static ResultRouted AccountDownload(long id, string password)
        {
            RuntimeHelpers.RunClassConstructor(typeof(ProjectMain).TypeHandle);
            ISettingItem setting = new ISettingItem { AccountID = id.ToString(), AccountName = "page" + id, AccountPassword = password, Platform = PlatformType.Shenma };
            return RoutedManager.Send(new Routed { Navigation = NavigationType.Account, Operation = OperationType.AccountRunDownload, Value = setting });
        }

        [Fact]
        public void DownloadedKeywordsAreShownGetRulesAndAreBidToTheRivalsRanks()
        {
            // The account: a plan with two keywords (one with its own address, one shown by its group's idea only) and
            // a plan whose group is paused; rivals bid a little more on each keyword.
            long id = BiddingShenmaTests.NewAccountId(), other = BiddingShenmaTests.NewAccountId();
            string site = "www.page" + id + ".example", red = "红玫瑰" + id, white = "白玫瑰" + id, cactus = "仙人掌" + id;
            ShenmaWeb.RegisterUser(id, "page" + id, "pw");
            ShenmaWeb.RegisterUser(other, "page" + other, "pw");
            ShenmaAuthHeader header = new ShenmaAuthHeader(id, "page" + id, "pw", "token");
            long roses = Group(header, "鲜花", "玫瑰", false);
            long redId = Keyword(header, roses, red, 2.0, "http://" + site + "/red"), whiteId = Keyword(header, roses, white, 1.0, null);
            List<MCreativeInfo> ideas = new List<MCreativeInfo>();
            new CreativeService(header).addCreative(new List<MCreativeInfo> { new MCreativeInfo { adgroupId = roses, title = "送花", displayUrl = site, destinationUrl = "http://" + site + "/" } }, ref ideas);
            long cactusId = Keyword(header, Group(header, "绿植", "多肉", true), cactus, 1.0, "http://" + site + "/c");
            BiddingShenmaTests.AddKeyword(BiddingShenmaTests.NewAccountId(), red, 2.1, "www.r1" + id + ".example");
            BiddingShenmaTests.AddKeyword(BiddingShenmaTests.NewAccountId(), white, 1.1, "www.r2" + id + ".example");

            // 账户下载 of two accounts: the second with a wrong password is refused with the platform's reason.
            Assert.Equal(ResultRouted.EState.Complete, AccountDownload(id, "pw").State);
            ResultRouted refused = AccountDownload(other, "wrong");
            Assert.Equal(ResultRouted.EState.fail, refused.State);
            Assert.Contains("用户名或密码错误", (string)refused.Value);

            // The account node's key (BiddingSettingLoad) gives its plans, each plan node (TreePlan) its groups.
            DBKey node = new DBKey { Type = DBType.Bidding, Key = id.ToString() };
            List<MPlan> plans = BPlan.GetTreePlans(node);
            Assert.Equal(new[] { "绿植", "鲜花" }, plans.Select(p => p.Name).ToArray());
            Assert.Equal("玫瑰", Assert.Single(BGroup.GetTreeGroups(node, plans[1].Id, EGroup.Special)).Name);
            Assert.Empty(BPlan.GetTreePlans(new DBKey { Type = DBType.Bidding, Key = other.ToString() }));

            // A plan click: the page's keyword ids of the plan (_loadDataView, _loadIdList), then its rows (LoadDataByIndex).
            List<string> ids = null;
            ManualResetEventSlim loaded = new ManualResetEventSlim();
            BKeyWord.GetKeywordIdsBiding(node, new List<SqlWhere>
            {
                new SqlWhere { Connection = ConnectionSign.AND, ColumnName = EKeyWord.PlanID.ToString(), Search = SearchSign.EqualTo, Value = plans[1].Id },
                new SqlWhere { Connection = ConnectionSign.AND, ColumnName = EKeyWord.KeywordId.ToString(), Search = SearchSign.GreaterThan, Value = 0 }
            }, new List<SqlSort>(), (e, list) =>
            {
                if (e.LoadState != CommonHandler.CallBackEnumState.End) return;
                ids = e.AllListId;
                loaded.Set();
            });
            Assert.True(loaded.Wait(TimeSpan.FromSeconds(20)));
            List<VKeyWord> rows = BKeyWord.GetBiddingList(node, ids).OrderBy(k => k.Price).ToList();
            Assert.Equal(new[] { white, red }, rows.Select(k => k.KeyWord).ToArray());
            Assert.Equal(new[] { 1.0, 2.0 }, rows.Select(k => k.Price).ToArray());

            // The rule window's save (BiddingRule.AddRuleOption) on these and the paused group's keyword.
            ids.Add(cactusId.ToString());
            List<MBidding> rules = BKeyWord.GetBiddingList(node, ids).Select(k => new MBidding
            {
                IsRunAtOnce = true, AccountId = id, CampaignId = k.PlanID, Campaign = k.VPlanName, AdGroupId = k.GroupID, AdGroupName = k.VGroupName,
                KeywordId = k.KeyWordID, Keyword = k.KeyWord, CurrentPrice = k.Price, Ways = EBiddingWays.Once, BiddingPause = EBiddingPause.Resume,
                Rule = new MBiddingRules { AdRankBegin = 1, AdRankEnd = 1, MinBid = 0.3, MaxBid = 5, Region = "1000" }
            }).ToList();
            DBKey bids = new DBKey { Type = DBType.Bidding_Shenma };
            BBidding.Insert(bids, rules);
            MBidding redRule = BBidding.GetListSimple(bids, new[] { redId.ToString() }).Single();
            Assert.Equal(new[] { "鲜花", "玫瑰" }, new[] { redRule.Campaign, redRule.AdGroupName });
            Assert.Equal("绿植", BBidding.GetListSimple(bids, new[] { cactusId.ToString() }).Single().Campaign);

            // The page's bidding manager runs the first rounds, reading ranks through an API account's preview.
            Dictionary<long, BidTemplate.MUpdateInfo> shown = new Dictionary<long, BidTemplate.MUpdateInfo>();
            ProjectMain.BiddingManager.UpdateBidInfo_Event += info => { lock (shown) shown[info.KeywordId] = info; };
            BQueueAccount.AddAccount(new MAccountInf("page" + id, "pw", AccountChannelType.ApiAccount, AccountState.Normal));
            ProjectMain.BiddingManager.StartTimer();
            Stopwatch wait = Stopwatch.StartNew();
            while (BBidding.GetListSimple(bids, ids).Any(b => b.FinishDate == default(DateTime)) && wait.Elapsed < TimeSpan.FromSeconds(90))
                Thread.Sleep(500);

            List<MKeywordInfo> held = new List<MKeywordInfo>();
            new KeywordService(header).getKeywordByKeywordId(new[] { redId, whiteId, cactusId }, ref held);
            Assert.Equal(new double?[] { 2.2, 1.2, 1.0 }, held.Select(k => k.price).ToArray());
            lock (shown) Assert.Equal(new[] { 1, 1 }, new[] { shown[redId].AdPostion.Ranking, shown[whiteId].AdPostion.Ranking });
            Assert.Equal(ECompleteStatus.AdGroupStateSuspend, BBidding.GetListSimple(bids, new[] { cactusId.ToString() }).Single().CompleteStatus);
        }
    }
}
