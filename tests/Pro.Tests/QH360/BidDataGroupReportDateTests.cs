using System;
using System.Collections.Generic;
using System.Linq;
using Jwsem.qh360api.InMemory;
using Pro.Bidding.SQLite;
using Pro.BidQH360.AccountManager.Download;
using Pro.BidQH360.AccountManager.Report.Model;
using Pro.BidQH360.Bll.BidData;
using Pro.BidQH360.DBFactory;
using Pro.BidQH360.Model.BidData;
using Xunit;

namespace Pro.Tests.QH360
{
    /// <summary>
    /// The 360 bidding library's data steps: deleting a rules backup, the groups of plans, and the
    /// report days still to download.
    /// </summary>
    [Collection("QH360")]
    public class BidDataGroupReportDateTests
    {
        [Fact]
        public void DeletingARulesBackupRemovesItsKeywordRows()
        {
            DBKey key = BidDBFactory.GetBidDBKey(AccountTests.NewAccountId());
            Assert.True(BidDBFactory.InitDataBase(key));
            var backup = new MKRulesBackup { Backupuuid = Guid.NewGuid().ToString("N"), BackupName = "周末", pinyin = "zm", CreateTime = DateTime.Now, UpdateTime = DateTime.Now };
            Assert.True(BKRulesBackupBase.Insert(key, backup));
            Assert.True(BKRulesBackupDetailBase.Insert(key, new List<MKRulesBackupDetail>
            {
                new MKRulesBackupDetail { Backupuuid = backup.Backupuuid, KeywordID = 11, Keyword = "红玫瑰" },
                new MKRulesBackupDetail { Backupuuid = backup.Backupuuid, KeywordID = 12, Keyword = "白玫瑰" },
            }));
            Assert.Equal(2, BKRulesBackupDetail.GetDetaillList(key, backup.Backupuuid, msort: null).Count);

            Assert.True(BKRulesBackup.DeleteRulesBackup(key, backup.Backupuuid));

            Assert.Empty(BKRulesBackupDetail.GetDetaillList(key, backup.Backupuuid, msort: null));
        }

        [Fact]
        public void GroupsOfPlansComeBackWithAllTheirFields()
        {
            long id = AccountDownloadTests.ManagedAccount();
            var plan = QH360Platform.AddCampaign(new PlatformCampaign { AccountId = id, Name = "鲜花", Budget = 50 });
            var group = QH360Platform.AddGroup(new PlatformGroup { CampaignId = plan.Id, Name = "玫瑰", Price = 1.2 });
            Assert.True(AccountDownloader.Download(id));
            DBKey key = BidDBFactory.GetBidDBKey(id);

            MGroup found = Assert.Single(BGroup.GetListByPlanIds(key, new List<string> { plan.Id.ToString() }));

            Assert.Equal(group.Id, found.GroupID);
            Assert.Equal(plan.Id, found.PlanID);
            Assert.Equal("玫瑰", found.GroupName);
        }

        [Fact]
        public void OnlyTheMissingDayAcrossAMonthEndIsToDownload()
        {
            // Downloaded earlier: 30 and 31 January, then 2 and 3 February.
            var downloaded = new[] { new DateTime(2018, 1, 30), new DateTime(2018, 1, 31), new DateTime(2018, 2, 2), new DateTime(2018, 2, 3) }
                .Select(d => new MKeywordDayReportDownloadedDate { ReportDate = d }).ToList();

            Assert.True(BKeywordDayReportDownloadedDate.NeedDownload(new TimeSlot(new DateTime(2018, 1, 30), new DateTime(2018, 2, 3)), downloaded, out List<TimeSlot> slots));

            TimeSlot missing = Assert.Single(slots);
            Assert.Equal(new DateTime(2018, 2, 1), missing.StartTime.Date);
            Assert.Equal(new DateTime(2018, 2, 1), missing.EndTime.Date);
        }
    }
}
