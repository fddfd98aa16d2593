using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using BidKeywordTabs;
using Jwsem.qh360api.Api;
using Jwsem.qh360api.InMemory;
using Pro.Bidding.SQLite;
using Pro.BidQH360.AccountManager.Backup;
using Pro.BidQH360.AccountManager.Download;
using Pro.BidQH360.Bll.BidData;
using Pro.BidQH360.Client.Common;
using Pro.BidQH360.Common;
using Pro.BidQH360.DBFactory;
using Pro.BidQH360.Model.BidData;
using Xunit;

namespace Pro.Tests.QH360
{
    /// <summary>
    /// 标签 on the 360 bid client's downloaded keywords 红玫瑰 and 绿萝: what 保存 (TabTaskRunner) gives them is what the
    /// reloaded grid and the tag readers find. The task and its window are WPF-bound, so their steps are called as
    /// they call them.
    /// </summary>
    [Collection("QH360")]
    public class KeywordTagGroupTests
    {
        // The tag model holds WPF visibility fields.
        public KeywordTagGroupTests() => Pro.Tests.Sogou.WpfTypesOnLinux.Install();

        private long id;
        private DBKey key;
        private long red, green;

        /// <summary>A downloaded account (its keywords have no rule rows) and the tags 春促 and 品牌 made in 标签.</summary>
        private void Download(out long spring, out long brand)
        {
            id = AccountDownloadTests.ManagedAccount();
            var plan = QH360Platform.AddCampaign(new PlatformCampaign { AccountId = id, Name = "鲜花" });
            var group = QH360Platform.AddGroup(new PlatformGroup { CampaignId = plan.Id, Name = "盆栽" });
            red = QH360Platform.AddKeyword(new PlatformKeyword { GroupId = group.Id, Word = "红玫瑰" + id, Price = 1.5 }).Id;
            green = QH360Platform.AddKeyword(new PlatformKeyword { GroupId = group.Id, Word = "绿萝" + id, Price = 0.7 }).Id;
            Assert.True(AccountDownloader.Download(id));
            key = BidDBFactory.GetBidDBKey(id);
            spring = NewTag("春促");
            brand = NewTag("品牌");
        }

        /// <summary>A tag added as 保存 adds it: on the platform, then locally under the platform's id.</summary>
        private long NewTag(string name)
        {
            long tabId = new TagService(AppGlobal.GetAuthHeader(id)).add(name).body.id;
            Assert.True(BTabsBase.Insert(key, new MTabs { TabID = tabId, TabName = name, TabColor = "" }));
            return tabId;
        }

        /// <summary>保存 with the given tags ticked for the given keywords (none ticked: the single tag id 0, as TabTaskRunner sends it).</summary>
        private void Save(List<long> keywords, params long[] ticked)
        {
            List<long> tabs = ticked.OrderBy(t => t).ToList();
            long relation = TabTaskRunner.GetOrCreateTabRelation(key, tabs.Count > 0 ? tabs : new List<long>() { 0 });
            Assert.True(BBidKeyword.UpdateKeywordsTabs(key, keywords, relation, tabs.Count));
        }

        /// <summary>
        /// 标签备份 of both keywords. Its writer (BKTabBackup.InsertRulesBackupDetails, as KeywordTabsBackup's 保存 calls it)
        /// stores only the main row here: its first-commit read selects from the backup tables themselves, on columns they
        /// lack (TabID, IsDelete), and gets no row. The rows it means (the keywords' rules, their groups, those groups'
        /// tags) are put in by its own detail inserts from what the program stored.
        /// </summary>
        private string Backup()
        {
            string uuid = Guid.NewGuid().ToString("N");
            List<long> keywords = new List<long> { red, green };
            Assert.True(BKTabBackup.InsertRulesBackupDetails(key, new MKTabBackup { Backupuuid = uuid, BackupName = "促销前", Pinyin = "cxq", Descript = "", CreateTime = DateTime.Now, UpdateTime = DateTime.Now }, keywords));
            List<long> groups = BBidKeywordRules.GetHaveTabsRulesTabs(key, keywords);
            List<long> tabs = BTabRelation.GetTabIdsByTabRelations(key, groups);
            Assert.True(BKTabBackupDetail.Insert(key, BTabs.GetAllTabs(key).Where(t => tabs.Contains(t.TabID))
                .Select(t => new MKTabBackupDetail { Backupuuid = uuid, TabID = t.TabID, TabName = t.TabName, TabColor = t.TabColor, IDType = t.IDType }).ToList()));
            Assert.True(BKTabRelationBackupDetail.Insert(key, groups.SelectMany(g => BTabRelation.GetTabIdsByTabRelation(key, g)
                .Select(t => new MKTabRelationBackupDetail { Backupuuid = uuid, TabRelationID = g, TabID = t })).ToList()));
            Assert.True(BKTabRuleBackupDetail.Insert(key, BBidKeywordRules.GetKeywordRulesWithFolder(key, keywords)
                .Select(r => new MKTabRuleBackupDetail { Backupuuid = uuid, KeywordID = r.KeyWordID, Tabs = r.Tabs }).ToList()));
            return uuid;
        }

        /// <summary>恢复 of both keywords' rows, read as KeywordTabsBackupDetail reads them and run as TabTaskRunner runs it.</summary>
        private void Restore(string uuid)
        {
            TabsBackupItem back = new TabsBackupItem
            {
                RulesBackupDetails = BKTabRuleBackupDetail.GetTabRuleDetailByBackupuuidAndKeywords(key, uuid, new List<long> { red, green }),
                Tabs = BKTabBackupDetail.GetTabDetailByBackupuuid(key, uuid),
                TabRelations = BKTabRelationBackupDetail.GetTabRelDetailByBackupuuid(key, uuid)
            };
            Assert.True(BBidKeywordRules.UpdateKeywordsTabs(null, key, back.Tabs, back.TabRelations, back.RulesBackupDetails));
        }

        /// <summary>Every stored group as "id:its tags".</summary>
        private List<string> Groups() => BTabRelation.GetAllRels(key).GroupBy(r => r.TabRelationID).OrderBy(g => g.Key)
            .Select(g => g.Key + ":" + string.Join(",", g.Select(r => r.TabID).OrderBy(t => t))).ToList();

        /// <summary>No two stored groups hold the same tags.</summary>
        private void NoTwinGroups()
        {
            List<string> tabs = Groups().Select(g => g.Substring(g.IndexOf(':'))).ToList();
            Assert.Equal(tabs.Count, tabs.Distinct().Count());
        }

        /// <summary>The keyword's tags in the reloaded grid.</summary>
        private List<long> Reloaded(long keyword)
        {
            typeof(BidKeywordHelper).GetMethod("LoadDisplayData", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { key, null, null, null });
            return BTabRelation.GetTabIdsByTabRelation(key, BBidKeyword.BindingDataIndex.GetDicData(keyword).TabsIndex).OrderBy(t => t).ToList();
        }

        [Fact]
        public void FreshlyDownloadedKeywordsKeepTheirTagsAcrossAReload()
        {
            Download(out long spring, out long brand);

            Save(new List<long> { red, green }, spring, brand);

            Assert.Equal(new[] { spring, brand }.OrderBy(t => t), Reloaded(red));
            Assert.Equal(new[] { spring, brand }.OrderBy(t => t), Reloaded(green));
            Assert.Equal(2, BBidKeywordRules.HaveTabs(key, new List<long> { red, green }));
        }

        /// <summary>
        /// 红玫瑰 alone, then 绿萝 alone, unticks 品牌: both end in one [春促] group (so 标签 opens with it ticked for both),
        /// and a further 保存 of [春促] keeps it.
        /// </summary>
        [Fact]
        public void UntickingATagOnEachKeywordInTurnLeavesThemOneGroup()
        {
            Download(out long spring, out long brand);
            Save(new List<long> { red, green }, spring, brand);

            Save(new List<long> { red }, spring);

            Assert.Equal(new List<long> { spring }, Reloaded(red));
            Assert.Equal(new[] { spring, brand }.OrderBy(t => t), Reloaded(green));
            long group = BBidKeyword.BindingDataIndex.GetDicData(red).TabsIndex;
            Save(new List<long> { green }, spring);
            Save(new List<long> { red, green }, spring);
            Assert.Equal(new List<long> { spring }, Reloaded(green));
            Assert.Equal(new[] { group, group }, new[] { red, green }.Select(k => BBidKeyword.BindingDataIndex.GetDicData(k).TabsIndex));
        }

        [Fact]
        public void UntickingEveryTagLeavesTheKeywordUntagged()
        {
            Download(out long spring, out long brand);
            Save(new List<long> { red, green }, spring, brand);

            Save(new List<long> { red });
            Assert.True(AccountDownloader.Download(id));

            Assert.Equal(0, BBidKeywordRules.GetKeywordRulesWithFolder(key, new List<long> { red }).Single().Tabs);
            Assert.Equal(1, BBidKeywordRules.HaveTabs(key, new List<long> { red, green }));
            Assert.Equal(new List<long> { BBidKeywordRules.GetKeywordRulesWithFolder(key, new List<long> { green }).Single().Tabs },
                BBidKeywordRules.GetHaveTabsRulesTabs(key, new List<long> { red, green }));
            Assert.Equal(new[] { spring, brand }.OrderBy(t => t), Reloaded(green));
        }

        [Fact]
        public void ANewTagOnOneKeywordLeavesTheOtherAsItWas()
        {
            Download(out long spring, out long brand);
            Save(new List<long> { red, green }, spring, brand);
            long fresh = NewTag("新品");

            Save(new List<long> { green }, spring, brand, fresh);

            Assert.Equal(new[] { spring, brand }.OrderBy(t => t), Reloaded(red));
            Assert.Equal(new[] { spring, brand, fresh }.OrderBy(t => t), Reloaded(green));
        }

        /// <summary>
        /// Issue 109 point 1: both keywords [春促, 品牌], backed up; a restore with nothing changed leaves the groups as they
        /// were, and after 绿萝 is changed the restore puts it back into the one group 红玫瑰 holds, no copy of it.
        /// </summary>
        [Fact]
        public void ATagBackupsRestoreReusesTheGroupHoldingItsTags()
        {
            Download(out long spring, out long brand);
            Save(new List<long> { red, green }, spring, brand);
            long group = BBidKeywordRules.GetKeywordRulesWithFolder(key, new List<long> { red }).Single().Tabs;
            string uuid = Backup();
            List<string> groups = Groups();

            Restore(uuid);
            Assert.Equal(groups, Groups());
            Save(new List<long> { green }, spring);
            Restore(uuid);

            Assert.Equal(new[] { spring, brand }.OrderBy(t => t), Reloaded(red));
            Assert.Equal(new[] { spring, brand }.OrderBy(t => t), Reloaded(green));
            Assert.Equal(new[] { group, group }, new[] { red, green }.Select(k => BBidKeyword.BindingDataIndex.GetDicData(k).TabsIndex));
            NoTwinGroups();
        }

        /// <summary>
        /// Issue 109 point 2: 红玫瑰 [秋促], 绿萝 [春促, 品牌], backed up; 秋促 and 品牌 deleted (×) and 新品 made under 品牌's old
        /// id; the restore gives both their tags back by name and leaves 新品 a tag of its own.
        /// </summary>
        [Fact]
        public void ATagBackupsRestoreRemakesATagWhoseIdAnotherTagNowHolds()
        {
            Download(out long spring, out long brand);
            long autumn = NewTag("秋促");
            Save(new List<long> { red }, autumn);
            Save(new List<long> { green }, spring, brand);
            string uuid = Backup();

            Assert.True(BTabs.DelTab(key, autumn));
            Assert.True(BTabs.DelTab(key, brand));
            // On 360 a tag id comes from the platform, so 新品 is put under 品牌's freed id here, as Shenma's next rowid gives it.
            Assert.True(BTabsBase.Insert(key, new MTabs { TabID = brand, TabName = "新品", TabColor = "" }));
            Restore(uuid);

            List<MTabs> tags = BTabs.GetAllTabs(key);
            Func<long, IEnumerable<string>> names = k => Reloaded(k).Select(t => tags.Single(x => x.TabID == t).TabName).OrderBy(n => n);
            Assert.Equal(new[] { "秋促" }, names(red));
            Assert.Equal(new[] { "春促", "品牌" }.OrderBy(n => n), names(green));
            Assert.Equal("新品", tags.Single(t => t.TabID == brand).TabName);
            NoTwinGroups();
        }
    }
}
