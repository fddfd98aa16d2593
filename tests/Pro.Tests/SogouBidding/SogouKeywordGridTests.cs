using System.Collections.Generic;
using System.Linq;
using Jwsem.sogouapi;
using Jwsem.sogouapi.Model;
using Pro.Bll.Bidding;
using Pro.Bll.Sogou;
using Pro.Model;
using Pro.Model.Bidding;
using Pro.Model.Sogou;
using Pro.Model.TreeModels;
using Pro.RoutedProtocol;
using Pro.Tests.Sogou;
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
    }
}
