using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Jwsem.MainSDK.V2.MyModels.File;
using Pro.Bidding;
using Pro.Bidding.SQLite;
using Pro.BidShenma.AccountManager.Backup;
using Pro.BidShenma.BidManager.Enum;
using Pro.BidShenma.Bll.BidData;
using Pro.BidShenma.Bll.BidTask;
using Pro.BidShenma.Client.BidKeyword.Editor;
using Pro.BidShenma.Dal.BidData;
using Pro.BidShenma.Model.BidData;
using Pro.BidShenma.Model.BidData.ColumnName;
using Pro.BidSqlite;
using Xunit;

namespace Pro.Tests.Shenma
{
    /// <summary>
    /// The bid client's keyword price backup (history prices): a backup is written to its backup file
    /// and restored from that file into the local store of an account that no longer holds it.
    /// </summary>
    public class PriceBackupTests
    {
        [Fact]
        public void APriceBackupWrittenToItsFileIsRestoredWithItsPrices()
        {
            long accountId = AccountDownloadTests.NewAccountId();
            DBKey key = BTask.AccountKey(accountId);
            Assert.True(BBidKeywordBase.Insert(key, new MBidKeyword { KeywordID = 31, AccountID = accountId, PlanID = 21, GroupID = 11, Keyword = "玫瑰", MobilePrice = 1.25 }));
            Assert.True(BBidKeywordBase.Insert(key, new MBidKeyword { KeywordID = 32, AccountID = accountId, PlanID = 21, GroupID = 11, Keyword = "百合", MobilePrice = 0.80 }));
            DateTime made = new DateTime(2026, 3, 1, 9, 30, 0);
            MKPriceBackup backup = new MKPriceBackup { Backupuuid = Guid.NewGuid().ToString("N"), BackupName = "早上", Descript = "before the sale", CreateTime = made, UpdateTime = made };
            Assert.True(BKPriceBackupBase.Insert(key, backup));
            Assert.True(BKPriceBackupDetailBase.Insert(key, BKPriceBackup.GetTempBackupDetails(key, backup, new List<long> { 31, 32 })));

            List<string> files = KeywordPriceBackupHelper.GenerateCsv(key, backup);
            Assert.Equal(2, files.Count);
            Assert.True(BKPriceBackup.DeletePriceBackup(key, backup.Backupuuid));
            Assert.Empty(BKPriceBackupDetail.GetDetaill(key, backup.Backupuuid));

            CheckBackupParameter<MKPriceBackupDetail> download = new CheckBackupParameter<MKPriceBackupDetail>
            {
                Backupuuid = backup.Backupuuid,
                YunType = KeywordPriceBackupHelper.YunType,
                TempDir = Path.GetDirectoryName(files[0]),
                FSoftDataItem = new FileSoftData_ItemRsp { fid = backup.Backupuuid, dc = backup.BackupName, cdd = made }
            };
            KeywordPriceBackupHelper.GenerateItemsFromCsv(download);
            Assert.True(KeywordPriceBackupHelper.UpdateDataBase(key, download));

            Dictionary<long, MKPriceBackupDetail> restored = BKPriceBackupDetail.GetDetaillDic(key, backup.Backupuuid, new List<long> { 31, 32 });
            Assert.Equal(1.25, restored[31].MBPrice);
            Assert.Equal(0.80, restored[32].MBPrice);
            MKPriceBackup header = BKPriceBackup.GetList(key).Single(b => b.Backupuuid == backup.Backupuuid);
            Assert.Equal("早上", header.BackupName);
            Assert.Equal("before the sale", header.Descript);
            Assert.Equal(EBackupStatus.同步, header.BackupStatus);
        }

        [Fact]
        public void ABackupsTempDetailsAreTheChosenKeywordsCurrentPrices()
        {
            long accountId = AccountDownloadTests.NewAccountId();
            DBKey key = BTask.AccountKey(accountId);
            Assert.True(BBidKeywordBase.Insert(key, new MBidKeyword { KeywordID = 31, AccountID = accountId, PlanID = 21, GroupID = 11, Keyword = "玫瑰", MobilePrice = 1.25 }));
            Assert.True(BBidKeywordBase.Insert(key, new MBidKeyword { KeywordID = 32, AccountID = accountId, PlanID = 21, GroupID = 11, Keyword = "百合", MobilePrice = 0.80 }));
            DateTime made = new DateTime(2026, 3, 1, 9, 30, 0);
            MKPriceBackup backup = new MKPriceBackup { Backupuuid = Guid.NewGuid().ToString("N"), BackupName = "早上", CreateTime = made, UpdateTime = made };

            List<MKPriceBackupDetail> details = new DKPriceBackup().GetTempDetail(ManagerConnection.GetSQLiteConnection(key), backup,
                new List<SqlWhere> { new SqlWhere { ColumnName = EBidKeyword.KeywordID.ToString(), Search = SearchSign.In, Value = new long[] { 31 } } });

            MKPriceBackupDetail detail = Assert.Single(details);
            Assert.Equal(backup.Backupuuid, detail.Backupuuid);
            Assert.Equal("玫瑰", detail.Keyword);
            Assert.Equal(1.25, detail.MBPrice);
            Assert.Equal(made, detail.CreateTime);
        }
    }
}
