using System;
using System.Collections.Generic;
using System.Linq;
using Pro.Bidding.SQLite;
using Pro.BidQH360.Bll.BidData;
using Pro.BidQH360.Client.BidKeyword.Editor;
using Pro.BidQH360.DBFactory;
using Pro.BidQH360.Model.BidData;
using Pro.BidSqlite;
using Xunit;
using static Pro.Bidding.Enum.BidEnum;

namespace Pro.Tests.QH360
{
    [Collection("QH360")]
    public class RulesBackupTests
    {
        [Fact]
        public void ASavedBackupIsFoundListedAndDeleted()
        {
            DBKey key = BidDBFactory.GetBidDBKey(AccountTests.NewAccountId());
            Assert.True(BidDBFactory.InitDataBase(key));
            var backup = new MKRulesBackup { Backupuuid = Guid.NewGuid().ToString("N"), BackupName = "周末", pinyin = "zm", CreateTime = DateTime.Now, UpdateTime = DateTime.Now };

            Assert.True(BKRulesBackupBase.Insert(key, backup));
            Assert.Equal("周末", BKRulesBackup.GetRulesBackup(key, backup.Backupuuid).BackupName);
            Assert.Contains(BKRulesBackup.GetOBCollection(key), b => b.Backupuuid == backup.Backupuuid);

            Assert.True(BKRulesBackup.DeleteRulesBackup(key, backup.Backupuuid));
            Assert.Null(BKRulesBackup.GetRulesBackup(key, backup.Backupuuid));
        }

        /// <summary>
        /// The snapshot window writes its file before the snapshot is stored: the selected keywords' current rules,
        /// read through KeywordRulesBackupHelper.GenRuleByPage with the selection set, as GenerateFile sets it.
        /// </summary>
        [Fact]
        public void ASnapshotFileOfSelectedKeywordsHoldsTheirCurrentRules()
        {
            DBKey key = NewAccountWithThreeRuledKeywords();
            var backup = new MKRulesBackup { Backupuuid = Guid.NewGuid().ToString("N"), BackupName = "周末", pinyin = "zm", CreateTime = DateTime.Now, UpdateTime = DateTime.Now, SelKeywordIds = new List<long> { 31, 32 } };

            List<MKRulesBackupDetail> read = new List<MKRulesBackupDetail>();
            Assert.Equal(2, KeywordRulesBackupHelper.GenRuleByPage(key, backup, read.Add));

            Assert.Equal(new long[] { 31, 32 }, read.Select(d => d.KeywordID).OrderBy(k => k));
            MKRulesBackupDetail rose = read.Single(d => d.KeywordID == 32);
            Assert.Equal((backup.Backupuuid, "玫瑰32", "鲜花", "盆栽"), (rose.Backupuuid, rose.Keyword, rose.PlanName, rose.GroupName));
            Assert.Equal((EDeviceType.PC, 3.2, 0.30, 3), (rose.Device, rose.MaxBid, rose.MinBid, rose.AdRankEnd));
        }

        /// <summary>
        /// 保存 in the snapshot window (BKRulesBackup.InsertRulesBackupDetails) stores the snapshot with the selected
        /// keywords' rules as they were, which its detail list then shows.
        /// </summary>
        [Fact]
        public void ASavedSnapshotKeepsTheSelectedKeywordsRules()
        {
            DBKey key = NewAccountWithThreeRuledKeywords();
            var backup = new MKRulesBackup { Backupuuid = Guid.NewGuid().ToString("N"), BackupName = "周末", pinyin = "zm", Descript = "", CreateTime = DateTime.Now, UpdateTime = DateTime.Now };

            Assert.True(BKRulesBackup.InsertRulesBackupDetails(key, backup, new List<long> { 31, 32 }));

            Assert.Equal("周末", BKRulesBackup.GetRulesBackup(key, backup.Backupuuid).BackupName);
            List<MKRulesBackupDetail> kept = BKRulesBackupDetail.GetDetaillList(key, backup.Backupuuid, new List<long> { 31, 32, 33 });
            Assert.Equal(new long[] { 31, 32 }, kept.Select(d => d.KeywordID).OrderBy(k => k));
            MKRulesBackupDetail rose = kept.Single(d => d.KeywordID == 32);
            Assert.Equal(("玫瑰32", "鲜花", "盆栽"), (rose.Keyword, rose.PlanName, rose.GroupName));
            Assert.Equal((EDeviceType.PC, 3.2, 0.30, EFixedBidType.Stable, 3), (rose.Device, rose.MaxBid, rose.MinBid, rose.MinBidType, rose.AdRankEnd));
        }

        /// <summary>
        /// The cloud copy of a backup is its CSV file, read back on restore: a keyword and bidding hours holding commas
        /// come back as they were.
        /// </summary>
        [Fact]
        public void ABackupFileKeepsTextWithCommas()
        {
            DBKey key = NewAccountWithThreeRuledKeywords();
            Assert.True(BBidKeywordBase.Insert(key, new MBidKeyword { KeywordID = 34, AccountID = 1, PlanID = 21, PlanName = "鲜花,绿植", GroupID = 11, GroupName = "盆栽", Keyword = "玫瑰,红" }));
            Assert.True(BBidKeywordRulesBase.Insert(key, new MBidKeywordRules { KeyWordID = 34, Device = EDeviceType.PC, Ways = EBiddingWays.Once, MaxBid = 3.4, OptHours = "[1,2,3]" }));
            var backup = new MKRulesBackup { Backupuuid = Guid.NewGuid().ToString("N"), BackupName = "周末", pinyin = "zm", Descript = "", CreateTime = DateTime.Now, UpdateTime = DateTime.Now };
            Assert.True(BKRulesBackup.InsertRulesBackupDetails(key, backup, new List<long> { 34 }));

            List<string> files = KeywordRulesBackupHelper.GenerateCsv(key, backup);
            MKRulesBackupDetail read = Assert.Single(KeywordRulesBackupHelper.GetRulsBackupDetails(backup.Backupuuid, System.IO.Path.GetDirectoryName(files[0])));
            Assert.Equal(("玫瑰,红", "鲜花,绿植", "[1,2,3]", 3.4), (read.Keyword, read.PlanName, read.OptHours, read.MaxBid));
        }

        /// <summary>
        /// A new 360 bid database with keywords 31-33 (玫瑰31…), each with a PC rule: lowest bid 0.30 (Stable),
        /// highest bid id / 10, ranks 1-3.
        /// </summary>
        private static DBKey NewAccountWithThreeRuledKeywords()
        {
            long accountId = AccountTests.NewAccountId();
            DBKey key = BidDBFactory.GetBidDBKey(accountId);
            Assert.True(BidDBFactory.InitDataBase(key));
            foreach (long id in new long[] { 31, 32, 33 })
            {
                Assert.True(BBidKeywordBase.Insert(key, new MBidKeyword { KeywordID = id, AccountID = accountId, AccountName = "shop", PlanID = 21, PlanName = "鲜花", GroupID = 11, GroupName = "盆栽", Keyword = "玫瑰" + id }));
                Assert.True(BBidKeywordRulesBase.Insert(key, new MBidKeywordRules { KeyWordID = id, Device = EDeviceType.PC, Ways = EBiddingWays.Once, MinBid = 0.30, MinBidType = EFixedBidType.Stable, MaxBid = id / 10.0, AdRankBegin = 1, AdRankEnd = 3 }));
            }
            return key;
        }
    }
}
