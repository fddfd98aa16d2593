using System;
using System.Collections.Generic;
using System.Linq;
using Pro.Bidding.SQLite;
using Pro.BidQH360.Bll.BidData;
using Pro.BidQH360.DBFactory;
using Pro.BidQH360.Model.BidData;
using Xunit;

namespace Pro.Tests.QH360
{
    /// <summary>
    /// Updates of rows the 360 client stored itself reach the database (the 360 data layer).
    /// </summary>
    [Collection("QH360")]
    public class StoredRowUpdateTests
    {
        /// <summary>
        /// The keyword report sync (KeywordReportSyncService.ApplyReportStatistics) writes each keyword's report
        /// figures, the order count among them, with BBidKeywordBase.Update.
        /// </summary>
        [Fact]
        public void AKeywordsReportFiguresWithItsOrderCountAreSaved()
        {
            long accountId = AccountTests.NewAccountId();
            DBKey key = BidDBFactory.GetBidDBKey(accountId);
            Assert.True(BidDBFactory.InitDataBase(key));
            Assert.True(BBidKeywordBase.Insert(key, new MBidKeyword { KeywordID = 7, AccountID = accountId, Keyword = "鲜花" }));

            Assert.True(BBidKeywordBase.Update(key, new List<MBidKeyword> { new MBidKeyword { KeywordID = 7, RClick = 40, Cart = 3, Order = 2 } }));

            MBidKeyword stored = BBidKeyword.GetList(key, new List<long> { 7 }).Single();
            Assert.Equal(40, stored.RClick);
            Assert.Equal(2, stored.Order);
        }

        /// <summary>
        /// A rules backup taken again from the cloud rewrites the rows of keywords it already holds
        /// (KeywordRulesBackupHelper: BKRulesBackupDetail.Update of those rows).
        /// </summary>
        [Fact]
        public void ABackedUpRuleRewrittenFromTheCloudKeepsTheNewValues()
        {
            DBKey key = BidDBFactory.GetBidDBKey(AccountTests.NewAccountId());
            Assert.True(BidDBFactory.InitDataBase(key));
            string uuid = Guid.NewGuid().ToString("N");
            Assert.True(BKRulesBackupDetailBase.Insert(key, new List<MKRulesBackupDetail>
            {
                new MKRulesBackupDetail { Backupuuid = uuid, KeywordID = 5, Keyword = "玫瑰", MaxBid = 2.5, CreateTime = DateTime.Now, UpdateTime = DateTime.Now },
                new MKRulesBackupDetail { Backupuuid = uuid, KeywordID = 6, Keyword = "百合", MaxBid = 2.5, CreateTime = DateTime.Now, UpdateTime = DateTime.Now },
            }));

            Assert.True(BKRulesBackupDetail.Update(key, new List<MKRulesBackupDetail> { new MKRulesBackupDetail { Backupuuid = uuid, KeywordID = 5, Keyword = "玫瑰", MaxBid = 4.0 } }));

            List<MKRulesBackupDetail> rows = BKRulesBackupDetailBase.GetList(key).Where(r => r.Backupuuid == uuid).ToList();
            Assert.Equal(4.0, rows.Single(r => r.KeywordID == 5).MaxBid);
            Assert.Equal(2.5, rows.Single(r => r.KeywordID == 6).MaxBid);
        }
    }
}
