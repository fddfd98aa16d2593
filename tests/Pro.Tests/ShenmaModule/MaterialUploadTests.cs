using System;
using System.Collections.Generic;
using System.Linq;
using Pro.API.Shenma;
using Pro.API.Shenma.Model;
using Pro.Bll;
using Pro.Bll.Shenma;
using Pro.Bll.Shenma.Upload;
using Pro.Model;
using Pro.Model.Common;
using Pro.Model.Enum;
using Pro.Model.Shenma;
using Pro.ProShenma.Editor.Adder;
using Xunit;

namespace Pro.Tests.ShenmaModule
{
    /// <summary>
    /// The upload check of sublinks, 黄金地带, APPs and products beneath its window, which does not
    /// load on Linux: the check page reads these rows under their tables' own columns (uuid, plan,
    /// group, LocalState and the INTEGER Tag read as a long), by plan for the account's and the plan
    /// grid's 上传 and by uuid for each grid's own 上传, and the uploaders send what it queued.
    /// </summary>
    public class MaterialUploadTests : ShenmaAccountTest
    {
        public MaterialUploadTests() : base(740000000)
        {
        }

        private static readonly string[] Changed = { ((int)ShenmaEnum.OnlineType.Add).ToString(), ((int)ShenmaEnum.OnlineType.Update).ToString(), ((int)ShenmaEnum.OnlineType.Delete).ToString() };

        /// <summary>What the check page queues of the rows it reads (a row with an error is not queued): uuids by tag.</summary>
        private Dictionary<ShenmaEnum.OnlineType, List<string>> Queue<TView, TColumn>(List<SqlWhere> wheres, TColumn uuid, TColumn plan, TColumn group, TColumn local, TColumn tag)
            where TView : class, new() where TColumn : struct
        {
            Dictionary<ShenmaEnum.OnlineType, List<string>> queued = new Dictionary<ShenmaEnum.OnlineType, List<string>>();
            BShenmaGrid<TView, TColumn>.GetDataReader(key, wheres, null, null, null, reader =>
            {
                while (reader.Read())
                {
                    Assert.NotEmpty(reader[plan.ToString()].ToString() + reader[group.ToString()].ToString());
                    long state = (long)reader[local.ToString()];
                    ShenmaEnum.OnlineType t = (ShenmaEnum.OnlineType)(long)reader[tag.ToString()];
                    if (state != 0) continue;
                    if (!queued.ContainsKey(t)) queued[t] = new List<string>();
                    queued[t].Add(reader[uuid.ToString()].ToString());
                }
            }, plan, group, uuid, local, tag);
            return queued;
        }

        /// <summary>The check of a plan's children (PlanCheck, 上传全部): the plan's changed rows.</summary>
        private Dictionary<ShenmaEnum.OnlineType, List<string>> ByPlan<TView, TColumn>(string planuuid, TColumn uuid, TColumn plan, TColumn group, TColumn local, TColumn tag)
            where TView : class, new() where TColumn : struct
        {
            return Queue<TView, TColumn>(new List<SqlWhere>
            {
                new SqlWhere { ColumnName = plan.ToString(), Search = SearchSign.Equal, Value = planuuid, Connection = ConnectionSign.And },
                new SqlWhere { ColumnName = tag.ToString(), Search = SearchSign.In, Value = Changed, Connection = ConnectionSign.And }
            }, uuid, plan, group, local, tag);
        }

        /// <summary>The check of a grid's own 上传 (SublinkCheck, GoldenCheck ...): the chosen rows.</summary>
        private Dictionary<ShenmaEnum.OnlineType, List<string>> ByUuid<TView, TColumn>(List<string> uuids, TColumn uuid, TColumn plan, TColumn group, TColumn local, TColumn tag)
            where TView : class, new() where TColumn : struct
        {
            return Queue<TView, TColumn>(new List<SqlWhere> { new SqlWhere { ColumnName = uuid.ToString(), Search = SearchSign.In, Value = uuids.ToArray(), Connection = ConnectionSign.And } },
                uuid, plan, group, local, tag);
        }

        private static SelectedData Selected(string uuid)
        {
            return new SelectedData { Uuids = new List<string> { uuid } };
        }

        private List<string> Online(string kind, long groupId, string field)
        {
            List<MMaterialInfo> materials = new List<MMaterialInfo>();
            new MaterialService(header).getMaterialByAdgroupId(kind, new[] { groupId }, ref materials);
            return materials.Select(m => m.fields[field]).ToList();
        }

        [Fact]
        public void AddedAndEditedSublinkGoldenAppAndProductAreQueuedAndReachThePlatform()
        {
            List<MCampaignInfo> campaigns = new List<MCampaignInfo>();
            new CampaignService(header).addCampaign(new List<MCampaignInfo> { new MCampaignInfo { campaignName = "绿植" } }, ref campaigns);
            List<MAdgroupInfo> groups = new List<MAdgroupInfo>();
            new AdgroupService(header).addAdgroup(new List<MAdgroupInfo> { new MAdgroupInfo { campaignId = campaigns[0].campaignId, adgroupName = "多肉", maxPrice = 1 } }, ref groups);
            new BAccountDown(user) { IsDownAll = true }.BeginDownLoadAccount(null, false, false);
            VPlan plan = Assert.Single(BPlan.GetList(key, null));
            VGroup group = Assert.Single(BGroup.GetList(key, null));
            MyItem planItem = new MyItem { Text = plan.PlanName, Value = plan.Planuuid, Id = plan.PlanId };
            MyItem groupItem = new MyItem { Text = group.GroupName, Value = group.Groupuuid, Id = group.GroupID };

            // The add windows' store (new rows, Tag Add).
            Assert.Null(RowAdder.Store(key, new VSublink { Description1 = "多肉", DescriptionUrl1 = "http://www.example.com/s" }, planItem, groupItem, r => r.Description1));
            Assert.Null(RowAdder.Store(key, new VAdvancedGolden { Title = "多肉大全", Description = "品种齐全" }, planItem, groupItem, r => r.Title));
            Assert.Null(RowAdder.Store(key, new VAPP { APPName = "多肉助手" }, planItem, groupItem, r => r.APPName));
            Assert.Null(RowAdder.Store(key, new VProducts { Content = "多肉植物" }, planItem, groupItem, r => r.Content));

            // 上传全部 / the plan grid's 上传: the plan's new rows are queued as adds and added.
            List<string> sublinks = ByPlan<VSublink, ESublink>(plan.Planuuid, ESublink.Sublinkuuid, ESublink.Planuuid, ESublink.Groupuuid, ESublink.LocalState, ESublink.Tag)[ShenmaEnum.OnlineType.Add];
            List<string> goldens = ByPlan<VAdvancedGolden, EAdvancedGolden>(plan.Planuuid, EAdvancedGolden.AdvancedGoldenUuid, EAdvancedGolden.Planuuid, EAdvancedGolden.Groupuuid, EAdvancedGolden.LocalState, EAdvancedGolden.Tag)[ShenmaEnum.OnlineType.Add];
            List<string> apps = ByPlan<VAPP, EAPP>(plan.Planuuid, EAPP.APPuuid, EAPP.Planuuid, EAPP.Groupuuid, EAPP.LocalState, EAPP.Tag)[ShenmaEnum.OnlineType.Add];
            List<string> products = ByPlan<VProducts, EProducts>(plan.Planuuid, EProducts.Uuid, EProducts.PlanUUid, EProducts.GroupUUid, EProducts.LocalState, EProducts.Tag)[ShenmaEnum.OnlineType.Add];
            Assert.Equal(4, new[] { sublinks, goldens, apps, products }.Count(l => l.Count == 1));
            Assert.Empty(new SublinksUpload(user).Add(sublinks));
            Assert.Empty(new AppUpload(user).Add(apps));
            Assert.Empty(new ProductsUploader(user).Add(products));

            // The editors change them (Tag Update); each grid's own 上传 queues its row as an update.
            Run(cb => BSublink.SublinkWordEdit(key, new WordEditorHelper<ESublink> { Coloums = new[] { ESublink.子链一名称 }, EditType = WordEditType.Replace, SourceValue = "多肉", TargetValue = "肉肉" }, Selected(sublinks[0]), cb));
            Run(cb => BAdvancedGolden.AdvancedGoldenEditor(key, new VAdvancedGolden { Title = "肉肉大全" }, Selected(goldens[0]), cb, EAdvancedGolden.Title));
            Run(cb => BAPP.APPEditor(key, new VAPP { APPName = "肉肉助手" }, Selected(apps[0]), cb, EAPP.APPName));
            Run(cb => BProducts.ProductsEditor(key, new VProducts { Content = "肉肉植物" }, Selected(products[0]), cb, EProducts.Content));
            Assert.Equal(sublinks, ByUuid<VSublink, ESublink>(sublinks, ESublink.Sublinkuuid, ESublink.Planuuid, ESublink.Groupuuid, ESublink.LocalState, ESublink.Tag)[ShenmaEnum.OnlineType.Update]);
            // (The 黄金地带 uploader reads every property of VAdvancedGolden, a WPF image among them, so
            // it does not run here: the row, never sent, stays an add.)
            Assert.Equal(goldens, ByUuid<VAdvancedGolden, EAdvancedGolden>(goldens, EAdvancedGolden.AdvancedGoldenUuid, EAdvancedGolden.Planuuid, EAdvancedGolden.Groupuuid, EAdvancedGolden.LocalState, EAdvancedGolden.Tag)[ShenmaEnum.OnlineType.Add]);
            Assert.Equal("肉肉大全", BAdvancedGolden.GetViewModel(key, goldens[0]).Title);
            Assert.Equal(apps, ByUuid<VAPP, EAPP>(apps, EAPP.APPuuid, EAPP.Planuuid, EAPP.Groupuuid, EAPP.LocalState, EAPP.Tag)[ShenmaEnum.OnlineType.Update]);
            Assert.Equal(products, ByUuid<VProducts, EProducts>(products, EProducts.Uuid, EProducts.PlanUUid, EProducts.GroupUUid, EProducts.LocalState, EProducts.Tag)[ShenmaEnum.OnlineType.Update]);
            Assert.Empty(new SublinksUpload(user).Update(sublinks));
            Assert.Empty(new AppUpload(user).Update(apps));
            Assert.Empty(new ProductsUploader(user).Update(products));

            long groupId = group.GroupID;
            Assert.Equal(new[] { "肉肉" }, Online("sublink", groupId, "Description1"));
            Assert.Equal(new[] { "肉肉助手" }, Online("app", groupId, "APPName"));
            Assert.Equal(new[] { "肉肉植物" }, Online("products", groupId, "Content"));
            // The rows are online again: the plan's check queues nothing.
            Assert.Empty(ByPlan<VSublink, ESublink>(plan.Planuuid, ESublink.Sublinkuuid, ESublink.Planuuid, ESublink.Groupuuid, ESublink.LocalState, ESublink.Tag));
            Assert.Empty(ByPlan<VAPP, EAPP>(plan.Planuuid, EAPP.APPuuid, EAPP.Planuuid, EAPP.Groupuuid, EAPP.LocalState, EAPP.Tag));
            Assert.Empty(ByPlan<VProducts, EProducts>(plan.Planuuid, EProducts.Uuid, EProducts.PlanUUid, EProducts.GroupUUid, EProducts.LocalState, EProducts.Tag));
        }
    }
}
