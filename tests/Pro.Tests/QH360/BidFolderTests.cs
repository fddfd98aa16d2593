using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Pro.Bidding.SQLite;
using Pro.BidQH360.BidManager.Enum;
using Pro.BidQH360.Bll.BidData;
using Pro.BidQH360.Client.BidKeyword.Editor;
using Pro.BidQH360.DBFactory;
using Pro.BidQH360.Model.BidData;
using Xunit;
using static Pro.Bidding.Enum.BidEnum;

namespace Pro.Tests.QH360
{
    /// <summary>
    /// The 360 client's bid folders: keywords put into a folder take its rules, and deleting the folder moves them out.
    /// </summary>
    [Collection("QH360")]
    public class BidFolderTests
    {
        [Fact]
        public void KeywordsPutInAFolderLeaveItWhenTheFolderIsDeleted()
        {
            DBKey key = BidDBFactory.GetBidDBKey(AccountTests.NewAccountId());
            Assert.True(BidDBFactory.InitDataBase(key));
            foreach (long id in new long[] { 11, 12 })
                Assert.True(BBidKeywordRulesBase.Insert(key, new MBidKeywordRules { KeyWordID = id, Folderuuid = string.Empty }));
            string folderuuid = Guid.NewGuid().ToString("N");
            Assert.True(BBidFolderBase.Insert(key, new MBidFolder { Folderuuid = folderuuid, Name = "品牌词", CreateTime = DateTime.Now, UpdateTime = DateTime.Now }));

            Assert.True(BBidFolder.UpdateBidFolder(key, folderuuid, new List<long> { 11, 12 }));
            List<MBidKeywordRules> inFolder = BBidKeywordRules.GetKeywordRulesByFolder(key, folderuuid);
            Assert.Equal(2, inFolder.Count);
            Assert.All(inFolder, r => Assert.Equal(ERuleMode.UseFolderRule, r.RuleMode));

            string name = string.Empty;
            Assert.True(BBidFolder.DeleteFolder(key, folderuuid, ref name));
            Assert.Equal("品牌词", name);
            Assert.Null(BBidFolder.GetMForder(key, folderuuid));
            Assert.Empty(BBidKeywordRules.GetKeywordRulesByFolder(key, folderuuid));
            Assert.All(BBidKeywordRules.GetKeywordRulesWithFolder(key, new List<long> { 11, 12 }), r => Assert.Equal(ERuleMode.UseSelfRule, r.RuleMode));
        }

        [Fact]
        public void ARuleBackupIsRestoredOnlyWithTheRightsItNeeds()
        {
            var ways = new Dictionary<EBiddingWays, bool> { { EBiddingWays.ManualPrice, true }, { EBiddingWays.StepPrice, false } };

            Assert.True(BBidKeywordRules.VerRule(ways, false, new MKRulesBackupDetail { Ways = EBiddingWays.ManualPrice }));
            Assert.False(BBidKeywordRules.VerRule(ways, true, new MKRulesBackupDetail { Ways = EBiddingWays.StepPrice }));
            Assert.False(BBidKeywordRules.VerRule(ways, false, new MKRulesBackupDetail { Ways = EBiddingWays.ManualPrice, ReplaceKeyword = "替换词" }));
        }

        /// <summary>
        /// A folder backup that keeps its rules (IsSyncRule) writes, beside the folder's own files, one rule detail row
        /// per keyword in the folder, with the keyword's name (FolderBackupHelper.GenerateCsv).
        /// </summary>
        [Fact]
        public void AFolderBackupWithItsRulesWritesEachKeywordsRule()
        {
            long accountId = AccountTests.NewAccountId();
            DBKey key = BidDBFactory.GetBidDBKey(accountId);
            Assert.True(BidDBFactory.InitDataBase(key));
            string folderuuid = Guid.NewGuid().ToString("N");
            foreach (long id in new long[] { 11, 12 })
            {
                Assert.True(BBidKeywordBase.Insert(key, new MBidKeyword { KeywordID = id, AccountID = accountId, PlanID = 21, GroupID = 31, Keyword = "品牌" + id }));
                Assert.True(BBidKeywordRulesBase.Insert(key, new MBidKeywordRules { KeyWordID = id, Device = EDeviceType.PC, Ways = EBiddingWays.Once, MaxBid = 2.0, Folderuuid = folderuuid }));
            }

            List<string> files = FolderBackupHelper.GenerateCsv(key, new MBidFolder { Folderuuid = folderuuid, Name = "品牌词", IsSyncRule = true, CreateTime = DateTime.Now, UpdateTime = DateTime.Now });

            string[] rules = File.ReadAllLines(files.Single(f => Path.GetFileName(f) == folderuuid + ".csv"), Encoding.Unicode);
            Assert.Equal(new[] { folderuuid + ",11,品牌11", folderuuid + ",12,品牌12" }, rules.Skip(1).Select(l => string.Join(",", l.Split(',').Take(3))).OrderBy(l => l));
        }
    }
}
