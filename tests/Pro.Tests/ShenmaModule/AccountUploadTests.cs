using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;
using System.Threading;
using Pro.API.Shenma;
using Pro.API.Shenma.Model;
using Pro.Bll.Shenma;
using Pro.Bll.Shenma.Upload;
using Pro.DalSqlite.Common;
using Pro.Model;
using Pro.Model.Common;
using Pro.Model.Enum;
using Pro.Model.Shenma;
using Pro.ProjectInterfaces;
using Xunit;

namespace Pro.Tests.ShenmaModule
{
    /// <summary>
    /// The account upload (the tree's 上传, 上传全部) beneath its window, which does not load on
    /// Linux: the plan selector lists the plans with changes (BPlan.GetModifyPlans under its
    /// ShenmaMatch key), the check page reads the rows under a ticked plan by their plan and tag
    /// (the table's INTEGER tag read as a long) and the uploaders send what it queued.
    /// </summary>
    public class AccountUploadTests : ShenmaAccountTest
    {
        public AccountUploadTests() : base(730000000)
        {
        }

        /// <summary>The changed rows under a plan, as the check page's queries find them.</summary>
        private static List<SqlWhere> ChangedUnder(string planuuid)
        {
            return new List<SqlWhere>
            {
                new SqlWhere { ColumnName = "Planuuid", Search = SearchSign.Equal, Value = planuuid, Connection = ConnectionSign.And },
                new SqlWhere { ColumnName = "Tag", Search = SearchSign.In, Value = new[] { "1", "2", "3" }, Connection = ConnectionSign.And }
            };
        }

        /// <summary>Collects the uuids of the rows with the tag, read as the check page reads it.</summary>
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

        /// <summary>UploadChecking.AccountCheck: the account queued (its uuid) or null.</summary>
        private string AccountCheck()
        {
            VAccount account = (VAccount)BAccount.GetMAccount(key);
            bool changed = account.BudgetTag != ShenmaEnum.ColumnState.Unchange || account.ExcludeIpsTag != ShenmaEnum.ColumnState.Unchange
                || account.RegionsTag != ShenmaEnum.ColumnState.Unchange || account.IsDynamicCreativeTag != ShenmaEnum.ColumnState.Unchange;
            return account.LocalState == 0 && changed ? account.Accountuuid : null;
        }

        [Fact]
        public void TheDeletedKeywordsAndTheGroupPriceOfATickedPlanReachThePlatform()
        {
            List<MCampaignInfo> campaigns = new List<MCampaignInfo>();
            new CampaignService(header).addCampaign(new List<MCampaignInfo> { new MCampaignInfo { campaignName = "鲜花" } }, ref campaigns);
            List<MAdgroupInfo> groups = new List<MAdgroupInfo>();
            new AdgroupService(header).addAdgroup(new List<MAdgroupInfo> { new MAdgroupInfo { campaignId = campaigns[0].campaignId, adgroupName = "玫瑰", maxPrice = 1 } }, ref groups);
            List<MKeywordInfo> keywords = new List<MKeywordInfo>();
            new KeywordService(header).addKeyword(new List<MKeywordInfo>
            {
                new MKeywordInfo { adgroupId = groups[0].adgroupId, keyword = "玫瑰花", price = 1, matchType = 0 },
                new MKeywordInfo { adgroupId = groups[0].adgroupId, keyword = "红玫瑰", price = 1, matchType = 0 }
            }, ref keywords);
            new BAccountDown(user) { IsDownAll = true }.BeginDownLoadAccount(null, false, false);
            DBKey selectorKey = new DBKey { Key = key.Key, Type = DBType.ShenmaMatch };
            // Nothing changed: the selector lists no plan, so nothing is checked or queued.
            Assert.Empty(BPlan.GetModifyPlans(selectorKey));

            Run(done => BKeyWord.KeywordDelete(key, new SelectedData { Uuids = BKeyWord.GetList(key, null).Select(k => k.KeyWorduuid).ToList() }, done));
            VGroup group = Assert.Single(BGroup.GetList(key, null));
            Run(done => BGroup.GroupEditor(key, new VGroup { Price = 3.5 }, new SelectedData { Uuids = new List<string> { group.Groupuuid } }, done, EGroup.Price));
            string planuuid = Assert.Single(BPlan.GetModifyPlans(selectorKey)).Planuuid;
            // The plan check reads the ticked plans' rows (Shenma_Plan.Tag is a SMALLINT) as BPlan.GetList gives them.
            SqlWhere ticked = new SqlWhere { ColumnName = EPlan.Planuuid.ToString(), Search = SearchSign.In, Value = new[] { planuuid }, Connection = ConnectionSign.And };
            VPlan plan = Assert.Single(BPlan.GetList(key, new List<SqlWhere> { ticked }, null, null, null, EPlan.Planuuid, EPlan.PlanName, EPlan.LocalState, EPlan.Tag));
            Assert.Equal(ShenmaEnum.OnlineType.Default, plan.Tag);

            List<string> deleted = new List<string>();
            List<string> updated = new List<string>();
            BKeyWord.GetDataReader(key, ChangedUnder(planuuid), null, null, null, Collect(deleted, "KeyWorduuid", ShenmaEnum.OnlineType.Delete), EKeyWord.KeyWorduuid, EKeyWord.Tag);
            BGroup.GetDataReader(key, ChangedUnder(planuuid), null, null, null, Collect(updated, "Groupuuid", ShenmaEnum.OnlineType.Update), EGroup.Groupuuid, EGroup.Tag);
            Assert.Equal(2, deleted.Count);
            Assert.Equal(group.Groupuuid, Assert.Single(updated));
            List<string> failed = new List<string>();
            new KeywordUploader(user).Delete(deleted, ref failed);
            new GroupUploader(user).Update(updated, ref failed);
            Assert.Empty(failed);

            List<MKeywordInfo> online = new List<MKeywordInfo>();
            new KeywordService(header).getKeywordByKeywordId(keywords.Select(k => k.keywordId.Value).ToArray(), ref online);
            Assert.Empty(online);
            List<MAdgroupInfo> onlineGroups = new List<MAdgroupInfo>();
            new AdgroupService(header).getAdgroupByAdgroupId(new[] { groups[0].adgroupId.Value }, ref onlineGroups);
            Assert.Equal(3.5, Assert.Single(onlineGroups).maxPrice);
            Assert.Empty(BPlan.GetModifyPlans(selectorKey));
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
