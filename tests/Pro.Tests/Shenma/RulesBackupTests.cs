using System;
using System.Collections.Generic;
using System.Linq;
using Pro.Bidding.SQLite;
using Pro.BidShenma.Bll.BidData;
using Pro.BidShenma.Bll.BidTask;
using Pro.BidShenma.Client.BidKeyword.Editor;
using Pro.BidShenma.Model.BidData;
using Pro.BidShenma.Model.BidData.ColumnName;
using Pro.BidSqlite;
using Xunit;
using static Pro.Bidding.Enum.BidEnum;

namespace Pro.Tests.Shenma
{
    /// <summary>
    /// The keyword-rule backup of the Shenma bid client: the backup window writes the selected keywords'
    /// rules (BKRulesBackup.InsertRulesBackupDetails) and the restore reads them back from the backup.
    /// </summary>
    public class RulesBackupTests
    {
        [Fact]
        public void ABackupKeepsTheRulesAsTheyWereAndGoesWithItsRulesWhenDeleted()
        {
            long accountId = AccountDownloadTests.NewAccountId();
            DBKey key = BTask.AccountKey(accountId);
            Assert.True(BBidKeywordBase.Insert(key, new MBidKeyword { KeywordID = 31, AccountID = accountId, AccountName = "shop", PlanID = 21, PlanName = "plan", GroupID = 11, GroupName = "group", Keyword = "玫瑰" }));
            Assert.True(BBidKeywordRulesBase.Insert(key, new MBidKeywordRules
            {
                KeyWordID = 31, Device = EDeviceType.PC, Ways = EBiddingWays.Once, MinBid = 0.30, MaxBid = 1.80, AdRankBegin = 1, AdRankEnd = 2
            }));
            DateTime now = new DateTime(2026, 12, 13, 10, 0, 0);
            MKRulesBackup backup = new MKRulesBackup { Backupuuid = Guid.NewGuid().ToString("N"), BackupName = "before", pinyin = "before", Descript = "", CreateTime = now, UpdateTime = now };

            Assert.True(BKRulesBackup.InsertRulesBackupDetails(key, backup, new List<long> { 31 }));
            // The live rule changes after the backup; the backup keeps the old one.
            Assert.True(BBidKeywordRulesBase.Update(key, new MBidKeywordRules { MaxBid = 5.00 }, new List<SqlWhere> { new SqlWhere { ColumnName = EBidKeywordRules.KeyWordID.ToString(), Search = SearchSign.Equal, Value = 31L } }));

            Assert.Equal("before", BKRulesBackup.GetRulesBackup(key, backup.Backupuuid).BackupName);
            MKRulesBackupDetail kept = Assert.Single(BKRulesBackupDetail.GetDetaillList(key, backup.Backupuuid, new List<long> { 31 }));
            Assert.Equal(("玫瑰", "plan", "group"), (kept.Keyword, kept.PlanName, kept.GroupName));
            Assert.Equal((EDeviceType.PC, 1.80, 0.30, 2), (kept.Device, kept.MaxBid, kept.MinBid, kept.AdRankEnd));

            Assert.True(BKRulesBackup.DeleteRulesBackup(key, backup.Backupuuid));
            Assert.Null(BKRulesBackup.GetRulesBackup(key, backup.Backupuuid));
            Assert.Empty(BKRulesBackupDetail.GetDetaillList(key, backup.Backupuuid, new List<long> { 31 }));
        }

        [Fact]
        public void AStoredBackupIsReadPageByPageWithEachRuleOnce()
        {
            long accountId = AccountDownloadTests.NewAccountId();
            DBKey key = BTask.AccountKey(accountId);
            foreach (long id in new long[] { 31, 32, 33 })
            {
                Assert.True(BBidKeywordBase.Insert(key, new MBidKeyword { KeywordID = id, AccountID = accountId, PlanID = 21, GroupID = 11, Keyword = "词" + id }));
                Assert.True(BBidKeywordRulesBase.Insert(key, new MBidKeywordRules { KeyWordID = id, Device = EDeviceType.PC, Ways = EBiddingWays.Once, MaxBid = 1.0 }));
            }
            MKRulesBackup backup = new MKRulesBackup { Backupuuid = Guid.NewGuid().ToString("N"), BackupName = "paged", pinyin = "paged", Descript = "", CreateTime = DateTime.Now, UpdateTime = DateTime.Now };
            Assert.True(BKRulesBackup.InsertRulesBackupDetails(key, backup, new List<long> { 31, 32, 33 }));

            List<long> read = new List<long>();
            int count = KeywordRulesBackupHelper.GenRuleByPage(key, backup, d => read.Add(d.KeywordID), 1);
            Assert.Equal(3, count);
            Assert.Equal(new long[] { 31, 32, 33 }, read.OrderBy(i => i));
        }

        /// <summary>
        /// The cloud copy of a backup is its CSV file, read back on restore: its rules come back, a keyword holding a comma too.
        /// </summary>
        [Fact]
        public void ABackupFileIsReadBackWithItsRules()
        {
            long accountId = AccountDownloadTests.NewAccountId();
            DBKey key = BTask.AccountKey(accountId);
            Assert.True(BBidKeywordBase.Insert(key, new MBidKeyword { KeywordID = 31, AccountID = accountId, PlanID = 21, PlanName = "plan", GroupID = 11, Keyword = "玫瑰,红" }));
            Assert.True(BBidKeywordRulesBase.Insert(key, new MBidKeywordRules { KeyWordID = 31, Device = EDeviceType.PC, Ways = EBiddingWays.Once, MaxBid = 1.8 }));
            MKRulesBackup backup = new MKRulesBackup { Backupuuid = Guid.NewGuid().ToString("N"), BackupName = "file", pinyin = "file", Descript = "", CreateTime = DateTime.Now, UpdateTime = DateTime.Now };
            Assert.True(BKRulesBackup.InsertRulesBackupDetails(key, backup, new List<long> { 31 }));

            List<string> files = KeywordRulesBackupHelper.GenerateCsv(key, backup);
            MKRulesBackupDetail read = Assert.Single(KeywordRulesBackupHelper.GetRulsBackupDetails(backup.Backupuuid, System.IO.Path.GetDirectoryName(files[0])));
            Assert.Equal(("玫瑰,红", "plan", 1.8), (read.Keyword, read.PlanName, read.MaxBid));
        }

        [Fact]
        public void TheBackupDetailGridListsTheStoredRules()
        {
            long accountId = AccountDownloadTests.NewAccountId();
            DBKey key = BTask.AccountKey(accountId);
            Assert.True(BBidKeywordBase.Insert(key, new MBidKeyword { KeywordID = 31, AccountID = accountId, PlanID = 21, GroupID = 11, Keyword = "玫瑰" }));
            Assert.True(BBidKeywordRulesBase.Insert(key, new MBidKeywordRules { KeyWordID = 31, Device = EDeviceType.PC, Ways = EBiddingWays.Once, MaxBid = 1.0 }));
            MKRulesBackup backup = new MKRulesBackup { Backupuuid = Guid.NewGuid().ToString("N"), BackupName = "grid", pinyin = "grid", Descript = "", CreateTime = DateTime.Now, UpdateTime = DateTime.Now };
            Assert.True(BKRulesBackup.InsertRulesBackupDetails(key, backup, new List<long> { 31 }));

            // The detail window loads its grid index in the background, then asks for the shown page.
            using var loaded = new System.Threading.ManualResetEventSlim();
            BKRulesBackupDetail.GridUpdateSrcoll = loaded.Set;
            try
            {
                BKRulesBackupDetail.AsyncGetBindingDataIndex(key, backup.Backupuuid, new List<SqlWhere>(), null, null);
                Assert.True(loaded.Wait(TimeSpan.FromSeconds(10)));
            }
            finally { BKRulesBackupDetail.GridUpdateSrcoll = null; }
            MKRulesBackupDetail shown = Assert.IsType<MKRulesBackupDetail>(Assert.Single(BKRulesBackupDetail.LoadDataByPost(0, 1)));
            Assert.Equal("玫瑰", shown.Keyword);
        }
    }
}
