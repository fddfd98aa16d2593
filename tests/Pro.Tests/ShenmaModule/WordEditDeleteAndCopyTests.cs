using System;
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
    /// The word editor's 删除文字 tab (it names no text: the chosen columns are emptied) and its
    /// 复制原内容后再替换/添加/删除 box (NeedCopy: the edit goes to new copies, the originals stay),
    /// on downloaded rows, as far as the upload that sends them.
    /// </summary>
    public class WordEditDeleteAndCopyTests : ShenmaAccountTest
    {
        public WordEditDeleteAndCopyTests() : base(740000000)
        {
        }

        /// <summary>Downloads group 多肉 with keywords 多肉植物/多肉盆栽 and one idea (made on the platform); the group id.</summary>
        private long Download()
        {
            List<MCampaignInfo> campaigns = new List<MCampaignInfo>();
            new CampaignService(header).addCampaign(new List<MCampaignInfo> { new MCampaignInfo { campaignName = "花卉" } }, ref campaigns);
            List<MAdgroupInfo> groups = new List<MAdgroupInfo>();
            new AdgroupService(header).addAdgroup(new List<MAdgroupInfo> { new MAdgroupInfo { campaignId = campaigns[0].campaignId, adgroupName = "多肉", maxPrice = 1 } }, ref groups);
            long groupId = groups[0].adgroupId.Value;
            List<MKeywordInfo> keywords = new List<MKeywordInfo>();
            new KeywordService(header).addKeyword(new List<MKeywordInfo>
            {
                new MKeywordInfo { adgroupId = groupId, keyword = "多肉植物", price = 1, matchType = 0, destinationUrl = "http://www.example.com/k1" },
                new MKeywordInfo { adgroupId = groupId, keyword = "多肉盆栽", price = 1, matchType = 0, destinationUrl = "http://www.example.com/k2" }
            }, ref keywords);
            List<MCreativeInfo> creatives = new List<MCreativeInfo>();
            new CreativeService(header).addCreative(new List<MCreativeInfo> { new MCreativeInfo { adgroupId = groupId, title = "多肉植物批发", description1 = "品种齐全", destinationUrl = "http://www.example.com/i", displayUrl = "www.example.com" } }, ref creatives);
            new BAccountDown(user) { IsDownAll = true }.BeginDownLoadAccount(null, false, false);
            return groupId;
        }

        private static SelectedData Selected(IEnumerable<string> uuids)
        {
            return new SelectedData { Uuids = uuids.ToList() };
        }

        private List<MKeywordInfo> OnlineKeywords(long groupId)
        {
            List<MKeywordInfo> online = new List<MKeywordInfo>();
            new KeywordService(header).getKeywordByAdgroupId(new[] { groupId }, ref online);
            return online;
        }

        [Fact]
        public void DeleteTextEmptiesTheChosenColumnsAndTheUploadSendsThem()
        {
            long groupId = Download();
            List<string> uuids = BKeyWord.GetList(key, null).Select(k => k.KeyWorduuid).ToList();
            // 删除范围 全部 (关键词 and 访问URL) of both keywords, as btnDeleteSave_Click hands it over.
            Assert.Equal(2, Run(cb => BKeyWord.KeyWordWordEdit(key, new WordEditorHelper<EKeyWord> { Coloums = new[] { EKeyWord.关键词, EKeyWord.访问URL }, EditType = WordEditType.DelText }, Selected(uuids), cb)).Count);
            List<VKeyWord> rows = BKeyWord.GetViewModel(key, uuids);
            Assert.All(rows, k => Assert.Equal(new object[] { "", "", ShenmaEnum.OnlineType.Update }, new object[] { k.KeyWord, k.Url, k.Tag }));
            Assert.Empty(new KeywordUploader(user).Update(uuids));
            Assert.All(OnlineKeywords(groupId), k => Assert.Equal(new[] { "", "" }, new[] { k.keyword, k.destinationUrl }));

            // 删除范围 描述一 of the idea.
            VIdea idea = Assert.Single(BIdea.GetList(key, null));
            Assert.Single(Run(cb => BIdea.IdeaWordEdit(key, new WordEditorHelper<EIdea> { Coloums = new[] { EIdea.描述一 }, EditType = WordEditType.DelText }, Selected(new[] { idea.Ideauuid }), cb)));
            VIdea edited = BIdea.GetViewModel(key, idea.Ideauuid);
            Assert.Equal(new object[] { "", "多肉植物批发", ShenmaEnum.OnlineType.Update }, new object[] { edited.Description1, edited.Title, edited.Tag });
            Assert.Empty(new CreativeUploader(user).Update(new List<string> { idea.Ideauuid }));
            List<MCreativeInfo> online = new List<MCreativeInfo>();
            new CreativeService(header).getCreativeByAdgroupId(new[] { groupId }, ref online);
            Assert.Equal("", Assert.Single(online).description1);
        }

        [Fact]
        public void ReplaceWithCopyKeepsTheOriginalsAndAddsTheCopiesOnUpload()
        {
            long groupId = Download();
            List<VKeyWord> originals = BKeyWord.GetList(key, null).OrderBy(k => k.KeyWord, StringComparer.Ordinal).ToList();
            // 替换 多肉→肉肉 in 关键词名称 with 复制原内容后再替换 ticked.
            List<VKeyWord> reported = Run(cb => BKeyWord.KeyWordWordEdit(key, new WordEditorHelper<EKeyWord> { Coloums = new[] { EKeyWord.关键词 }, EditType = WordEditType.Replace, SourceValue = "多肉", TargetValue = "肉肉", NeedCopy = true }, Selected(originals.Select(k => k.KeyWorduuid)), cb)).Cast<VKeyWord>().ToList();

            List<VKeyWord> rows = BKeyWord.GetList(key, null);
            Assert.Equal(4, rows.Count);
            List<VKeyWord> kept = BKeyWord.GetViewModel(key, originals.Select(k => k.KeyWorduuid).ToList()).OrderBy(k => k.KeyWord, StringComparer.Ordinal).ToList();
            Assert.Equal(new[] { "多肉植物", "多肉盆栽" }, kept.Select(k => k.KeyWord).ToArray());
            Assert.All(kept, k => Assert.Equal(ShenmaEnum.OnlineType.Default, k.Tag));
            List<VKeyWord> copies = rows.Where(k => !originals.Any(o => o.KeyWorduuid == k.KeyWorduuid)).OrderBy(k => k.KeyWord, StringComparer.Ordinal).ToList();
            Assert.Equal(new[] { "肉肉植物", "肉肉盆栽" }, copies.Select(k => k.KeyWord).ToArray());
            Assert.All(copies, k => Assert.Equal(new object[] { ShenmaEnum.OnlineType.Add, 0L, originals[0].Groupuuid }, new object[] { k.Tag, k.KeyWordID, k.Groupuuid }));
            // The editor counts the reported rows as added: they are the copies.
            Assert.Equal(copies.Select(k => k.KeyWorduuid).OrderBy(u => u), reported.Select(k => k.KeyWorduuid).OrderBy(u => u));

            Assert.Empty(new KeywordUploader(user).Add(copies.Select(k => k.KeyWorduuid).ToList()));
            Assert.Equal(new[] { "多肉植物", "多肉盆栽", "肉肉植物", "肉肉盆栽" }, OnlineKeywords(groupId).Select(k => k.keyword).OrderBy(w => w, StringComparer.Ordinal).ToArray());

            // Unticked, the edit changes the rows themselves.
            Run(cb => BKeyWord.KeyWordWordEdit(key, new WordEditorHelper<EKeyWord> { Coloums = new[] { EKeyWord.关键词 }, EditType = WordEditType.Replace, SourceValue = "多肉", TargetValue = "绿植" }, Selected(new[] { kept[0].KeyWorduuid }), cb));
            Assert.Equal(4, BKeyWord.GetList(key, null).Count);
            Assert.Equal("绿植植物", BKeyWord.GetViewModel(key, kept[0].KeyWorduuid).KeyWord);
        }
    }
}
