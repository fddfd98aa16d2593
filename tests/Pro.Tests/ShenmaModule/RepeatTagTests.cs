using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;
using Pro.API.Shenma;
using Pro.API.Shenma.Model;
using Pro.Bll.Shenma;
using Pro.DalSqlite.Common;
using Pro.Model;
using Pro.Model.Common;
using Pro.Model.Enum;
using Pro.Model.Event;
using Pro.Model.Shenma;
using Pro.Model.TreeModels;
using Pro.ProjectInterfaces;
using Pro.ProShenma.CommonClass;
using Pro.ProShenma.Manager;
using Xunit;

namespace Pro.Tests.ShenmaModule
{
    /// <summary>
    /// The Shenma account database's RepeatTag is the row's own text (its plan or group is compared
    /// apart), as the repeat searches (重复关键词/重复创意) and the batch check read it, whoever
    /// wrote the row: the download, the 批量添加 window's check and save.
    /// </summary>
    public class RepeatTagTests : ShenmaAccountTest
    {
        public RepeatTagTests() : base(710000000)
        {
        }

        /// <summary>
        /// Downloads plan 花卉 with groups 多肉 (多肉植物) and 盆栽 (多肉植物, 多肉盆栽), the idea 多肉植物批发
        /// in both and 盆栽花卉 in 盆栽; gives the local uuid of 多肉.
        /// </summary>
        private string DownloadAccount()
        {
            List<MCampaignInfo> campaigns = new List<MCampaignInfo>();
            new CampaignService(header).addCampaign(new List<MCampaignInfo> { new MCampaignInfo { campaignName = "花卉" } }, ref campaigns);
            List<MAdgroupInfo> groups = new List<MAdgroupInfo>();
            new AdgroupService(header).addAdgroup(new List<MAdgroupInfo>
            {
                new MAdgroupInfo { campaignId = campaigns[0].campaignId, adgroupName = "多肉", maxPrice = 1 },
                new MAdgroupInfo { campaignId = campaigns[0].campaignId, adgroupName = "盆栽", maxPrice = 1 }
            }, ref groups);
            List<MKeywordInfo> keywords = new List<MKeywordInfo>();
            new KeywordService(header).addKeyword(new List<MKeywordInfo>
            {
                new MKeywordInfo { adgroupId = groups[0].adgroupId, keyword = "多肉植物", price = 1 },
                new MKeywordInfo { adgroupId = groups[1].adgroupId, keyword = "多肉植物", price = 1 },
                new MKeywordInfo { adgroupId = groups[1].adgroupId, keyword = "多肉盆栽", price = 1 }
            }, ref keywords);
            List<MCreativeInfo> creatives = new List<MCreativeInfo>();
            new CreativeService(header).addCreative(new List<MCreativeInfo>
            {
                new MCreativeInfo { adgroupId = groups[0].adgroupId, title = "多肉植物批发", description1 = "品种齐全", destinationUrl = "http://www.example.com/a" },
                new MCreativeInfo { adgroupId = groups[1].adgroupId, title = "多肉植物批发", description1 = "品种齐全", destinationUrl = "http://www.example.com/a" },
                new MCreativeInfo { adgroupId = groups[1].adgroupId, title = "盆栽花卉", description1 = "当天送达", destinationUrl = "http://www.example.com/b" }
            }, ref creatives);
            new BAccountDown(user) { IsDownAll = true }.BeginDownLoadAccount(null, false, false);
            return BGroup.GetList(key, null).Single(g => g.GroupName == "多肉").Groupuuid;
        }

        /// <summary>The keyword grid's words with the search-tree node selected.</summary>
        private List<string> Words(TreeBaseModel node)
        {
            return BKeyWord.GetList(key, MainManager.GetFilterSql(DataType.Keyword, new FilterEventArgs { TemplateSearchs = BShenmaSearch.GetTemplateSearchs(node) }))
                .Select(k => k.KeyWord).OrderBy(s => s, StringComparer.Ordinal).ToList();
        }

        [Fact]
        public void RepeatsOfADownloadedAccountAreFoundAcrossItsGroups()
        {
            DownloadAccount();
            Dictionary<string, TreeBaseModel> nodes = SearchTreeFilterTests.Nodes();

            string[] twice = { "多肉植物", "多肉植物" };
            Assert.Equal(twice, Words(nodes["快速筛选/重复关键词"]));
            Assert.Equal(twice, Words(nodes["重复关键词/账户内重复"]));
            Assert.Equal(twice, Words(nodes["重复关键词/计划内重复"]));
            Assert.Empty(Words(nodes["重复关键词/推广单元内重复"]));
            FilterEventArgs ideas = new FilterEventArgs { TemplateSearchs = BShenmaSearch.GetTemplateSearchs(nodes["快速筛选/重复创意"]) };
            Assert.Equal(new[] { "多肉植物批发", "多肉植物批发" }, BIdea.GetList(key, MainManager.GetFilterSql(DataType.Idea, ideas)).Select(i => i.Title).ToArray());

            // 批量添加 (lines naming plan and group): 多肉盆栽 into the downloaded group 多肉.
            List<string> lines = new List<string> { "花卉,多肉,多肉盆栽" };
            ShenmaBatchLines checkedLines = BKeyWord.KeyWordBatchCheck(key, lines, false, null);
            BKeyWord.KeyWordBatchContainSave(key, lines, false, checkedLines.PlanInsertLines, checkedLines.GroupInsertLines, checkedLines.InsertLines, checkedLines.UpdateLines, null);
            Assert.Equal(new[] { "多肉植物", "多肉植物", "多肉盆栽", "多肉盆栽" }, Words(nodes["重复关键词/账户内重复"]));
            Assert.Empty(Words(nodes["重复关键词/推广单元内重复"]));
        }
    }
}
