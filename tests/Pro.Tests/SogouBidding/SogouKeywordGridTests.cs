using System.Collections.Generic;
using System.Linq;
using Jwsem.sogouapi;
using Jwsem.sogouapi.Model;
using Pro.Bll.Sogou;
using Pro.Model;
using Pro.Model.Sogou;
using Pro.RoutedProtocol;
using Pro.Tests.Sogou;
using Xunit;

namespace Pro.Tests.SogouBidding
{
    /// <summary>
    /// The keyword grid of the Sogou bidding page (CenterGrid/BiddingSettings): the node picked in the account tree
    /// narrows its keywords. The page itself is WPF, so the test asks the page's Sogou BLL with the conditions the page's
    /// load (_loadDataView, keyword data) adds for a node, for the nodes the page's tree (TreeLoading) makes.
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

        [Fact]
        public void PickingAPlanOrAGroupListsItsKeywordsOnly()
        {
            // Two plans, a group each, two keywords each.
            long id = SogouAccountTests.NewAccountId();
            SogouPlatformAccount account = SogouBidDataTests.ManagedAccount(id);
            long planId = id * 10 + 6, groupId = id * 10 + 7;
            account.Plans.Add(new cpcPlanType { cpcPlanId = planId, cpcPlanName = "绿植", budget = 20, pause = false, status = 11, regions = new List<int>() });
            account.Groups.Add(new cpcGrpType { cpcGrpId = groupId, cpcPlanId = planId, cpcGrpName = "绿萝", maxPrice = 1, pause = false, status = 21 });
            account.Keywords.Add(new cpcType { cpcId = id * 10 + 8, cpcGrpId = groupId, cpc = "绿萝", price = 1.5, matchType = 1, pause = false, status = 35, visitUrl = "http://plant.example" });
            account.Keywords.Add(new cpcType { cpcId = id * 10 + 9, cpcGrpId = groupId, cpc = "吊兰", price = 1.3, matchType = 1, pause = false, status = 35, visitUrl = "http://plant.example" });
            Assert.Equal(ResultRouted.EState.Complete, SogouBidDataTests.AccountDownload(id, "pw").State);

            // The tree's nodes: the account, its plans (ItemId the plan's id), a plan's groups (ItemId the group's id).
            DBKey page = new DBKey { Type = DBType.Account, Key = id.ToString() };
            MPlan flowers = BPlan.GetTreePlans(page).Single(p => p.PlanName == "鲜花");
            MGroup plants = Assert.Single(BGroup.GetTreeGroups(page, planId.ToString()));

            Assert.Equal(new[] { id * 10 + 3, id * 10 + 4 }, Grid(page, EKeyWord.planid, flowers.PlanId.ToString()));
            Assert.Equal(new[] { id * 10 + 8, id * 10 + 9 }, Grid(page, EKeyWord.groupid, plants.GroupId.ToString()));
            Assert.Equal(new[] { id * 10 + 3, id * 10 + 4, id * 10 + 8, id * 10 + 9 }, Grid(page, null, null));
        }
    }
}
