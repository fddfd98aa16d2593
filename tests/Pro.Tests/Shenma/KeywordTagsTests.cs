using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Pro.Bidding.SQLite;
using Xunit;

namespace Pro.Tests.Shenma
{
    using Jw.SDK;
    using Jw.SDK.Feed.Huichuan;
    using Jw.SDK.Feed.Huichuan.Model;
    using Pro.BidShenma.AccountManager.Backup;
    using Pro.BidShenma.Bll.BidData;
    using Pro.BidShenma.Bll.BidTask;
    using Pro.BidShenma.Model.BidData;

    /// <summary>
    /// Keyword tags (标签) of the Shenma bid client: what 保存 in the tag window writes is what the keyword grid hands the
    /// window when it opens again, and a tag backup (标签备份) gives it back after the tags were changed. The window and
    /// its task frame are WPF-bound, so their steps are called as they call them.
    /// </summary>
    [Collection("ShenmaDisplayTask")]
    public class KeywordTagsTests
    {
        // The tag model holds WPF visibility fields.
        public KeywordTagsTests() => Pro.Tests.Sogou.WpfTypesOnLinux.Install();

        private static readonly List<long> Keywords = new List<long> { 31, 32 };

        /// <summary>
        /// Keywords 31, 32 and 33 as a download stores them (with default rules), and a new tag 促销 given to them as the
        /// window's 保存 makes and gives it.
        /// </summary>
        private static DBKey TaggedAccount(out long tabId)
        {
            long accountId = AccountDownloadTests.NewAccountId();
            DBKey key = BTask.AccountKey(accountId);
            foreach (long id in new long[] { 31, 32, 33 })
            {
                Assert.True(BBidKeywordBase.Insert(key, new MBidKeyword { KeywordID = id, AccountID = accountId, PlanID = 21, GroupID = 11, Keyword = "玫瑰" + id }));
                MBidKeywordRules rule = new MBidKeywordRules();
                rule.SetDefault();
                rule.KeyWordID = id;
                Assert.True(BBidKeywordRulesBase.Insert(key, rule));
            }
            Assert.True(BTabs.InsertNewTabs(key, new MTabs { TabName = "促销", TabColor = "#FF0000" }, out tabId));
            Assert.True(BTabRelation.CreateNewTabRelation(key, new List<long> { tabId }, out MTabRelation relation));
            Assert.True(BBidKeywordRules.UpdateKeywordsTabs(null, key, new List<long> { 31, 32, 33 }, relation.TabRelationID, 1));
            return key;
        }

        [Fact]
        public void ReopenedTheTagWindowFindsTheKeywordsTagInTheirGridRows()
        {
            DBKey key = TaggedAccount(out long tabId);

            BBidKeyword.LoadBindingDataIndex(key, null);

            foreach (long id in Keywords)
                Assert.Equal(new List<long> { tabId }, BTabRelation.GetTabIdsByTabRelation(key, BBidKeyword.BindingDataIndex.GetDicData(id).TabsIndex));
        }

        /// <summary>The backup keeps the chosen keywords' tags (not 33's); its 明细's 恢复 gives them back after they were taken off.</summary>
        [Fact]
        public void ATagBackupKeepsTheChosenKeywordsTagsAndItsRestoreGivesThemBack()
        {
            DBKey key = TaggedAccount(out long tabId);
            TabsBackupItem restore = Backup(key);

            Assert.True(BBidKeywordRules.UpdateKeywordsTabs(null, key, Keywords, 0, 0));
            Restore(key, restore);

            Assert.Equal(Keywords, restore.RulesBackupDetails.Select(r => r.KeywordID).OrderBy(i => i));
            Assert.Equal("促销", Assert.Single(restore.Tabs).TabName);
            foreach (long id in Keywords)
                Assert.Equal(new List<long> { tabId }, BTabRelation.GetTabIdsByTabRelation(key, BBidKeywordRules.GetMRule(key, id).Tabs));
        }

        /// <summary>标签备份 of 31 and 32 as the program writes it, read back as its 明细's 恢复 reads it (every keyword ticked).</summary>
        private static TabsBackupItem Backup(DBKey key)
        {
            MKTabBackup backup = new MKTabBackup { Backupuuid = Guid.NewGuid().ToString("N"), BackupName = "促销前", Pinyin = "cxq", Descript = "", CreateTime = DateTime.Now, UpdateTime = DateTime.Now };
            Assert.True(BKTabBackup.InsertRulesBackupDetails(key, backup, Keywords));
            return new TabsBackupItem
            {
                RulesBackupDetails = BKTabRuleBackupDetail.GetTabRuleDetailByBackupuuidAndKeywords(key, backup.Backupuuid, new List<long> { 31, 32, 33 }),
                Tabs = BKTabBackupDetail.GetTabDetailByBackupuuid(key, backup.Backupuuid),
                TabRelations = BKTabRelationBackupDetail.GetTabRelDetailByBackupuuid(key, backup.Backupuuid)
            };
        }

        private static void Restore(DBKey key, TabsBackupItem restore) =>
            Assert.True(BBidKeywordRules.UpdateKeywordsTabs(null, key, restore.Tabs, restore.TabRelations, restore.RulesBackupDetails));

        /// <summary>Each stored tag group as its sorted tag ids.</summary>
        private static Dictionary<long, string> Groups(DBKey key) =>
            BTabRelation.GetAllRels(key).GroupBy(r => r.TabRelationID).ToDictionary(g => g.Key, g => string.Join(",", g.Select(r => r.TabID).OrderBy(t => t)));

        /// <summary>
        /// 红玫瑰 (31) and 绿萝 (32) downloaded, both given 春促 and 品牌. 保存's steps as the window (SaveTabNamesOrDel,
        /// GetRelationID; no tag ticked is the one tag id 0 with a count of 0) and its task take them.
        /// </summary>
        private static DBKey DownloadedAndTagged(out long spring, out long brand)
        {
            AccountDownloadTests.RegisterHandlers();
            long accountId = AccountDownloadTests.NewAccountId();
            DBKey key = BTask.AccountKey(accountId);
            // An earlier download left plan 11 with its default region (the region list it would be worked out from is garbled).
            Assert.True(BPlanBase.Insert(key, new MPlan { PlanId = 11, AccountID = accountId, PlanName = "鲜花", DefaultRegion = "100" }));
            Platform.Put(accountId, new AccountInfo { UserName = "shop" }, new[] { new GroupInfo { GroupId = 11, GroupName = "鲜花" } },
                new[] { new PlanInfo { GroupId = 11, PlanId = 21, PlanName = "盆栽" } }, new IdeaInfo[0],
                new[] { new KeywordInfo { GroupId = 11, PlanId = 21, KeywordId = 31, Keyword = "红玫瑰", Price = 1.5 }, new KeywordInfo { GroupId = 11, PlanId = 21, KeywordId = 32, Keyword = "绿萝", Price = 0.7 } });
            ProgressGroup progress = new ProgressGroup("download");
            DownloadManager.DownloadAccount(Auth.GetAuth(Jw.Common.EPlatform.SM, accountId), new AccountDown { DelLocalData = true }, progress);
            Assert.Equal(ProgressState.Success, progress.State);
            Assert.True(BTabs.InsertNewTabs(key, new MTabs { TabName = "春促", TabColor = "#FF0000" }, out spring));
            Assert.True(BTabs.InsertNewTabs(key, new MTabs { TabName = "品牌", TabColor = "#00FF00" }, out brand));
            Save(key, Keywords, spring, brand);
            return key;
        }

        private static void Save(DBKey key, List<long> keywords, params long[] ticked)
        {
            List<long> tabs = ticked.OrderBy(t => t).ToList();
            if (tabs.Count <= 0) tabs.Add(0);
            MTabRelation relation = BTabRelation.GetTabRelationByTabs(key, tabs);
            if (relation.TabRelationID == -1)
                Assert.True(BTabRelation.CreateNewTabRelation(key, tabs, out relation));
            Assert.True(BBidKeywordRules.UpdateKeywordsTabs(null, key, keywords, relation.TabRelationID, ticked.Length));
        }

        /// <summary>
        /// Unticking 品牌 on 红玫瑰 alone leaves it 春促 after a reload and 绿萝 as it was; 绿萝 then unticking it too joins
        /// 红玫瑰's [春促] group (so 标签 opens with it ticked for both), which a further 保存 of [春促] keeps.
        /// </summary>
        [Fact]
        public void UntickingATagOnEachKeywordInTurnLeavesThemOneGroup()
        {
            DBKey key = DownloadedAndTagged(out long spring, out long brand);

            Save(key, new List<long> { 31 }, spring);

            BBidKeyword.LoadBindingDataIndex(key, null);
            Assert.Equal(new List<long> { spring }, BTabRelation.GetTabIdsByTabRelation(key, BBidKeyword.BindingDataIndex.GetDicData(31).TabsIndex));
            Assert.Equal(new[] { spring, brand }.OrderBy(t => t), BTabRelation.GetTabIdsByTabRelation(key, BBidKeyword.BindingDataIndex.GetDicData(32).TabsIndex).OrderBy(t => t));
            long group = BBidKeyword.BindingDataIndex.GetDicData(31).TabsIndex;
            Save(key, new List<long> { 32 }, spring);
            Save(key, Keywords, spring);
            BBidKeyword.LoadBindingDataIndex(key, null);
            Assert.Equal(new[] { group, group }, Keywords.Select(k => BBidKeyword.BindingDataIndex.GetDicData(k).TabsIndex));
        }

        /// <summary>
        /// Unticking every tag of 红玫瑰 takes the default group 0 of the downloaded account's database: HaveTabs and
        /// 标签备份 find it untagged, and 绿萝 keeps its tags across a reload.
        /// </summary>
        [Fact]
        public void UntickingEveryTagLeavesTheKeywordUntagged()
        {
            DBKey key = DownloadedAndTagged(out long spring, out long brand);

            Save(key, new List<long> { 31 });

            Assert.Equal(0, BBidKeywordRules.GetMRule(key, 31).Tabs);
            Assert.Equal(1, BBidKeywordRules.HaveTabs(key, Keywords, 10000));
            MKTabBackup backup = new MKTabBackup { Backupuuid = Guid.NewGuid().ToString("N"), BackupName = "清空后", Pinyin = "qkh", Descript = "", CreateTime = DateTime.Now, UpdateTime = DateTime.Now };
            Assert.True(BKTabBackup.InsertRulesBackupDetails(key, backup, Keywords));
            long greenTabs = BBidKeywordRules.GetMRule(key, 32).Tabs;
            Assert.Equal(new[] { greenTabs, greenTabs }, BKTabRelationBackupDetail.GetTabRelDetailByBackupuuid(key, backup.Backupuuid).Select(r => r.TabRelationID));
            BBidKeyword.LoadBindingDataIndex(key, null);
            Assert.Equal(new[] { spring, brand }.OrderBy(t => t), BTabRelation.GetTabIdsByTabRelation(key, BBidKeyword.BindingDataIndex.GetDicData(32).TabsIndex).OrderBy(t => t));
        }

        /// <summary>
        /// 恢复 of a backup of 红玫瑰 and 绿萝 [春促, 品牌] leaves the groups as they were; after 绿萝 unticked 品牌 it puts
        /// 绿萝 back in their one [春促, 品牌] group (none made beside it), so 标签 opens with both ticked for both.
        /// </summary>
        [Fact]
        public void RestoringATagBackupPutsTheKeywordsBackInTheirStoredGroup()
        {
            DBKey key = DownloadedAndTagged(out long spring, out long brand);
            long group = BBidKeywordRules.GetMRule(key, 31).Tabs;
            Dictionary<long, string> groups = Groups(key);
            TabsBackupItem restore = Backup(key);

            Restore(key, restore);
            Assert.Equal(groups, Groups(key));
            Save(key, new List<long> { 32 }, spring);
            Restore(key, restore);

            BBidKeyword.LoadBindingDataIndex(key, null);
            Assert.Equal(new[] { group, group }, Keywords.Select(k => BBidKeyword.BindingDataIndex.GetDicData(k).TabsIndex));
            Assert.Equal(new[] { spring, brand }.OrderBy(t => t), BTabRelation.GetTabIdsByTabRelation(key, group).OrderBy(t => t));
            Assert.Single(Groups(key).Values, string.Join(",", new[] { spring, brand }.OrderBy(t => t)));
        }

        /// <summary>
        /// 红玫瑰 [秋促], 绿萝 [春促, 品牌] backed up; 秋促 and 品牌 deleted (× in 标签) and 新品 made under 品牌's old id:
        /// 恢复 makes 秋促 and 品牌 again, gives 红玫瑰 [秋促] and 绿萝 [春促, 品牌], and leaves 新品 a tag of its own.
        /// </summary>
        [Fact]
        public void RestoringATagBackupMakesAgainTheTagsWhoseIdsAnotherTagNowHolds()
        {
            DBKey key = DownloadedAndTagged(out long spring, out long brand);
            Assert.True(BTabs.InsertNewTabs(key, new MTabs { TabName = "秋促", TabColor = "#0000FF" }, out long autumn));
            Save(key, new List<long> { 31 }, autumn);
            TabsBackupItem restore = Backup(key);
            Assert.True(BTabs.DelTab(key, autumn));
            Assert.True(BTabs.DelTab(key, brand));
            Assert.True(BTabs.InsertNewTabs(key, new MTabs { TabName = "新品", TabColor = "#FFFF00" }, out long fresh));
            Assert.Equal(brand, fresh);

            Restore(key, restore);

            Func<long, IEnumerable<string>> names = k => BTabRelation.GetTabsByTabRelation(key, BBidKeywordRules.GetMRule(key, k).Tabs).Select(t => t.TabName).OrderBy(n => n);
            Assert.Equal(new[] { "秋促" }, names(31));
            Assert.Equal(new[] { "春促", "品牌" }.OrderBy(n => n), names(32));
            Assert.Contains(BTabs.GetAllTabs(key), t => t.TabID == fresh && t.TabName == "新品");
            Assert.DoesNotContain(BTabRelation.GetAllRels(key), r => r.TabID == fresh);
            Assert.Equal(Groups(key).Count, Groups(key).Values.Distinct().Count());
        }
    }
}

namespace Pro.Tests.QH360
{
    using BidKeywordTabs;
    using Pro.BidQH360.Bll.BidData;
    using Pro.BidQH360.Client.Common;
    using Pro.BidQH360.DBFactory;
    using Pro.BidQH360.Model.BidData;

    /// <summary>
    /// Keyword tags of the 360 bid client: 标签's 保存 (TabTaskRunner) stores them where the tag readers and the keyword
    /// grid read them, the keywords' rules.
    /// </summary>
    [Collection("QH360")]
    public class QH360KeywordTagsTests
    {
        private const long Tag = 7001;

        private static readonly List<long> Keywords = new List<long> { 11, 12 };

        private static DBKey Account(out long relation)
        {
            DBKey key = BidDBFactory.GetBidDBKey(AccountTests.NewAccountId());
            Assert.True(BidDBFactory.InitDataBase(key));
            foreach (long id in Keywords)
            {
                Assert.True(BBidKeywordBase.Insert(key, new MBidKeyword { KeywordID = id, PlanID = 1, GroupID = 2, Keyword = "鲜花" + id }));
                Assert.True(BBidKeywordRulesBase.Insert(key, new MBidKeywordRules { KeyWordID = id, Folderuuid = string.Empty }));
            }
            relation = TabTaskRunner.GetOrCreateTabRelation(key, new List<long> { Tag });
            return key;
        }

        [Fact]
        public void SavedTagsAreWhatTheTagReadersFind()
        {
            DBKey key = Account(out long relation);

            Assert.True(BBidKeyword.UpdateKeywordsTabs(key, Keywords, relation, 1));

            Assert.Equal(2, BBidKeywordRules.HaveTabs(key, Keywords));
            Assert.Equal(new List<long> { relation }, BBidKeywordRules.GetHaveTabsRulesTabs(key, Keywords));
        }

        [Fact]
        public void TheReloadedGridRowsCarryTheKeywordsTags()
        {
            DBKey key = Account(out long relation);
            Assert.True(BBidKeywordRules.UpdateKeywordsTabs(null, key, Keywords, relation, 1));

            typeof(BidKeywordHelper).GetMethod("LoadDisplayData", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { key, null, null, null });

            foreach (long id in Keywords)
                Assert.Equal(new List<long> { Tag }, BTabRelation.GetTabIdsByTabRelation(key, BBidKeyword.BindingDataIndex.GetDicData(id).TabsIndex));
        }
    }
}
