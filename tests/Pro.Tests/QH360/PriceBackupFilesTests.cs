using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Jwsem.MainSDK.V2.MyModels.File;
using Pro.Bidding.SQLite;
using Pro.BidQH360.AccountManager.Backup;
using Pro.BidQH360.Bll.BidData;
using Pro.BidQH360.Client.BidKeyword.Editor;
using Pro.BidQH360.DBFactory;
using Pro.BidQH360.Model.BidData;
using PriceRatioType = Pro.BidQH360.Enum.QH360Enum.PriceRatioType;
using Xunit;

namespace Pro.Tests.QH360
{
    /// <summary>
    /// The 360 bid client's keyword price backup: a backup is written to its backup files and restored from them
    /// into the local store of an account that no longer holds it.
    /// </summary>
    [Collection("QH360")]
    public class PriceBackupFilesTests
    {
        [Fact]
        public void APriceBackupWrittenToItsFilesIsRestoredWithItsPrices()
        {
            long accountId = AccountTests.NewAccountId();
            DBKey key = BidDBFactory.GetBidDBKey(accountId);
            Assert.True(BidDBFactory.InitDataBase(key));
            Assert.True(BBidKeywordBase.Insert(key, new MBidKeyword { KeywordID = 31, AccountID = accountId, PlanID = 21, GroupID = 11, Keyword = "玫瑰,红", PCPrice = 1.5, MobilePrice = 1.25, PriceRatioType = PriceRatioType.Mobile, PriceRatio = 1.2 }));
            Assert.True(BBidKeywordBase.Insert(key, new MBidKeyword { KeywordID = 32, AccountID = accountId, PlanID = 21, GroupID = 11, Keyword = "百合", PCPrice = 0.9, MobilePrice = 0.80, PriceRatioType = PriceRatioType.PC, PriceRatio = 0.8 }));
            DateTime made = new DateTime(2026, 3, 1, 9, 30, 0);
            MKPriceBackup backup = new MKPriceBackup { Backupuuid = Guid.NewGuid().ToString("N"), BackupName = "早上", Descript = string.Empty, CreateTime = made, UpdateTime = made };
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
            Assert.Equal(("玫瑰,红", 1.5), (restored[31].Keyword, restored[31].PCPrice));
            Assert.Equal(0.80, restored[32].MBPrice);
            // A ratio type is written to the file by its enum name and comes back as that type.
            Assert.Equal(PriceRatioType.Mobile, restored[31].PriceRatioType);
            Assert.Equal(PriceRatioType.PC, restored[32].PriceRatioType);
            Assert.Equal("早上", BKPriceBackup.GetList(key).Single(b => b.Backupuuid == backup.Backupuuid).BackupName);
        }
    }
}
