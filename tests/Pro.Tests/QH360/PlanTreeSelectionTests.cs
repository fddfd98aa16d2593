using System.Collections.Generic;
using System.Linq;
using Pro.BidQH360.Client.BidKeyword;
using Xunit;
using TreeViewItemType = Pro.BidQH360.Client.Controls.GridTreeView.TreeViewItemType;

namespace Pro.Tests.QH360
{
    /// <summary>
    /// The 360 bid client's plan tree menu (启用/暂停计划, 启用/暂停推广组, 计划预算, 推广地域, 计划出价比例): the ids the page's
    /// GetSelectedPlanIds (BidKeywordSet.FolderAndPlanActions) takes from TreeViewHelper.GetSelectPlans, the first list for plans, the second for groups.
    /// </summary>
    public class PlanTreeSelectionTests
    {
        private static List<long> SelectedPlanIds(TreeViewHelper tree, bool isSelectCheck)
        {
            tree.GetSelectPlans(out List<long> first, out List<long> second, isSelectCheck);
            return isSelectCheck ? second : first;
        }

        [Fact]
        public void ThePlanJobsTakeTheTickedPlansAndTheGroupJobsTheTickedGroups()
        {
            TreeViewHelper tree = new TreeViewHelper();
            foreach (long planId in new long[] { 101, 102, 103 })
                tree.Nodes.Add(new AccountTreeNode { Id = planId, PlanId = planId, NodeType = TreeViewItemType.Plan, IsCheck = planId != 103 });
            foreach (long[] group in new[] { new long[] { 201, 101 }, new long[] { 202, 101 }, new long[] { 203, 103 } })
            {
                AccountTreeNode plan = tree.Nodes.Single(n => n.Id == group[1]);
                plan.Items.Add(new AccountTreeNode { Id = group[0], PlanId = group[1], NodeType = TreeViewItemType.Group, IsCheck = group[0] != 202, ParentItem = plan });
            }

            Assert.Equal(new long[] { 101, 102 }, SelectedPlanIds(tree, false).OrderBy(i => i));
            Assert.Equal(new long[] { 201, 203 }, SelectedPlanIds(tree, true).OrderBy(i => i));
        }
    }
}
