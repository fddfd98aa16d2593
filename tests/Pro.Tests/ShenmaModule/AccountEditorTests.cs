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
using Pro.ProShenma.Editor.Adder;
using Xunit;

namespace Pro.Tests.ShenmaModule
{
    /// <summary>
    /// The Shenma account editor's jobs beneath its windows: the word editor's replace and URL
    /// edits (as its range lists name the columns), the 添加 windows' store of image links and
    /// products, the 包含 mode of 批量添加 关键词, and the plan editor's 推广地域/推广时段, each as far
    /// as the upload that sends it.
    /// </summary>
    public class AccountEditorTests : ShenmaAccountTest
    {
        public AccountEditorTests() : base(720000000)
        {
        }

        private static SelectedData Selected(params string[] uuids)
        {
            return new SelectedData { Uuids = uuids.ToList() };
        }

        /// <summary>Downloaded rows (Tag Default) of plan 花卉, group 多肉.</summary>
        private void Data()
        {
            BPlan.Table(key).Insert(new[] { new VPlan { Planuuid = "p1", PlanId = 11, PlanName = "花卉" } });
            BGroup.Table(key).Insert(new[] { new VGroup { Groupuuid = "g1", GroupID = 21, Planuuid = "p1", PlanID = 11, GroupName = "多肉", Price = 1 } });
            BKeyWord.Table(key).Insert(new[]
            {
                new VKeyWord { KeyWorduuid = "k1", KeyWordID = 31, Planuuid = "p1", Groupuuid = "g1", KeyWord = "多肉植物", Url = "http://www.example.com/k?from=sm&id=1", Price = 1 },
                new VKeyWord { KeyWorduuid = "k2", KeyWordID = 32, Planuuid = "p1", Groupuuid = "g1", KeyWord = "多肉盆栽", Url = "http://www.example.com/k", Price = 1 }
            });
            BIdea.Table(key).Insert(new[] { new VIdea { Ideauuid = "i1", IdeaID = 41, Planuuid = "p1", Groupuuid = "g1", Title = "多肉植物批发", Description1 = "品种齐全", VisitUrl = "http://www.example.com/i", ShowUrl = "www.example.com" } });
            BSublink.Table(key).Insert(new[] { new VSublink { Sublinkuuid = "s1", SublinkID = 51, Planuuid = "p1", Groupuuid = "g1", Description1 = "多肉", DescriptionUrl1 = "http://www.example.com/s" } });
            BAdvancedImgLink.Table(key).Insert(new[] { new VAdvancedImgLink { AdvancedImgLinkUuid = "a1", AdvancedImgLinkID = 61, Planuuid = "p1", Groupuuid = "g1", Title = "多肉", SubDescriptionUrl1 = "http://www.example.com/t" } });
        }

        [Fact]
        public void ReplaceAndUrlEditsChangeTheKeywordColumnTheRangeNames()
        {
            Data();
            // 文字编辑, 替换 in 关键词名称 (EKeyWord.关键词) of both keywords.
            Run(cb => BKeyWord.KeyWordWordEdit(key, new WordEditorHelper<EKeyWord> { Coloums = new[] { EKeyWord.关键词 }, EditType = WordEditType.Replace, SourceValue = "多肉", TargetValue = "肉肉" }, Selected("k1", "k2"), cb));
            List<VKeyWord> rows = BKeyWord.GetViewModel(key, new List<string> { "k1", "k2" }).OrderBy(k => k.KeyWorduuid).ToList();
            Assert.Equal(new[] { "肉肉植物", "肉肉盆栽" }, rows.Select(k => k.KeyWord).ToArray());
            Assert.All(rows, k => Assert.Equal(ShenmaEnum.OnlineType.Update, k.Tag));

            // 网址编辑, 修改为 in 访问URL (EKeyWord.TargetUrl).
            Run(cb => BKeyWord.KeyWordWordEdit(key, new WordEditorHelper<EKeyWord> { Coloums = new[] { EKeyWord.TargetUrl }, EditType = WordEditType.URL, UOpt = UrlOpt.Change, TargetValue = "http://www.example.com/new" }, Selected("k2"), cb));
            Assert.Equal("http://www.example.com/new", BKeyWord.GetViewModel(key, "k2").Url);

            // An empty 查找 text changes no row.
            Assert.Empty(Run(cb => BKeyWord.KeyWordWordEdit(key, new WordEditorHelper<EKeyWord> { Coloums = new[] { EKeyWord.关键词 }, EditType = WordEditType.Replace, SourceValue = "", TargetValue = "x" }, Selected("k1", "k2"), cb)));
        }

        [Fact]
        public void TheRangesOfTheOtherGridsReachTheirColumns()
        {
            Data();
            Run(cb => BIdea.IdeaWordEdit(key, new WordEditorHelper<EIdea> { Coloums = new[] { EIdea.AccessUrl }, EditType = WordEditType.URL, UOpt = UrlOpt.Change, TargetValue = "http://www.example.com/i2" }, Selected("i1"), cb));
            Run(cb => BIdea.IdeaWordEdit(key, new WordEditorHelper<EIdea> { Coloums = new[] { EIdea.标题, EIdea.描述一 }, EditType = WordEditType.Replace, SourceValue = "多肉", TargetValue = "肉肉" }, Selected("i1"), cb));
            VIdea idea = BIdea.GetViewModel(key, "i1");
            Assert.Equal(new[] { "http://www.example.com/i2", "肉肉植物批发" }, new[] { idea.VisitUrl, idea.Title });
            Assert.Equal(ShenmaEnum.OnlineType.Update, idea.Tag);

            Run(cb => BGroup.GroupWordEdit(key, new WordEditorHelper<EGroup> { Coloums = new[] { EGroup.推广单元名称 }, EditType = WordEditType.Replace, SourceValue = "多肉", TargetValue = "肉肉" }, Selected("g1"), cb));
            Run(cb => BPlan.PlanWordEdit(key, new WordEditorHelper<EPlan> { Coloums = new[] { EPlan.推广计划名称 }, EditType = WordEditType.Replace, SourceValue = "花卉", TargetValue = "绿植" }, Selected("p1"), cb));
            Assert.Equal("肉肉", BGroup.GetViewModel(key, "g1").GroupName);
            Assert.Equal("绿植", BPlan.GetViewModel(key, "p1").PlanName);

            // The sublink grid's edit reports the row it changed, which the editor counts.
            Assert.Single(Run(cb => BSublink.SublinkWordEdit(key, new WordEditorHelper<ESublink> { Coloums = new[] { ESublink.子链一名称 }, EditType = WordEditType.Replace, SourceValue = "多肉", TargetValue = "肉肉" }, Selected("s1"), cb)));
            Run(cb => BSublink.SublinkWordEdit(key, new WordEditorHelper<ESublink> { Coloums = new[] { ESublink.SL1Url }, EditType = WordEditType.URL, UOpt = UrlOpt.Change, TargetValue = "http://www.example.com/s2" }, Selected("s1"), cb));
            VSublink sublink = BSublink.GetViewModel(key, "s1");
            Assert.Equal(new[] { "肉肉", "http://www.example.com/s2" }, new[] { sublink.Description1, sublink.DescriptionUrl1 });
            Assert.Equal(ShenmaEnum.OnlineType.Update, sublink.Tag);

            Run(cb => BAdvancedImgLink.AdvancedImgLinkWordEdit(key, new WordEditorHelper<EAdvancedImgLink> { Coloums = new[] { EAdvancedImgLink.标题 }, EditType = WordEditType.Replace, SourceValue = "多肉", TargetValue = "肉肉" }, Selected("a1"), cb));
            Run(cb => BAdvancedImgLink.AdvancedImgLinkWordEdit(key, new WordEditorHelper<EAdvancedImgLink> { Coloums = new[] { EAdvancedImgLink.Target1Url }, EditType = WordEditType.URL, UOpt = UrlOpt.Change, TargetValue = "http://www.example.com/t2" }, Selected("a1"), cb));
            VAdvancedImgLink link = BAdvancedImgLink.GetViewModel(key, "a1");
            Assert.Equal(new[] { "肉肉", "http://www.example.com/t2" }, new[] { link.Title, link.SubDescriptionUrl1 });
        }

        [Fact]
        public void UrlEditRemovesAParameterOrTheLink()
        {
            Data();
            Run(cb => BKeyWord.KeyWordWordEdit(key, new WordEditorHelper<EKeyWord> { Coloums = new[] { EKeyWord.TargetUrl }, EditType = WordEditType.URL, UOpt = UrlOpt.Remove, TargetValue = "from" }, Selected("k1"), cb));
            Assert.Equal("http://www.example.com/k?id=1", BKeyWord.GetViewModel(key, "k1").Url);
            Run(cb => BKeyWord.KeyWordWordEdit(key, new WordEditorHelper<EKeyWord> { Coloums = new[] { EKeyWord.TargetUrl }, EditType = WordEditType.URL, UOpt = UrlOpt.Delete }, Selected("k1"), cb));
            Assert.Equal("", BKeyWord.GetViewModel(key, "k1").Url);
        }

        /// <summary>Downloads plan 花卉 with group 多肉 (made on the platform); the add windows' choices of them.</summary>
        private MyItem[] DownloadPlanAndGroup()
        {
            List<MCampaignInfo> campaigns = new List<MCampaignInfo>();
            new CampaignService(header).addCampaign(new List<MCampaignInfo> { new MCampaignInfo { campaignName = "花卉" }, new MCampaignInfo { campaignName = "绿植" } }, ref campaigns);
            List<MAdgroupInfo> groups = new List<MAdgroupInfo>();
            new AdgroupService(header).addAdgroup(new List<MAdgroupInfo> { new MAdgroupInfo { campaignId = campaigns[0].campaignId, adgroupName = "多肉", maxPrice = 1 } }, ref groups);
            new BAccountDown(user) { IsDownAll = true }.BeginDownLoadAccount(null, false, false);
            VPlan plan = BPlan.GetList(key, null).Single(p => p.PlanName == "花卉");
            VGroup group = BGroup.GetList(key, null).Single();
            return new[] { new MyItem { Text = plan.PlanName, Value = plan.Planuuid, Id = plan.PlanId }, new MyItem { Text = group.GroupName, Value = group.Groupuuid, Id = group.GroupID } };
        }

        private List<MMaterialInfo> Online(string kind, long groupId)
        {
            List<MMaterialInfo> materials = new List<MMaterialInfo>();
            new MaterialService(header).getMaterialByAdgroupId(kind, new[] { groupId }, ref materials);
            return materials;
        }

        [Fact]
        public void AddedImageLinksAreStoredNew()
        {
            MyItem[] target = DownloadPlanAndGroup();
            foreach (string title in new[] { "多肉植物", "多肉盆栽" })
            {
                Assert.Null(RowAdder.Store(key, new VAdvancedImgLink { Title = title, Description = "品种齐全" }, target[0], target[1], r => r.Title));
            }
            List<VAdvancedImgLink> added = BAdvancedImgLink.GetList(key, null);
            Assert.Equal(2, added.Count);
            Assert.All(added, r => Assert.Equal(ShenmaEnum.OnlineType.Add, r.Tag));
            Assert.Equal(2, added.Select(r => r.RepeatTag).Distinct().Count());
            // (Their upload reads every property of VAdvancedImgLink, a WPF image among them, so it
            // does not run here.)
        }

        [Fact]
        public void AddedProductsKeepPlanGroupAndContentAndTheirEditIsUploaded()
        {
            MyItem[] target = DownloadPlanAndGroup();
            foreach (string content in new[] { "多肉植物", "多肉盆栽" })
            {
                Assert.Null(RowAdder.Store(key, new VProducts { Content = content }, target[0], target[1], r => r.Content));
            }
            List<VProducts> added = BProducts.GetList(key, null).OrderBy(p => p.Content, StringComparer.Ordinal).ToList();
            Assert.All(added, p => Assert.Equal(new object[] { target[0].Value, target[1].Value, target[1].Id }, new object[] { p.PlanUUid, p.GroupUUid, p.GroupID }));
            Assert.Equal(new[] { "多肉植物", "多肉盆栽" }, added.Select(p => p.Content).ToArray());

            List<string> uuids = added.Select(p => p.Uuid).ToList();
            Assert.Empty(new ProductsUploader(user).Add(uuids));
            Run(cb => BProducts.ProductsEditor(key, new VProducts { Content = "多肉花盆" }, Selected(uuids[0]), cb, EProducts.Content));
            Assert.Equal(ShenmaEnum.OnlineType.Update, BProducts.GetViewModel(key, uuids[0]).Tag);
            Assert.Empty(new ProductsUploader(user).Update(new List<string> { uuids[0] }));
            Assert.Equal(new[] { "多肉盆栽", "多肉花盆" }, Online("products", target[1].Id).Select(m => m.fields["Content"]).OrderBy(c => c, StringComparer.Ordinal).ToArray());
        }

        [Fact]
        public void ContainModeBatchSaveReportsEachRowAndEnds()
        {
            List<string> lines = new List<string> { "花卉,多肉,多肉植物", "花卉,多肉,多肉盆栽" };
            ShenmaBatchLines checkedLines = BKeyWord.KeyWordBatchCheck(key, lines, false, null);
            List<BatchHelper> reported = new List<BatchHelper>();
            MyAsyncCallbackModel.StateType last = MyAsyncCallbackModel.StateType.NORMAL;
            // As KeywordBatchValidate.BatchCallback reads the reports: each row as Processing, then Completed.
            BKeyWord.KeyWordBatchContainSave(key, lines, false, checkedLines.PlanInsertLines, checkedLines.GroupInsertLines, checkedLines.InsertLines, checkedLines.UpdateLines, ar =>
            {
                MyAsyncCallbackModel state = (MyAsyncCallbackModel)ar.AsyncState;
                if (state.State == MyAsyncCallbackModel.StateType.Processing) reported.Add((BatchHelper)state.Tag);
                last = state.State;
            });

            Assert.Equal(MyAsyncCallbackModel.StateType.Completed, last);
            Assert.Equal(new[] { BatchType.Plan, BatchType.Group, BatchType.KeywordInsert, BatchType.KeywordInsert }, reported.Select(l => l.Type).ToArray());
            Assert.Equal("花卉", ((VPlan)reported[0].Tag).PlanName);
            Assert.Equal("多肉", ((VGroup)reported[1].Tag).GroupName);
            Assert.Equal(new[] { "多肉植物", "多肉盆栽" }, reported.Skip(2).Select(l => ((VKeyWord)l.Tag).KeyWord).ToArray());
            Assert.Equal(2, BKeyWord.GetList(key, null).Count);
        }

        [Fact]
        public void SelectModeErrorLinesNameTheGroupTheyWereCheckedAgainst()
        {
            Data();
            BGroup.Table(key).Insert(new[] { new VGroup { Groupuuid = "g2", GroupID = 22, Planuuid = "p1", PlanID = 11, GroupName = "仙人掌", Price = 1 } });
            List<ShenmaBatchTarget> targets = new[] { "g1", "g2" }.Select(g => new ShenmaBatchTarget { Planuuid = "p1", Groupuuid = g }).ToList();
            // As PhoneBatchValidate lists them under the ticked groups: a bad number is an error under each.
            ShenmaBatchLines checkedLines = BPhone.PhoneBatchCheck(key, new List<string> { "12", "13800000000" }, false, targets);
            Assert.Equal(new[] { "g1", "g2" }, checkedLines.ErrorLines.Select(l => l.Groupuuid).ToArray());
            Assert.Equal(new[] { "g1", "g2" }, checkedLines.InsertLines.Select(l => l.Groupuuid).ToArray());
        }

        [Fact]
        public void EditedPlanRegionsAndScheduleAreUploaded()
        {
            DownloadPlanAndGroup();
            List<VPlan> plans = BPlan.GetList(key, null).OrderBy(p => p.PlanName, StringComparer.Ordinal).ToList();
            string schedule = "[{\"weekDay\":1,\"startHour\":8,\"endHour\":20}]";
            // What the plan editor's 推广地域 and 推广时段 save: chosen regions, or the account's.
            Run(cb => BPlan.PlanEditor(key, new VPlan { Regions = "[\"北京\",\"上海\"]", Schedule = schedule }, Selected(plans[0].Planuuid), cb, EPlan.Regions, EPlan.Schedule));
            Run(cb => BPlan.PlanEditor(key, new VPlan { Regions = "使用账户推广地域", Schedule = schedule }, Selected(plans[1].Planuuid), cb, EPlan.Regions, EPlan.Schedule));
            Assert.Empty(new PlanUploader(user).Update(plans.Select(p => p.Planuuid).ToList()));

            List<MCampaignInfo> online = new List<MCampaignInfo>();
            new CampaignService(header).getCampaignByCampaignId(plans.Select(p => p.PlanId).ToArray(), ref online);
            Assert.Equal(new[] { "北京", "上海" }, online[0].regionTarget);
            Assert.Empty(online[1].regionTarget);
            Assert.All(online, c => Assert.Equal(schedule, c.schedule));
        }
    }
}
