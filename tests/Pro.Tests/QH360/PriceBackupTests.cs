using System;
using System.Collections.Generic;
using Pro.Bidding.SQLite;
using Pro.BidQH360.Bll.BidData;
using Pro.BidQH360.DBFactory;
using Pro.BidQH360.Model.BidData;
using Xunit;

namespace Pro.Tests.QH360
{
    [Collection("QH360")]
    public class PriceBackupTests
    {
        [Fact]
        public void APriceBackupGivesBackThePricesItWasTakenAt()
        {
            DBKey key = BidDBFactory.GetBidDBKey(AccountTests.NewAccountId());
            Assert.True(BidDBFactory.InitDataBase(key));
            Assert.True(BBidKeywordBase.Insert(key, new MBidKeyword { KeywordID = 7, Keyword = "玫瑰", PCPrice = 1.5, MobilePrice = 2.0 }));
            var backup = new MKPriceBackup { Backupuuid = Guid.NewGuid().ToString("N"), BackupName = "早上", CreateTime = DateTime.Now, UpdateTime = DateTime.Now };

            // Written as the client writes a price backup: the header, then the keywords' current prices.
            Assert.True(BKPriceBackup.Insert(key, backup));
            Assert.True(BKPriceBackupDetailBase.Insert(key, BKPriceBackup.GetTempBackupDetails(key, backup, new List<long> { 7 })));
            // Bidding moves the price afterwards.
            Assert.True(BBidKeywordBase.Update(key, new MBidKeyword { KeywordID = 7, PCPrice = 3.2 }));
            Assert.Equal(3.2, Assert.Single(BBidKeywordBase.GetList(key)).PCPrice);

            // The restore reads the backup's keywords, then their backed-up prices.
            Assert.Equal(new List<long> { 7 }, BKPriceBackupDetail.GetDetaill(key, backup.Backupuuid));
            MKPriceBackupDetail kept = BKPriceBackupDetail.GetDetaillDic(key, backup.Backupuuid, new List<long> { 7 })[7];
            Assert.Equal(1.5, kept.PCPrice);
            Assert.Equal(2.0, kept.MBPrice);
        }
    }
}
