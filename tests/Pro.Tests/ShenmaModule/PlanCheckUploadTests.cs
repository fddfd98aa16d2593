using System.Collections.Generic;
using System.Linq;
using Pro.API.Shenma;
using Pro.API.Shenma.Model;
using Pro.Bll.Shenma;
using Pro.Bll.Shenma.Upload;
using Pro.Model;
using Pro.Model.Common;
using Pro.Model.Enum;
using Pro.Model.Shenma;
using Xunit;

namespace Pro.Tests.ShenmaModule
{
    /// <summary>
    /// The upload's check page (UploadChecking, a WPF class that does not load on Linux) beneath its window, as it reads
    /// the rows: the plan check reads the ticked plans' rows (Shenma_Plan.Tag is a SMALLINT) and, once that read is
    /// closed, each plan's changed groups, keywords and advanced ideas (a table the download never made); the account
    /// check reads the stored account row's column tags, which the account editor sets. The uploaders send what it queued.
    /// </summary>
    public class PlanCheckUploadTests : ShenmaAccountTest
    {
        public PlanCheckUploadTests() : base(740000000)
        {
        }

        /// <summary>The changed rows (tag 1-3) under a parent column.</summary>
        private static List<SqlWhere> ChangedUnder(string column, string uuid)
        {
            return new List<SqlWhere>
            {
                new SqlWhere { ColumnName = column, Search = SearchSign.Equal, Value = uuid, Connection = ConnectionSign.And },
                new SqlWhere { ColumnName = "Tag", Search = SearchSign.In, Value = new[] { "1", "2", "3" }, Connection = ConnectionSign.And }
            };
        }

        private static Pro.BidSqlite.IDbDataReaderCallBack Collect(List<string> into, string keyColumn, ShenmaEnum.OnlineType tag)
        {
            return reader =>
            {
                while (reader.Read())
                {
                    if ((ShenmaEnum.OnlineType)(long)reader["Tag"] == tag) into.Add(reader[keyColumn].ToString());
                }
            };
        }

        /// <summary>
        /// UploadChecking.PlanCheck over the ticked plans: the group updates and keyword deletes it queues.
        /// </summary>
        private (List<string> Groups, List<string> Keywords) PlanCheck(params string[] ticked)
        {
            List<string> groups = new List<string>();
            List<string> keywords = new List<string>();
            SqlWhere planWhere = new SqlWhere { ColumnName = EPlan.Planuuid.ToString(), Search = SearchSign.In, Value = ticked, Connection = ConnectionSign.And };
            foreach (VPlan plan in BPlan.GetList(key, new List<SqlWhere> { planWhere }, null, null, null, EPlan.Planuuid, EPlan.PlanName, EPlan.LocalState, EPlan.Tag))
            {
                if (plan.LocalState != 0 || plan.Tag == ShenmaEnum.OnlineType.Delete) continue;
                BGroup.GetDataReader(key, ChangedUnder("Planuuid", plan.Planuuid), null, null, null, Collect(groups, "Groupuuid", ShenmaEnum.OnlineType.Update), EGroup.Groupuuid, EGroup.Tag);
                BKeyWord.GetDataReader(key, ChangedUnder("Planuuid", plan.Planuuid), null, null, null, Collect(keywords, "KeyWorduuid", ShenmaEnum.OnlineType.Delete), EKeyWord.KeyWorduuid, EKeyWord.Tag);
                BAdvancedCss.GetDataReader(key, ChangedUnder("Planuuid", plan.Planuuid), null, null, null, Collect(new List<string>(), "AdvancedCssUuid", ShenmaEnum.OnlineType.Add), EAdvancedCss.AdvancedCssUuid, EAdvancedCss.Tag);
            }
            return (groups, keywords);
        }

        /// <summary>UploadChecking.AccountCheck: the account queued (its uuid) or null.</summary>
        private string AccountCheck()
        {
            VAccount account = (VAccount)BAccount.GetMAccount(key);
            bool changed = account.BudgetTag != ShenmaEnum.ColumnState.Unchange || account.ExcludeIpsTag != ShenmaEnum.ColumnState.Unchange
                || account.RegionsTag != ShenmaEnum.ColumnState.Unchange || account.IsDynamicCreativeTag != ShenmaEnum.ColumnState.Unchange;
            return account.LocalState == 0 && changed ? account.Accountuuid : null;
        }

        [Fact]
        public void TheDeletedKeywordsAndGroupPriceOfTheTickedPlanGoThroughThePlanCheckToThePlatform()
        {
            List<MCampaignInfo> campaigns = new List<MCampaignInfo>();
            new CampaignService(header).addCampaign(new List<MCampaignInfo> { new MCampaignInfo { campaignName = "绿植" }, new MCampaignInfo { campaignName = "花束" } }, ref campaigns);
            List<MAdgroupInfo> groups = new List<MAdgroupInfo>();
            new AdgroupService(header).addAdgroup(new List<MAdgroupInfo>
            {
                new MAdgroupInfo { campaignId = campaigns[0].campaignId, adgroupName = "多肉", maxPrice = 1 },
                new MAdgroupInfo { campaignId = campaigns[0].campaignId, adgroupName = "盆景", maxPrice = 1 },
                new MAdgroupInfo { campaignId = campaigns[1].campaignId, adgroupName = "康乃馨", maxPrice = 1 }
            }, ref groups);
            List<MKeywordInfo> keywords = new List<MKeywordInfo>();
            new KeywordService(header).addKeyword(new List<MKeywordInfo>
            {
                new MKeywordInfo { adgroupId = groups[0].adgroupId, keyword = "多肉植物", price = 1, matchType = 0 },
                new MKeywordInfo { adgroupId = groups[0].adgroupId, keyword = "多肉盆栽", price = 1, matchType = 0 }
            }, ref keywords);
            new BAccountDown(user) { IsDownAll = true }.BeginDownLoadAccount(null, false, false);
            List<VPlan> plans = BPlan.GetList(key, null);
            string green = plans.Single(p => p.PlanName == "绿植").Planuuid;
            string flowers = plans.Single(p => p.PlanName == "花束").Planuuid;
            // Nothing changed: the check of both plans queues nothing.
            var none = PlanCheck(green, flowers);
            Assert.Empty(none.Groups.Concat(none.Keywords));

            List<VGroup> local = BGroup.GetList(key, null);
            Run(done => BKeyWord.KeywordDelete(key, new SelectedData { Uuids = BKeyWord.GetList(key, null).Select(k => k.KeyWorduuid).ToList() }, done));
            Run(done => BGroup.GroupEditor(key, new VGroup { Price = 3.5 }, new SelectedData { Uuids = new List<string> { local.Single(g => g.GroupName == "盆景").Groupuuid } }, done, EGroup.Price));
            string carnation = local.Single(g => g.GroupName == "康乃馨").Groupuuid;
            Run(done => BGroup.GroupEditor(key, new VGroup { Price = 2.8 }, new SelectedData { Uuids = new List<string> { carnation } }, done, EGroup.Price));

            // Only 绿植 is ticked: its group price and deleted keywords are queued and sent, 康乃馨's price is not.
            var queued = PlanCheck(green);
            Assert.Equal(2, queued.Keywords.Count);
            Assert.Equal(local.Single(g => g.GroupName == "盆景").Groupuuid, Assert.Single(queued.Groups));
            List<string> failed = new List<string>();
            new KeywordUploader(user).Delete(queued.Keywords, ref failed);
            new GroupUploader(user).Update(queued.Groups, ref failed);
            Assert.Empty(failed);

            List<MKeywordInfo> online = new List<MKeywordInfo>();
            new KeywordService(header).getKeywordByKeywordId(keywords.Select(k => k.keywordId.Value).ToArray(), ref online);
            Assert.Empty(online);
            List<MAdgroupInfo> onlineGroups = new List<MAdgroupInfo>();
            new AdgroupService(header).getAdgroupByAdgroupId(groups.Select(g => g.adgroupId.Value).ToArray(), ref onlineGroups);
            Assert.Equal(new double?[] { 1, 3.5, 1 }, onlineGroups.OrderBy(g => g.adgroupId).Select(g => g.maxPrice).ToArray());
            var after = PlanCheck(green);
            Assert.Empty(after.Groups.Concat(after.Keywords));
            Assert.Equal(carnation, Assert.Single(PlanCheck(flowers).Groups));
        }

        [Fact]
        public void TheAccountEditorsBudgetGoesThroughTheAccountCheckToThePlatform()
        {
            new BAccountDown(user) { IsDownAll = true }.BeginDownLoadAccount(null, false, false);
            SelectedData account = new SelectedData { Uuids = new List<string> { BAccount.GetMAccount(key).Accountuuid } };
            Assert.Null(AccountCheck());
            // 还原 after 预算 leaves nothing to send.
            Run(done => BAccount.AccountEditor(key, new VAccount { Budget = 300 }, account, done, EAccount.Budget));
            Run(done => BAccount.AccountRestore(key, account, done));
            Assert.Null(AccountCheck());

            Run(done => BAccount.AccountEditor(key, new VAccount { Budget = 300 }, account, done, EAccount.Budget));
            // UploadClass.UpdateAccount sends the queued account when it is marked for upload.
            VAccount uploading = BAccount.GetViewModel(key, AccountCheck());
            Assert.Equal(ShenmaEnum.OnlineType.UploadOnline, uploading.Tag);
            List<string> failed = new List<string>();
            new AccountUploader(user).Update(uploading, ref failed);
            Assert.Empty(failed);

            Pro.API.Shenma.Model.MAccountInfo info;
            new AccountService(header).getAccountInfo(null, out info);
            Assert.Equal(300, info.budget);
            Assert.Null(AccountCheck());
        }
    }
}
