using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using BidKeywordPause;
using Jw.SDK.Feed.Huichuan;
using Jw.SDK.Feed.Huichuan.Model;
using Pro.Bidding.Common;
using Pro.Bidding.SQLite;
using Pro.BidShenma.Bll.BidData;
using Pro.BidShenma.Bll.BidTask;
using Pro.BidShenma.Client.BidKeyword;
using Pro.BidShenma.Model.BidData;
using Xunit;
using PauseStatus = Pro.Model.Enum.ShenmaEnum.PauseStatus;
using TreeViewItemType = Pro.BidShenma.Client.Controls.GridTreeView.TreeViewItemType;

namespace Pro.Tests.Shenma
{
    /// <summary>
    /// The Shenma bid client's plan tree menu (暂停计划, 暂停推广单元): the ticked plans or groups, as the page reads
    /// them from its tree, paused on the platform and in the account's database the page reads.
    /// </summary>
    public class PlanGroupPauseTests
    {
        /// <summary>The page's GetSelectedTreeIds (BidKeywordSet.RowUpdatesAndPlanPause): the first list for plans, the second for groups.</summary>
        private static List<long> SelectedTreeIds(TreeViewHelper tree, bool isGroup)
        {
            tree.GetSelectPlans(out List<long> first, out List<long> second, isGroup);
            return isGroup ? second : first;
        }

        /// <summary>
        /// The job KeywordPauseService.RunPauseWithProgress starts under its progress window, run here without the
        /// window: its step for the plans the page hands over, or for the groups.
        /// </summary>
        private static void Pause(DBKey key, List<long> ids, bool groups)
        {
            KeywordPauseService service = new KeywordPauseService();
            typeof(KeywordPauseService).GetField("taskList", BindingFlags.Static | BindingFlags.NonPublic)
                .SetValue(null, CmdManager.CreateTaskCommand(Guid.NewGuid().ToString(), "pause", "pause", (c, p) => { }));
            string step = groups ? "DoModifyGroupOnlineTaskList" : "DoModifyKeywordOnlieTaskList";
            try
            {
                typeof(KeywordPauseService).GetMethod(step, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(service, new object[] { key, ids, PauseStatus.暂停 });
            }
            catch (TargetInvocationException ex)
            {
                throw ex.InnerException;
            }
        }

        [Fact]
        public void TickedPlansAndGroupsArePausedOnThePlatformAndOnThePage()
        {
            long accountId = AccountDownloadTests.NewAccountId();
            DBKey key = BTask.AccountKey(accountId);
            // The platform's groups are the page's plans, its plans the page's groups (推广单元).
            Platform.Put(accountId, new AccountInfo { UserName = "shop" },
                new[] { new GroupInfo { GroupId = 101, Pause = false }, new GroupInfo { GroupId = 102, Pause = false }, new GroupInfo { GroupId = 103, Pause = false } },
                new[] { new PlanInfo { GroupId = 101, PlanId = 201, Paused = false }, new PlanInfo { GroupId = 101, PlanId = 202, Paused = false }, new PlanInfo { GroupId = 102, PlanId = 203, Paused = false } },
                new IdeaInfo[0], new KeywordInfo[0]);
            TreeViewHelper tree = new TreeViewHelper();
            foreach (long planId in new long[] { 101, 102, 103 })
            {
                Assert.True(BPlanBase.Insert(key, new MPlan { PlanId = planId, AccountID = accountId, PlanName = "计划" + planId, Pause = 0 }));
                tree.Nodes.Add(new AccountTreeNode { Id = planId, PlanId = planId, NodeType = TreeViewItemType.Plan, IsCheck = planId != 103 });
            }
            foreach (long[] group in new[] { new long[] { 201, 101 }, new long[] { 202, 101 }, new long[] { 203, 102 } })
            {
                Assert.True(BGroupBase.Insert(key, new MGroup { GroupID = group[0], PlanID = group[1], GroupName = "单元" + group[0], Pause = 0 }));
                AccountTreeNode plan = tree.Nodes.Single(n => n.Id == group[1]);
                plan.Items.Add(new AccountTreeNode { Id = group[0], PlanId = group[1], NodeType = TreeViewItemType.Group, IsCheck = group[0] != 202, ParentItem = plan });
            }

            List<long> plans = SelectedTreeIds(tree, false);
            List<long> groups = SelectedTreeIds(tree, true);
            Assert.Equal(new long[] { 101, 102 }, plans.OrderBy(i => i));
            Assert.Equal(new long[] { 201, 203 }, groups.OrderBy(i => i));
            Pause(key, plans, false);
            Pause(key, groups, true);

            Assert.Equal(new[] { true, true, false }, Group.List(accountId, new long[] { 101, 102, 103 }).Datas.OrderBy(g => g.GroupId).Select(g => g.Pause == true));
            Assert.Equal(new[] { true, false, true }, Plan.List(accountId, new long[] { 201, 202, 203 }, EIdType.planId).Datas.OrderBy(p => p.PlanId).Select(p => p.Paused == true));
            Assert.Equal(new[] { 1, 1, 0 }, BPlanBase.GetList(key).OrderBy(p => p.PlanId).Select(p => p.Pause));
            Assert.Equal(new[] { 1, 0, 1 }, BGroupBase.GetList(key).OrderBy(g => g.GroupID).Select(g => g.Pause));
            // An account id that is no account is refused before the platform is called.
            Assert.Contains("账户ID异常", Assert.ThrowsAny<Exception>(() => Pause(BTask.AccountKey(0), plans, false)).Message);
            Assert.Contains("账户ID异常", Assert.ThrowsAny<Exception>(() => Pause(BTask.AccountKey(0), groups, true)).Message);
        }
    }
}
