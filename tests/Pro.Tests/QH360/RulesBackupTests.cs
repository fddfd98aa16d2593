using System;
using Pro.Bidding.SQLite;
using Pro.BidQH360.Bll.BidData;
using Pro.BidQH360.DBFactory;
using Pro.BidQH360.Model.BidData;
using Pro.BidSqlite;
using Xunit;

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
    }
}
