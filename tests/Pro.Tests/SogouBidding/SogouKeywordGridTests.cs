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
using Pro.Model.TreeModels;
using Pro.ProBiddingAd.Sogou;
using Pro.ProjectInterfaces;
using Pro.RoutedProtocol;
using Pro.Tests.Sogou;
using MBidKeywordView = Pro.ProBiddingAd.Sogou.Model.MBidKeywordView;
using Xunit;

namespace Pro.Tests.SogouBidding
{
    /// <summary>
    /// The keyword grid of the Sogou bidding page (CenterGrid/BiddingSettings): the node picked in the account tree
    /// narrows its keywords. The page itself is WPF, so the test asks the page's Sogou BLL with the conditions the page's
    /// load (_loadDataView: keyword data, or bidding data under a bidding-only quick search) adds for a node, for the
    /// nodes the page's tree (TreeLoading) makes.
    /// </summary>
    [Collection("Sogou")]
    public class SogouKeywordGridTests
    {
        static SogouKeywordGridTests()
        {
            System.Text.Encoding.RegisterProvider(System.Text.CodePagesEncodingProvider.Instance);
            WpfTypesOnLinux.Install();
        }

        /// <summary>
        /// The grid's keyword ids for a node: its column (the node's ItemId in the plan column for a plan, in the group
        /// column for a group, none for the account) and real keywords only.
        /// </summary>
        private static long[] Grid(DBKey node, EKeyWord? column, string itemId)
        {
            List<SqlWhere> wheres = new List<SqlWhere>();
            if (column != null)
                wheres.Add(new SqlWhere { Connection = ConnectionSign.None, ColumnName = column.ToString(), Search = SearchSign.EqualTo, Value = itemId });
            wheres.Add(new SqlWhere { Connection = ConnectionSign.None, ColumnName = EKeyWord.keywordId.ToString(), Search = SearchSign.EqualNum, Value = "0" });
            return BKeyword.GetKeywordIds(node, wheres, new List<SqlSort>()).Select(long.Parse).OrderBy(k => k).ToArray();
        }

        /// <summary>
        /// The grid's keyword ids for a node under a bidding-only quick search (有竞价): the bidding rows, narrowed on the
        /// node's ItemId in the plan column (netid) for a plan, in the group column (groupId) for a group.
        /// </summary>
        private static long[] BidGrid(EBidding column, string itemId)
        {
            List<SqlWhere> wheres = new List<SqlWhere> { new SqlWhere { Connection = ConnectionSign.None, ColumnName = column.ToString(), Search = SearchSign.EqualTo, Value = itemId } };
            return BBidding.GetKeywordIds(new DBKey { Type = DBType.Bid }, wheres, new List<SqlSort>()).Select(long.Parse).OrderBy(k => k).ToArray();
        }

        /// <summary>
        /// The grid's keyword ids under a plan node and a quick-search leaf of the bidding branch (启动/暂停 on the pause
        /// column, 运行方式 on the way column, 调价详情 on the complete status), as the page's load adds them; the leaves'
        /// values are those of QuickSearchManager (a WPF tree, so not built here).
        /// </summary>
        private static long[] Quick(long planId, EBidding column, SearchSign sign, object value)
        {
            List<SqlWhere> wheres = new List<SqlWhere>
            {
                new SqlWhere { Connection = ConnectionSign.None, ColumnName = EBidding.netid.ToString(), Search = SearchSign.EqualTo, Value = planId.ToString() },
                new SqlWhere { Connection = ConnectionSign.None, ColumnName = column.ToString(), Search = sign, Value = value }
            };
            return BBidding.GetKeywordIds(new DBKey { Type = DBType.Bid }, wheres, new List<SqlSort>()).Select(long.Parse).OrderBy(k => k).ToArray();
        }

        [Fact]
        public void PickingAPlanOrAGroupListsItsKeywordsOnly()
        {
            // Two plans of two groups each (the plan 鲜花 and its group 玫瑰 come with the account).
            long id = SogouAccountTests.NewAccountId(), more = SogouAccountTests.NewAccountId() * 10;
            SogouPlatformAccount account = SogouBidDataTests.ManagedAccount(id);
            long planId = id * 10 + 6;
            account.Plans.Add(new cpcPlanType { cpcPlanId = planId, cpcPlanName = "绿植", budget = 20, pause = false, status = 11, regions = new List<int>() });
            account.Groups.Add(new cpcGrpType { cpcGrpId = id * 10 + 7, cpcPlanId = planId, cpcGrpName = "绿萝", maxPrice = 1, pause = false, status = 21 });
            account.Groups.Add(new cpcGrpType { cpcGrpId = more + 1, cpcPlanId = planId, cpcGrpName = "多肉", maxPrice = 1, pause = false, status = 21 });
            account.Groups.Add(new cpcGrpType { cpcGrpId = more + 2, cpcPlanId = id * 10 + 1, cpcGrpName = "百合", maxPrice = 1, pause = false, status = 21 });
            account.Keywords.Add(new cpcType { cpcId = id * 10 + 8, cpcGrpId = id * 10 + 7, cpc = "绿萝", price = 1.5, matchType = 1, pause = false, status = 35, visitUrl = "http://plant.example" });
            account.Keywords.Add(new cpcType { cpcId = id * 10 + 9, cpcGrpId = more + 1, cpc = "多肉", price = 1.3, matchType = 1, pause = false, status = 35, visitUrl = "http://plant.example" });
            account.Keywords.Add(new cpcType { cpcId = more + 3, cpcGrpId = more + 2, cpc = "百合", price = 1.8, matchType = 1, pause = false, status = 35, visitUrl = "http://flower.example" });
            Assert.Equal(ResultRouted.EState.Complete, SogouBidDataTests.AccountDownload(id, "pw").State);

            // The tree as the page's TreeLoading fills it: the account node (TreeItemType.Account) takes the branch that
            // reads the account's plans (Project); each plan node is queued for its own load (Campaign), which reads its
            // groups under the plan node's key (the plan's account) and ItemId (the plan's id).
            Assert.Equal(TreeItemType.Project, TreeItemType.Account);
            DBKey page = new DBKey { Type = DBType.Account, Key = id.ToString() };
            List<MPlan> plans = BPlan.GetTreePlans(page);
            Dictionary<string, List<MGroup>> groups = plans.ToDictionary(p => p.PlanName, p => BGroup.GetTreeGroups(new DBKey { Key = p.AccountID.ToString(), Type = DBType.Account }, p.PlanId.ToString()));
            Assert.Equal(new[] { "绿植/多肉", "绿植/绿萝", "鲜花/玫瑰", "鲜花/百合" }, groups.SelectMany(g => g.Value.Select(v => g.Key + "/" + v.GroupName)).OrderBy(n => n).ToArray());
            string flowers = plans.Single(p => p.PlanName == "鲜花").PlanId.ToString();
            string roses = groups["鲜花"].Single(g => g.GroupName == "玫瑰").GroupId.ToString();

            // Picking the plan, then its group.
            Assert.Equal(new[] { id * 10 + 3, id * 10 + 4, more + 3 }, Grid(page, EKeyWord.planid, flowers));
            Assert.Equal(new[] { id * 10 + 3, id * 10 + 4 }, Grid(page, EKeyWord.groupid, roses));
            Assert.Equal(5, Grid(page, null, null).Length);

            // The rule editor (BiddingRule) bids 红玫瑰, 百合 and 绿萝, each row with its keyword's plan and group.
            List<VKeyWord> bid = BKeyword.GetBiddingList(page, new List<string> { (id * 10 + 3).ToString(), (more + 3).ToString(), (id * 10 + 8).ToString() });
            BBidding.Insert(new DBKey { Type = DBType.倍赢 }, bid.Select(k => new MBidding { KeywordId = k.KeyWordID, AccountId = id, CampaignId = k.PlanID, AdGroupId = k.GroupID, Keyword = k.KeyWord }).ToList());
            Assert.Equal(new[] { id * 10 + 3, more + 3 }, BidGrid(EBidding.netid, flowers));
            Assert.Equal(new[] { id * 10 + 3 }, BidGrid(EBidding.groupId, roses));
        }

        [Fact]
        public void TheGridReadsEachBidKeywordsRuleThroughThePagesKey()
        {
            long first = 700000000L + new System.Random().Next(1, 99999999), second = first + 1;
            // The rule editors' saves (BiddingRule under 倍赢, BiddingRuleMobile under 移动调价).
            BBidding.Insert(new DBKey { Type = DBType.倍赢 }, new List<MBidding> { new MBidding { KeywordId = first, Ways = EBiddingWays.循环出价,
                Rule = new MBiddingRules { Type = EBiddingRulesType.搜索控制_固定位置, MinBid = 0.5, MaxBid = 3, AdRankBegin = 2, AdRankEnd = 2 } } });
            BBidding.Insert(new DBKey { Type = DBType.移动调价 }, new List<MBidding> { new MBidding { KeywordId = second, Ways = EBiddingWays.单次出价,
                Rule = new MBiddingRules { Type = EBiddingRulesType.指定排名, MinBid = 0.8, MaxBid = 4, AdRankBegin = 1, AdRankEnd = 3 } } });

            // The grid's row loader (LoadDataByIndex), the page's view loader (LoadingDataBase) and its selection view
            // (GetSelectKeywordView) read the rules under their own keys.
            foreach (DBType page in new[] { DBType.ProjectAccountId, DBType.User, DBType.All })
            {
                List<MBiddingAll> rows = BBidding.GetMBiddingAllByKeywordIds(new DBKey { Type = page }, new List<string> { first.ToString(), second.ToString() });
                Assert.Equal(new[] { "1:0.5-3:2-2", "3:0.8-4:1-3" }, rows.OrderBy(r => r.KeywordId).Select(r => (int)r.Type + ":" + r.MinBid + "-" + r.MaxBid + ":" + r.AdRankBegin + "-" + r.AdRankEnd).ToArray());
            }
        }

        [Fact]
        public void AnAccountNodesQuickSearchesListItsOwnRules()
        {
            // Two accounts: the first downloaded (红玫瑰, 白玫瑰), the second with a rule of its keyword 手机乙.
            long id = SogouRoundsTests.Downloaded(), other = SogouAccountTests.NewAccountId(), red = id * 10 + 3, white = id * 10 + 4, phone = other * 10 + 3;
            // The PC editor's saves (BiddingRule under 倍赢): running once rules of 红玫瑰 and of 手机乙.
            Func<long, long, string, MBidding> rule = (account, keywordId, word) => new MBidding { AccountId = account, KeywordId = keywordId, Keyword = word,
                Ways = EBiddingWays.调整一次, BiddingPause = EBiddingPause.恢复任务, Rule = new MBiddingRules { AdRankBegin = 1, AdRankEnd = 1, MinBid = 0.5, MaxBid = 3 } };
            BBidding.Insert(new DBKey { Type = DBType.倍赢 }, new List<MBidding> { rule(id, red, "红玫瑰" + id), rule(other, phone, "手机乙" + other) });

            // An account node's load (_loadDataView under the node's account key): a bidding-only leaf (启动, 单次运行) narrows
            // the bidding rows on the node's account (subrangeid).
            Func<long, SqlWhere> subrange = account => new SqlWhere { Connection = ConnectionSign.None, ColumnName = EBidding.subrangeid.ToString(), Search = SearchSign.EqualTo, Value = account.ToString() };
            Func<long, SqlWhere, long[]> node = (account, leaf) => BBidding.GetKeywordIds(new DBKey { Type = DBType.Bid }, new List<SqlWhere> { subrange(account), leaf }).Select(long.Parse).ToArray();
            SqlWhere started = new SqlWhere { Connection = ConnectionSign.None, ColumnName = EBidding.pause.ToString(), Search = SearchSign.EqualTo, Value = (int)EBiddingPause.Bidding };
            SqlWhere once = new SqlWhere { Connection = ConnectionSign.None, ColumnName = EBidding.biddingWay.ToString(), Search = SearchSign.In, Value = new object[] { (int)EBiddingWays.调整一次, (int)EBiddingWays.单次出价 } };
            Assert.Equal(new[] { new[] { red }, new[] { phone } }, new[] { node(id, started), node(other, started) });
            Assert.Equal(new[] { new[] { red }, new[] { phone } }, new[] { node(id, once), node(other, once) });

            // 未设置调价规则 under the first account's node: its keywords without a rule of the account's (read under UseKeyword).
            List<string> ruled = BBidding.GetKeywordIds(new DBKey { Type = DBType.UseKeyword }, new List<SqlWhere> { subrange(id) });
            List<SqlWhere> notBid = new List<SqlWhere>
            {
                new SqlWhere { Connection = ConnectionSign.None, ColumnName = EKeyWord.keywordId.ToString(), Search = SearchSign.Not_In, Value = ruled.ToArray() },
                new SqlWhere { Connection = ConnectionSign.None, ColumnName = EKeyWord.keywordId.ToString(), Search = SearchSign.EqualNum, Value = "0" }
            };
            Assert.Equal(new[] { white }, BKeyword.GetKeywordIds(new DBKey { Type = DBType.Account, Key = id.ToString() }, notBid, new List<SqlSort>()).Select(long.Parse).ToArray());
        }

        [Fact]
        public void TheBiddingGridSortsByTheRulesPricesAndAddresses()
        {
            // Three rules of one account as the editors save them (their prices, the starting prices, a round's address).
            long id = SogouAccountTests.NewAccountId(), a = id * 10 + 1, b = id * 10 + 2, c = id * 10 + 3;
            Func<long, double, double, string, MBidding> rule = (keywordId, price, initial, url) => new MBidding { AccountId = id, KeywordId = keywordId, Keyword = "词" + keywordId,
                CurrentPrice = price, MobilePrice = price * 2, InitPrice = initial, InitMobilePrice = initial * 2, BidUrl = url, Ways = EBiddingWays.调整一次, BiddingPause = EBiddingPause.Pause,
                KeywordStatus = 12 - (int)(keywordId % 10), MobileQuality = 4 - keywordId % 10 };
            BBidding.Insert(new DBKey { Type = DBType.倍赢 }, new List<MBidding> { rule(a, 1.5, 3.0, "b.com"), rule(b, 2.5, 1.0, "c.com"), rule(c, 1.0, 2.0, "a.com") });
            // The price editor (KeywordPriceEdit) sets the first to 3.0 (mobile 6.0), its status 11 turned 4.
            BBidding.UpdatePrice(new DBKey { Type = DBType.SogouBidding }, new List<MBidding> { new MBidding { KeywordId = a, CurrentPrice = 3.0, IsCurrentPrice = true, MobilePrice = 6.0, IsMobilePrice = true,
                KeywordStatus = 4, IsKeywordStatus = true } });

            // The grid's sorts under the account node (_loadDataView's bidding branch: its sort names, ascending).
            SqlWhere account = new SqlWhere { Connection = ConnectionSign.None, ColumnName = EBidding.subrangeid.ToString(), Search = SearchSign.EqualTo, Value = id.ToString() };
            Func<object, long[]> sorted = column => BBidding.GetKeywordIds(new DBKey { Type = DBType.Bid }, new List<SqlWhere> { account },
                new List<SqlSort> { new SqlSort { ColumnName = column.ToString(), Order = Order.Asc } }).Select(long.Parse).ToArray();
            Assert.Equal(new[] { c, b, a }, sorted(EBidding.onlinePrice));
            Assert.Equal(new[] { c, b, a }, sorted(EBidding.mobileOnlinePrice));
            Assert.Equal(new[] { b, c, a }, sorted(EBidding.initialPrice));
            Assert.Equal(new[] { b, c, a }, sorted(EBidding.mobileInitialPrice));
            Assert.Equal(new[] { c, a, b }, sorted(EBidding.acceptUrl));
            // The price changes (price less starting price), the mobile quality and the status, as the edit left them.
            Assert.Equal(new[] { c, a, b }, sorted("pricechangevalue"));
            Assert.Equal(new[] { c, a, b }, sorted("mobilepricechangevalue"));
            Assert.Equal(new[] { c, b, a }, sorted(EBidding.mobileSSQuality));
            Assert.Equal(new[] { a, c, b }, sorted(EBidding.onlineStatus));
        }

        [Fact]
        public void TheGridsRowsShowEachRulesPriceChangesAlsoWhenAReloadReusesARow()
        {
            long id = SogouAccountTests.NewAccountId(), a = id * 10 + 1, b = id * 10 + 2;
            BBidding.Insert(new DBKey { Type = DBType.倍赢 }, new List<MBidding>
            {
                new MBidding { AccountId = id, KeywordId = a, Keyword = "甲", CurrentPrice = 2.1, InitPrice = 3.0, MobilePrice = 1.5, InitMobilePrice = 1.5, Ways = EBiddingWays.PC优先 },
                new MBidding { AccountId = id, KeywordId = b, Keyword = "乙", CurrentPrice = 1.9, InitPrice = 1.0, MobilePrice = 2.0, InitMobilePrice = 1.2, Ways = EBiddingWays.移动优先 }
            });
            // The page's rows (LoadDataByIndex): the rule's prices, then its starting prices.
            List<MBidKeywordView> rows = BBidding.GetMBiddingAllByKeywordIds(new DBKey { Type = DBType.Bid }, new[] { a, b }).OrderBy(r => r.KeywordId)
                .Select(r => new MBidKeywordView { Price = r.CurrentPrice, MobilePrice = r.MobilePrice, InitPrice = r.InitPrice, InitMobilePrice = r.InitMobilePrice }).ToList();
            Func<MBidKeywordView, string> changes = v => v.ShowPriceChangeValue + "/" + v.ShowMobilePriceChangeValue;
            Assert.Equal(new[] { "-0.90/", "+0.90/+0.80" }, rows.Select(changes).ToArray());
            // A reload after a header click puts 乙 into the row that showed 甲 (ProCustomDataGrid's ProCopyItem).
            rows[0].Copy(rows[1]);
            Assert.Equal("+0.90/+0.80", changes(rows[0]));
        }

        [Fact]
        public void TheQuickSearchesByStateWayAndOutcomeListTheirRules()
        {
            // Two plans: 鲜花 (红玫瑰, 白玫瑰) and 绿植 (绿萝, 多肉), each keyword alone on its search page.
            long id = SogouAccountTests.NewAccountId(), flowers = id * 10 + 1, plants = id * 10 + 6;
            SogouPlatformAccount account = SogouBidDataTests.ManagedAccount(id);
            account.Plans.Add(new cpcPlanType { cpcPlanId = plants, cpcPlanName = "绿植", budget = 20, pause = false, status = 11, regions = new List<int>() });
            account.Groups.Add(new cpcGrpType { cpcGrpId = id * 10 + 7, cpcPlanId = plants, cpcGrpName = "绿萝", maxPrice = 1, pause = false, status = 21 });
            account.Keywords.Add(new cpcType { cpcId = id * 10 + 8, cpcGrpId = id * 10 + 7, cpc = "绿萝", price = 1.5, matchType = 1, pause = false, status = 35, visitUrl = "http://plant.example" });
            account.Keywords.Add(new cpcType { cpcId = id * 10 + 9, cpcGrpId = id * 10 + 7, cpc = "多肉", price = 1.3, matchType = 1, pause = false, status = 35, visitUrl = "http://plant.example" });
            foreach (cpcType k in account.Keywords) k.cpc += id;
            ProjectMain.Settings.Add(new ISettingItem { AccountID = id.ToString(), AccountName = "flower" + id, AccountPassword = "pw", Platform = PlatformType.SogouWeb });
            Assert.Equal(ResultRouted.EState.Complete, SogouBidDataTests.AccountDownload(id, "pw").State);
            long red = id * 10 + 3, white = id * 10 + 4, pothos = id * 10 + 8, succulent = id * 10 + 9;
            // 绿萝 is deleted on the platform after the download.
            account.Keywords.Single(k => k.cpcId == pothos).status = 37;

            // The rule editors' saves (BiddingRule under 倍赢, BiddingRuleMobile under 移动调价): 红玫瑰 PC loop, 白玫瑰 PC
            // once, 绿萝 mobile loop, running and run at once; 多肉 mobile once, paused.
            DBKey page = new DBKey { Type = DBType.Account, Key = id.ToString() };
            Func<long, EBiddingWays, EBiddingPause, MBidding> rule = (keywordId, way, pause) =>
            {
                VKeyWord k = BKeyword.GetBiddingList(page, new List<string> { keywordId.ToString() }).Single();
                return new MBidding { AccountId = id, CampaignId = k.PlanID, AdGroupId = k.GroupID, KeywordId = k.KeyWordID, Keyword = k.KeyWord, CurrentPrice = k.PriceBackup,
                    Ways = way, BiddingPause = pause, IsRunAtOnce = pause != EBiddingPause.暂停,
                    Rule = new MBiddingRules { AdRankBegin = 1, AdRankEnd = 1, MinBid = 0.1, MaxBid = 5, Region = "1000", ScheduleInterval = 30 } };
            };
            BBidding.Insert(new DBKey { Type = DBType.倍赢 }, new List<MBidding> { rule(red, EBiddingWays.循环出价, EBiddingPause.恢复任务), rule(white, EBiddingWays.调整一次, EBiddingPause.恢复任务) });
            BBidding.Insert(new DBKey { Type = DBType.移动调价 }, new List<MBidding> { rule(pothos, EBiddingWays.循环点击, EBiddingPause.启用), rule(succulent, EBiddingWays.单次出价, EBiddingPause.暂停) });

            // The page's bidding manager runs the due rounds; a once rule is paused after its round.
            string running;
            ProjectMain.BiddingManager.ShowContinueControl(out running);
            ProjectMain.BiddingManager.InitPause();
            Stopwatch wait = Stopwatch.StartNew();
            while (BBidding.GetListSimple(new DBKey { Type = DBType.Bid }, new[] { red, white, pothos }).Any(b => b.FinishDate == default(DateTime)) && wait.Elapsed < TimeSpan.FromSeconds(90))
                Thread.Sleep(500);

            // Each leaf (QuickSearchManager's values) under the plan nodes: 鲜花's rows, then 绿植's.
            Action<EBidding, SearchSign, object, long[], long[]> leaf = (column, sign, value, inFlowers, inPlants) =>
                Assert.Equal(new[] { inFlowers, inPlants }, new[] { Quick(flowers, column, sign, value), Quick(plants, column, sign, value) });
            leaf(EBidding.pause, SearchSign.EqualTo, (int)EBiddingPause.Bidding, new[] { red }, new[] { pothos }); // 启动
            leaf(EBidding.pause, SearchSign.EqualTo, (int)EBiddingPause.Pause, new[] { white }, new[] { succulent }); // 暂停
            leaf(EBidding.biddingWay, SearchSign.In, new object[] { (int)EBiddingWays.调整一次, (int)EBiddingWays.单次出价 }, new[] { white }, new[] { succulent }); // 单次运行
            leaf(EBidding.biddingWay, SearchSign.In, new object[] { (int)EBiddingWays.循环出价, (int)EBiddingWays.循环点击 }, new[] { red }, new[] { pothos }); // 循环运行
            leaf(EBidding.completeStatus, SearchSign.In, new object[] { (int)ECompleteStatus.BidSucced }, new[] { red, white }, new long[0]); // 成功
            leaf(EBidding.completeStatus, SearchSign.In, new object[] { (int)ECompleteStatus.Keyword_Deleted }, new long[0], new[] { pothos }); // 已被删除
            // The page's 暂停 (But_Pause_Click) moves 红玫瑰 from 启动 to 暂停.
            DBKey bid = new DBKey { Type = DBType.Bid };
            Assert.Equal(1, BBidding.BiddingPause(bid, BBidding.GetList(bid, new List<string> { red.ToString() })));
            leaf(EBidding.pause, SearchSign.EqualTo, (int)EBiddingPause.Pause, new[] { red, white }, new[] { succulent });
        }

        [Fact]
        public void TheBidKeywordGridLoadsWithNoFilterNorSort()
        {
            long accountId = SogouAccountTests.NewAccountId();
            Pro.Bidding.SQLite.DBKey store = new Pro.Bidding.SQLite.DBKey { Type = Pro.Bidding.SQLite.DBType.User, Key = accountId.ToString() };
            Pro.BidSogou.Bll.BidData.BBidKeywordBase.Insert(store, new Pro.BidSogou.Model.BidData.MBidKeyword { AccountID = accountId, PlanID = 11, GroupID = 21, KeywordID = 31, Keyword = "鲜花", PCPrice = 2.5 });
            Pro.BidSogou.Bll.BidData.BBidKeywordRulesBase.Insert(store, new Pro.BidSogou.Model.BidData.MBidKeywordRules { KeyWordID = 31 }.SetDefault());

            // The grid's first load, reports hidden: no filter and no sort.
            using var loaded = new ManualResetEventSlim();
            Pro.BidSogou.Bll.BidData.BBidKeyword.GridUpdateSrcoll = loaded.Set;
            try
            {
                Pro.BidSogou.Bll.BidData.BBidKeyword.AsyncGetBindingDataIndex(store, null, null);
                Assert.True(loaded.Wait(TimeSpan.FromSeconds(10)));
            }
            finally { Pro.BidSogou.Bll.BidData.BBidKeyword.GridUpdateSrcoll = null; }
            Assert.Equal(new List<long> { 31 }, Pro.BidSogou.Bll.BidData.BBidKeyword.BindingDataIndex.GetAll());
        }
    }
}
