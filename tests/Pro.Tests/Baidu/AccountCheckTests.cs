using System;
using System.Collections.Generic;
using Pro.API.Baidu.Model;
using Pro.Bidding.SQLite;
using Pro.GallaLor.Bll;
using Pro.GallaLor.Common;
using Pro.GallaLor.Logic;
using Pro.ProjectInterfaces;
using StandIns.Baidu;
using Xunit;

namespace Pro.Tests.Baidu
{
    /// <summary>
    /// The account health check (003): the account is downloaded from the Baidu platform stand-in into its
    /// local check database, then the plan, unit and account checks report their counts and figures.
    /// </summary>
    [Collection("AccountCheck")]
    public class AccountCheckTests : IDisposable
    {
        private readonly List<ISettingItem> accounts = new List<ISettingItem>();

        private ISettingItem Account(string name, long userId)
        {
            var item = new ISettingItem { AccountID = userId.ToString(), AccountName = name, AccountPassword = "pw", AccountUuid = Guid.NewGuid().ToString("N") };
            BaiduAdPlatform.AddAccount(name, "pw", new MAccountInfo { userId = userId, balance = 500, budget = 100, openDomains = new[] { "shop.example" } });
            accounts.Add(item);
            return item;
        }

        public void Dispose()
        {
            foreach (var item in accounts)
            {
                ManagerConnection.DeleteDataBase(new DBKey { Type = DBType.Physical, Key = item.AccountID });
                MyClass.RemoveSettingItem(item);
            }
        }

        private static bool Download(ISettingItem item)
        {
            MyClass.AddSettingItem(item);
            MyClass.SetCurrentItem(item.AccountUuid);
            BAccountReportBothDown down = LCenter.BothDown;
            return LCenter.DataLogic.DownlLoadData(down)
                && LCenter.DataLogic.DownloadAccountReport(down, DateTime.Now.AddDays(-7), DateTime.Now.AddDays(-1))
                && LCenter.DataLogic.DownloadPlanReport(down, DateTime.Now.AddDays(-7), DateTime.Now.AddDays(-1));
        }

        private static void Report(string user, int device, int daysAgo, double cost, double impression)
        {
            BaiduAdPlatform.AddReportRow(user, new BaiduReportRow
            {
                ReportType = 2, Device = device, Date = DateTime.Today.AddDays(-daysAgo), Id = 1,
                Kpis = { ["cost"] = cost, ["impression"] = impression, ["click"] = 1 }
            });
        }

        [Fact]
        public void CheckCountsProblemsAndFiguresOfTheDownloadedAccount()
        {
            const string user = "check-user";
            var item = Account(user, 8001);
            BaiduAdPlatform.Add(user, new MCampaignInfo { campaignId = 101, campaignName = "ok", status = 21 });
            BaiduAdPlatform.Add(user, new MCampaignInfo { campaignId = 102, campaignName = "paused", status = 22, pause = true });
            BaiduAdPlatform.Add(user, new MCampaignInfo
            {
                campaignId = 103, campaignName = "no budget", status = 24,
                budgetOfflineTime = new List<OfflineTimeType> { new OfflineTimeType { flag = 1, time = DateTime.Today.AddDays(-2) } }
            });
            BaiduAdPlatform.Add(user, new MAdgroupInfo { adgroupId = 201, campaignId = 101, adgroupName = "full" });
            BaiduAdPlatform.Add(user, new MAdgroupInfo { adgroupId = 202, campaignId = 102, adgroupName = "no words" });
            for (int i = 0; i < 5; i++) BaiduAdPlatform.Add(user, new MKeywordInfo { keywordId = 300 + i, adgroupId = 201, keyword = "w" + i });
            BaiduAdPlatform.Add(user, new MCreativeInfo { creativeId = 401, adgroupId = 201, title = "a" });
            BaiduAdPlatform.Add(user, new MCreativeInfo { creativeId = 402, adgroupId = 201, title = "b" });
            BaiduAdPlatform.Add(user, new MCreativeInfo { creativeId = 403, adgroupId = 202, title = "c" });
            Report(user, 0, 3, 10, 100);
            Report(user, 0, 2, 30, 300);
            Report(user, 1, 3, 4, 60);
            Report(user, 1, 2, 6, 200);

            Assert.True(Download(item));

            var plans = new Dictionary<Pro.GallaLor.MyEnum.EPhysicalItem, PlanDataChangedArgs>();
            PlanLogic planLogic = LCenter.PlanLogic;
            planLogic.Event_DataChanged += (s, e) => plans[e.Type] = e;
            planLogic.StartPhysical();
            Assert.Equal(3, plans[Pro.GallaLor.MyEnum.EPhysicalItem.PlanEmpty].SumPlans);
            Assert.Equal(1, plans[Pro.GallaLor.MyEnum.EPhysicalItem.PlanEmpty].SumEmpty);
            Assert.Equal(1, plans[Pro.GallaLor.MyEnum.EPhysicalItem.PlanPause].SumPause);
            Assert.Equal(1, plans[Pro.GallaLor.MyEnum.EPhysicalItem.PlanLessBudget].SumLessBudget);
            Assert.Equal(1, plans[Pro.GallaLor.MyEnum.EPhysicalItem.PlanOffline].SumOffline);

            var groups = new List<GroupDataChangedArgs>();
            GroupLogic groupLogic = LCenter.GroupLogic;
            groupLogic.Event_DataChanged += (s, e) => groups.Add(e);
            groupLogic.StartPhysical();
            var empty = groups.Find(g => g.Type == Pro.GallaLor.MyEnum.EPhysicalItem.GroupEmpty);
            Assert.Equal(2, empty.SumGroups);
            Assert.Equal(1, empty.SumEmptyByKeyword);

            var figures = new List<AccountDataChangedArgs>();
            AccountLogic accountLogic = LCenter.AccountLogic;
            accountLogic.Event_DataChanged += (s, e) => figures.Add(e);
            accountLogic.StartPhysical();
            var cost = figures.Find(f => f.Type == Pro.GallaLor.MyEnum.EPhysicalItem.Cost);
            Assert.Equal(20, cost.AvgCost);
            Assert.Equal(30, cost.MaxCost);
            var pc = figures.Find(f => f.Type == Pro.GallaLor.MyEnum.EPhysicalItem.PCImpression);
            Assert.Equal(400, pc.SumImpression);
            Assert.Equal(260, pc.SumImpression_PC);
        }

        private static void ObjectReport(string user, int type, long id, long[] related, int daysAgo, double impression, double click)
        {
            BaiduAdPlatform.AddReportRow(user, new BaiduReportRow
            {
                ReportType = type, Device = 0, Date = DateTime.Today.AddDays(-daysAgo), Id = id, RelatedIds = related,
                Kpis = { ["impression"] = impression, ["click"] = click }
            });
        }

        [Fact]
        public void RepeatCheckCountsDuplicatedGroupNames()
        {
            const string user = "repeat-user";
            var item = Account(user, 8004);
            BaiduAdPlatform.Add(user, new MCampaignInfo { campaignId = 111, campaignName = "p1", status = 21 });
            BaiduAdPlatform.Add(user, new MCampaignInfo { campaignId = 112, campaignName = "p2", status = 21 });
            BaiduAdPlatform.Add(user, new MAdgroupInfo { adgroupId = 211, campaignId = 111, adgroupName = "same" });
            BaiduAdPlatform.Add(user, new MAdgroupInfo { adgroupId = 212, campaignId = 112, adgroupName = "same" });
            BaiduAdPlatform.Add(user, new MAdgroupInfo { adgroupId = 213, campaignId = 112, adgroupName = "other" });
            Assert.True(Download(item));

            var groups = new List<GroupDataChangedArgs>();
            GroupLogic groupLogic = LCenter.GroupLogic;
            groupLogic.Event_DataChanged += (s, e) => groups.Add(e);
            groupLogic.StartPhysical();
            var repeat = groups.Find(g => g.Type == Pro.GallaLor.MyEnum.EPhysicalItem.GroupRepeat);
            Assert.Equal(3, repeat.SumGroups);
            Assert.Equal(1, repeat.SumRepeatGroup);
            Assert.Equal(2, groupLogic.GetListReportGroup().Count);
        }

        [Fact]
        public void NoClickChecksLeaveOutPlansAndGroupsWithClicksOnAnotherDay()
        {
            const string user = "noclick-user";
            var item = Account(user, 8005);
            BaiduAdPlatform.Add(user, new MCampaignInfo { campaignId = 121, campaignName = "clicked", status = 21 });
            BaiduAdPlatform.Add(user, new MCampaignInfo { campaignId = 122, campaignName = "unclicked", status = 21 });
            BaiduAdPlatform.Add(user, new MAdgroupInfo { adgroupId = 221, campaignId = 121, adgroupName = "clicked" });
            BaiduAdPlatform.Add(user, new MAdgroupInfo { adgroupId = 222, campaignId = 122, adgroupName = "unclicked" });
            foreach (var (type, clicked, unclicked) in new[] { (10, 121L, 122L), (11, 221L, 222L) })
            {
                long[] related1 = type == 11 ? new[] { 121L } : null, related2 = type == 11 ? new[] { 122L } : null;
                ObjectReport(user, type, clicked, related1, 3, 100, 5);
                ObjectReport(user, type, clicked, related1, 2, 50, 0);
                ObjectReport(user, type, unclicked, related2, 3, 80, 0);
            }
            Assert.True(Download(item));
            Assert.True(LCenter.DataLogic.DownloadGroupReport(LCenter.BothDown, DateTime.Now.AddDays(-7), DateTime.Now.AddDays(-1)));

            var plans = new Dictionary<Pro.GallaLor.MyEnum.EPhysicalItem, PlanDataChangedArgs>();
            PlanLogic planLogic = LCenter.PlanLogic;
            planLogic.Event_DataChanged += (s, e) => plans[e.Type] = e;
            planLogic.StartPhysical();
            Assert.Equal(1, plans[Pro.GallaLor.MyEnum.EPhysicalItem.PlanNoClick].SumNoClick);
            Assert.Equal(new long[] { 122 }, planLogic.GetListNoClickPlan().ConvertAll(p => p.PlanID));

            var groups = new List<GroupDataChangedArgs>();
            GroupLogic groupLogic = LCenter.GroupLogic;
            groupLogic.Event_DataChanged += (s, e) => groups.Add(e);
            groupLogic.StartPhysical();
            Assert.Equal(1, groups.Find(g => g.Type == Pro.GallaLor.MyEnum.EPhysicalItem.GroupNoClick).SumNoClick);
            Assert.Equal(new long[] { 222 }, groupLogic.GetListNoClickGroup().ConvertAll(g => g.GroupID));
        }

        [Fact]
        public void EmptyAccountGivesNoProblemsAndZeroFigures()
        {
            var item = Account("empty-user", 8002);
            Assert.True(Download(item));

            var plans = new List<PlanDataChangedArgs>();
            PlanLogic planLogic = LCenter.PlanLogic;
            planLogic.Event_DataChanged += (s, e) => plans.Add(e);
            planLogic.StartPhysical();
            Assert.Equal(6, plans.Count);
            Assert.All(plans, p => Assert.Equal(0, p.SumPlans + p.SumEmpty + p.SumPause + p.SumLessBudget + p.SumOffline + p.SumNoImpression + p.SumNoClick));

            var figures = new List<AccountDataChangedArgs>();
            AccountLogic accountLogic = LCenter.AccountLogic;
            accountLogic.Event_DataChanged += (s, e) => figures.Add(e);
            accountLogic.StartPhysical();
            var cost = figures.Find(f => f.Type == Pro.GallaLor.MyEnum.EPhysicalItem.Cost);
            Assert.Equal(0, cost.AvgCost);
            Assert.Equal(0, cost.MaxCost);
        }

        [Fact]
        public void DownloadFailsForAnAccountThePlatformRefuses()
        {
            var item = new ISettingItem { AccountID = "8003", AccountName = "unknown-user", AccountPassword = "pw", AccountUuid = Guid.NewGuid().ToString("N") };
            accounts.Add(item);
            Assert.False(Download(item));
        }
    }
}
