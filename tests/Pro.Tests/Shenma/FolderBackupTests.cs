using System;
using System.Collections.Generic;
using System.IO;
using Jw.SDK.Xiaolu.V4;
using Jwsem.MainSDK.V2.MyModels.File;
using Pro.Bidding.SQLite;
using Pro.BidShenma.AccountManager.Backup;
using Pro.BidShenma.BidManager.Enum;
using Pro.BidShenma.Bll.BidData;
using Pro.BidShenma.Bll.BidTask;
using Pro.BidShenma.Client.BidKeyword;
using Pro.BidShenma.Client.BidKeyword.Editor;
using Pro.BidShenma.Model.BidData;
using Pro.BidShenma.Model.BidData.ColumnName;
using Pro.BidSqlite;
using Xunit;
using static Pro.Bidding.Enum.BidEnum;

namespace Pro.Tests.Shenma
{
    /// <summary>
    /// The bid client's folder backup: a folder's keywords are written to its backup files, and restoring
    /// it (overwrite, not merge) makes the folder hold those keywords again and no others.
    /// </summary>
    // Signs in to the sign-in stand-in, whose cloud files belong to the current user.
    [Collection("AccountDatabase")]
    public class FolderBackupTests
    {
        [Fact]
        public void ARestoredFolderBackupHoldsTheBackedUpKeywordsAgain()
        {
            long accountId = AccountDownloadTests.NewAccountId();
            DBKey key = BTask.AccountKey(accountId);
            string folderuuid = Guid.NewGuid().ToString("N");
            Assert.True(BAccountBase.Insert(key, new MAccount { AccountID = accountId, AccountName = "shop" }));
            Assert.True(BBidKeywordRulesBase.Insert(key, new MBidKeywordRules { KeyWordID = 31, Device = EDeviceType.PC, Ways = EBiddingWays.Once }));
            Assert.True(BBidKeywordRulesBase.Insert(key, new MBidKeywordRules { KeyWordID = 32, Device = EDeviceType.PC, Ways = EBiddingWays.Once }));
            MBidFolder folder = new MBidFolder { Folderuuid = folderuuid, Name = "主推", BiddingRules = string.Empty };
            Assert.True(BBidFolderBase.Insert(key, folder));
            Assert.True(BBidFolder.UpdateBidFolder(key, folderuuid, new List<long> { 31 }));

            List<string> files = FolderBackupHelper.GenerateCsv(key, folder);
            Assert.Equal(2, files.Count);
            // After the backup keyword 31 leaves the folder and 32 goes in.
            Assert.True(BBidFolder.RemoveBidFolder(key, new List<long> { 31 }));
            Assert.True(BBidFolder.UpdateBidFolder(key, folderuuid, new List<long> { 32 }));

            CheckBackupParameter<MBidKeywordRules> download = new CheckBackupParameter<MBidKeywordRules>
            {
                Backupuuid = folderuuid,
                YunType = FolderBackupHelper.YunType,
                TempDir = Path.GetDirectoryName(files[0]),
                MCancel = new MCancel(),
                BackupObj = new MBidFolder { Folderuuid = folderuuid, IsMerge = false },
                FSoftDataItem = new FileSoftData_ItemRsp { fid = folderuuid, dc = "主推", cdd = new DateTime(2026, 3, 1, 9, 0, 0) }
            };
            FolderBackupHelper.GenerateItemsFromCsv(download);
            Assert.True(FolderBackupHelper.UpdateDataBase(key, download));

            MBidKeywordRules restored = BBidKeywordRules.GetMRule(key, 31);
            Assert.Equal(folderuuid, restored.Folderuuid);
            Assert.Equal(ERuleMode.UseFolderRule, restored.RuleMode);
            Assert.Equal(string.Empty, BBidKeywordRules.GetMRule(key, 32).Folderuuid);
        }

        [Fact]
        public void ReplacingAllFoldersMovesAClashingFolderAndItsRulesToTheCloudFile()
        {
            LoginInfo user = new LoginInfo { UserName = "shenma-" + Guid.NewGuid().ToString("N"), Password = "pw" };
            Logon.Register(user);
            Logon.Login(user);
            long accountId = AccountDownloadTests.NewAccountId();
            DBKey key = BTask.AccountKey(accountId);
            string folderuuid = Guid.NewGuid().ToString("N");
            Assert.True(BBidKeywordRulesBase.Insert(key, new MBidKeywordRules { KeyWordID = 31, Device = EDeviceType.PC, Ways = EBiddingWays.Once }));
            Assert.True(BBidFolderBase.Insert(key, new MBidFolder { Folderuuid = folderuuid, Name = "主推", BiddingRules = string.Empty }));
            Assert.True(BBidFolder.UpdateBidFolder(key, folderuuid, new List<long> { 31 }));
            string file = Path.GetTempFileName();
            string cloudfid = SetMainManager.PutSoftData(key, FolderBackupHelper.YunType, null, "主推", file, out _).body.fid;
            File.Delete(file);

            // The backup dialog's replace-all moves the rules and the folder row found by each key to the value's Folderuuid.
            var map = SetMainManager.CheckFileWithDc(FolderBackupHelper.YunType, new List<BidFolderItemEx> { new BidFolderItemEx { Header = "主推", QuickSearch = new MSearch { Value = folderuuid } } });
            foreach (var m in map)
            {
                BBidKeywordRulesBase.Update(key, new MBidKeywordRules { Folderuuid = m.Value.Folderuuid }, new List<SqlWhere> { new SqlWhere { ColumnName = EBidKeywordRules.Folderuuid.ToString(), Search = SearchSign.Equals, Value = m.Key } });
                Assert.True(BBidFolderBase.Update(key, m.Value, new List<SqlWhere> { new SqlWhere { ColumnName = EBidFolder.Folderuuid.ToString(), Search = SearchSign.Equals, Value = m.Key } }));
            }

            Assert.Equal(cloudfid, BBidKeywordRules.GetMRule(key, 31).Folderuuid);
        }
    }
}
