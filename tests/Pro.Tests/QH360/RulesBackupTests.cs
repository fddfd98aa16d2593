using System;
using System.Collections.Generic;
using Pro.Bidding.SQLite;
using Pro.BidQH360.Bll.BidData;
using Pro.BidQH360.DBFactory;
using Pro.BidQH360.Model.BidData;
using Pro.BidQH360.Model.BidData.ColumnName;
using Pro.BidSqlite;
using Xunit;

namespace Pro.Tests.QH360
{
    [Collection("QH360")]
    public class RulesBackupTests
    {
        private static void AddKeyword(DBKey key, long id, string word, double maxBid)
        {
            Assert.True(BBidKeywordBase.Insert(key, new MBidKeyword { KeywordID = id, AccountID = 1, PlanID = 2, GroupID = 3, Keyword = word, PlanName = "鲜花" }));
            MBidKeywordRules rule = new MBidKeywordRules().SetDefault();
            rule.KeyWordID = id;
            rule.MaxBid = maxBid;
            rule.AdRankBegin = 2;
            rule.AdRankEnd = 3;
            Assert.True(BBidKeywordRulesBase.Insert(key, rule));
        }

        [Fact]
        public void ABackupKeepsTheRulesAsTheyWereWhenItWasWritten()
        {
            DBKey key = BidDBFactory.GetBidDBKey(AccountTests.NewAccountId());
            Assert.True(BidDBFactory.InitDataBase(key));
            AddKeyword(key, 11, "红玫瑰", 3.5);
            AddKeyword(key, 12, "白玫瑰", 2.0);
            AddKeyword(key, 13, "百合", 1.0);
            var backup = new MKRulesBackup { Backupuuid = Guid.NewGuid().ToString("N"), BackupName = "周末", CreateTime = DateTime.Now, UpdateTime = DateTime.Now };

            Assert.True(BKRulesBackup.InsertRulesBackupDetails(key, backup, new List<long> { 11, 12 }));
            // The live rule changes after the backup was written.
            Assert.True(BBidKeywordRulesBase.Update(key, new MBidKeywordRules { MaxBid = 9 },
                new List<SqlWhere> { new SqlWhere { ColumnName = EBidKeywordRules.KeyWordID.ToString(), Search = SearchSign.Equal, Value = 11L } }));

            Assert.Equal("周末", BKRulesBackup.GetRulesBackup(key, backup.Backupuuid).BackupName);
            Dictionary<long, MKRulesBackupDetail> saved = BKRulesBackupDetail.GetDicByBackupuuid(key, backup.Backupuuid);
            Assert.Equal(new[] { 11L, 12L }, new List<long>(saved.Keys).ToArray());
            Assert.Equal(3.5, saved[11].MaxBid);
            Assert.Equal(2, saved[11].AdRankBegin);
            Assert.Equal("红玫瑰", saved[11].Keyword);
        }
    }
}
