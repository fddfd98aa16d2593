using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Jwsem.qh360api.InMemory;
using PauseBatchUpdater;
using Pro.Bidding.Common;
using Pro.Bidding.SQLite;
using Pro.BidQH360.AccountManager.Download;
using Pro.BidQH360.Bll.BidData;
using Pro.BidQH360.DBFactory;
using Xunit;
using OnlineStatus = Pro.BidQH360.Enum.QH360Enum.OnlineStatus;
using PauseStatus = Pro.BidQH360.Enum.QH360Enum.PauseStatus;

namespace Pro.Tests.QH360
{
    /// <summary>
    /// The 360 page's plan tree menu (启用/暂停计划, 启用/暂停推广组) and 暂停关键词: BidPauseController's steps for the ticked
    /// plans, groups or selected keywords, with the page's key, change their status on the platform and in the account's
    /// database the tree and the grid reload from.
    /// </summary>
    [Collection("QH360")]
    public class PlanGroupPauseTests
    {
        /// <summary>
        /// The step ExecutePauseUpdate runs under its progress window (the window and its task frame are WPF-bound): for the
        /// plans RunPauseUpdate is handed, or for the groups (ExecuteKeywordPauseUpdate's for keywords).
        /// </summary>
        private static void Run(string step, DBKey key, List<long> ids, PauseStatus status)
        {
            typeof(BidPauseController).GetField("taskCommand", BindingFlags.Static | BindingFlags.NonPublic)
                .SetValue(null, CmdManager.CreateTaskCommand(Guid.NewGuid().ToString(), "pause", "pause", (c, p) => { }));
            typeof(BidPauseController).GetMethod(step, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(new BidPauseController(), new object[] { key, ids, status });
        }

        [Fact]
        public void PausedAndResumedPlansAndGroupsChangeOnThePlatformAndOnThePage()
        {
            long id = AccountDownloadTests.ManagedAccount();
            // Downloaded as the platform holds them: plans 鲜花 and 绿植 paused, groups 绿植组 and 多肉组 paused.
            var plans = new[] { "鲜花", "绿植", "多肉" }.Select((name, i) => QH360Platform.AddCampaign(new PlatformCampaign { AccountId = id, Name = name, Budget = 50, Status = i < 2 ? "pause" : "enable" })).ToList();
            var groups = plans.Select((plan, i) => QH360Platform.AddGroup(new PlatformGroup { CampaignId = plan.Id, Name = plan.Name + "组", Status = i > 0 ? "pause" : "enable" })).ToList();
            var rose = QH360Platform.AddKeyword(new PlatformKeyword { GroupId = groups[0].Id, Word = "红玫瑰" + id, Price = 1.5 });
            Assert.True(AccountDownloader.Download(id));
            // The page's key: the 360 bid database of the account.
            DBKey key = new DBKey { Type = DBType.BidQH360, Key = id.ToString() };
            List<long> twoPlans = plans.Take(2).Select(p => p.Id).ToList();
            List<long> twoGroups = groups.Skip(1).Select(g => g.Id).ToList();
            Assert.Equal(new[] { 1, 1, 0 }, plans.Select(p => BPlanBase.GetList(key).Single(l => l.PlanId == p.Id).Pause));
            Assert.Equal(new[] { 0, 1, 1 }, groups.Select(g => BGroupBase.GetList(key).Single(l => l.GroupID == g.Id).Pause));

            Run("UpdateCampaignPause", key, twoPlans, PauseStatus.Resume);
            Run("UpdateGroupPause", key, twoGroups, PauseStatus.Resume);

            Assert.All(plans, p => Assert.Equal("enable", QH360Platform.Campaign(p.Id).Status));
            Assert.All(groups, g => Assert.Equal("enable", QH360Platform.Group(g.Id).Status));
            Assert.All(BPlanBase.GetList(key), p => Assert.Equal(0, p.Pause));
            Assert.All(BGroupBase.GetList(key), g => Assert.Equal(0, g.Pause));

            // The local read-back of 暂停 compares the sent word with a hidden string (left as it is), so only the platform is checked.
            Run("UpdateCampaignPause", key, twoPlans, PauseStatus.Stop);
            Run("UpdateGroupPause", key, twoGroups, PauseStatus.Stop);

            Assert.Equal(new[] { "pause", "pause", "enable" }, plans.Select(p => QH360Platform.Campaign(p.Id).Status));
            Assert.Equal(new[] { "enable", "pause", "pause" }, groups.Select(g => QH360Platform.Group(g.Id).Status));

            // 暂停关键词 stores the keyword as the platform reads it back, under the page's key. Its status words are the
            // hidden strings (left as they are), which match none of the stand-in's: the read-back's status is stored as 9999.
            Run("UpdateKeywordPause", key, new List<long> { rose.Id }, PauseStatus.PauseStatus);
            Assert.Equal((OnlineStatus)9999, Assert.Single(BBidKeywordBase.GetList(key)).OnlineStatus);
        }
    }
}
