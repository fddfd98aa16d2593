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
    /// A keyword of the platform stand-in is downloaded into the local database, its price is
    /// edited there (the row becomes changed) and uploaded: the platform then holds the new
    /// price and the local row is unchanged again.
    /// </summary>
    public class KeywordUploadTests : ShenmaAccountTest
    {
        public KeywordUploadTests() : base(700000000)
        {
        }

        private long AddOnlineKeyword(string word, double price)
        {
            List<MCampaignInfo> campaigns = new List<MCampaignInfo>();
            Assert.Equal(Pro.API.Shenma.MyEnum.ResultStatus.SUCCESS, new CampaignService(header).addCampaign(new List<MCampaignInfo> { new MCampaignInfo { campaignName = "鲜花" } }, ref campaigns).Status);
            List<MAdgroupInfo> groups = new List<MAdgroupInfo>();
            Assert.Equal(Pro.API.Shenma.MyEnum.ResultStatus.SUCCESS, new AdgroupService(header).addAdgroup(new List<MAdgroupInfo> { new MAdgroupInfo { campaignId = campaigns[0].campaignId, adgroupName = "玫瑰", maxPrice = 1 } }, ref groups).Status);
            List<MKeywordInfo> keywords = new List<MKeywordInfo>();
            Assert.Equal(Pro.API.Shenma.MyEnum.ResultStatus.SUCCESS, new KeywordService(header).addKeyword(new List<MKeywordInfo> { new MKeywordInfo { adgroupId = groups[0].adgroupId, keyword = word, price = price, matchType = 0 } }, ref keywords).Status);
            return keywords[0].keywordId.Value;
        }

        [Fact]
        public void AnEditedKeywordPriceIsUploadedToThePlatform()
        {
            long keywordId = AddOnlineKeyword("玫瑰花", 1.0);
            BAccountDown down = new BAccountDown(user) { IsDownAll = true };
            down.BeginDownLoadAccount(null, false, false);
            VKeyWord local = Assert.Single(BKeyWord.GetList(key, null));
            Assert.Equal(keywordId, local.KeyWordID);
            Assert.Equal(ShenmaEnum.OnlineType.Default, local.Tag);

            Run(done => BKeyWord.KeywordEditor(key, new VKeyWord { Price = 2.5 }, new SelectedData { Uuids = new List<string> { local.KeyWorduuid } }, done, EKeyWord.Price));
            VKeyWord edited = BKeyWord.GetViewModel(key, local.KeyWorduuid);
            Assert.Equal(2.5, edited.Price);
            Assert.Equal(ShenmaEnum.OnlineType.Update, edited.Tag);

            List<string> failed = new List<string>();
            new KeywordUploader(user).Update(new List<string> { local.KeyWorduuid }, ref failed);
            Assert.Empty(failed);

            List<MKeywordInfo> online = new List<MKeywordInfo>();
            new KeywordService(header).getKeywordByKeywordId(new[] { keywordId }, ref online);
            Assert.Equal(2.5, Assert.Single(online).price);
            Assert.Equal(ShenmaEnum.OnlineType.Default, BKeyWord.GetViewModel(key, local.KeyWorduuid).Tag);
        }

        [Fact]
        public void AnAccountDownloadEndsInTheStateThePageTakesAsFinished()
        {
            AddOnlineKeyword("玫瑰花", 1.0);
            BAccountDown down = new BAccountDown(user) { IsDownAll = true };
            AsyncDownEventArgs last = null;
            down.AsyncDownCallback += (r, e) => last = e;
            down.BeginDownLoadAccount(null, false, false);

            // The progress window (DownloadProgress) sets Completed on this last report.
            Assert.Equal(EnumProgressType.DataLoading, last.ProgressType);
            Assert.Equal(EnumState.Completed, last.State);
        }

        [Fact]
        public void AKeywordThePlatformRefusesStaysChangedAndIsReported()
        {
            long keywordId = AddOnlineKeyword("百合花", 1.0);
            BAccountDown down = new BAccountDown(user) { IsDownAll = true };
            down.BeginDownLoadAccount(null, false, false);
            VKeyWord local = Assert.Single(BKeyWord.GetList(key, null));
            new KeywordService(header).deleteKeyword(new[] { keywordId });

            local.Price = 3;
            local.Tag = ShenmaEnum.OnlineType.Update;
            BKeyWord.Table(key).Update(new[] { local });
            List<UploadFailedArgs> reports = new List<UploadFailedArgs>();
            KeywordUploader uploader = new KeywordUploader(user);
            uploader.OnFailed += (s, e) => reports.Add(e);
            List<string> failed = new List<string>();
            uploader.Update(new List<string> { local.KeyWorduuid }, ref failed);

            Assert.Equal(local.KeyWorduuid, Assert.Single(failed));
            Assert.Equal("百合花", Assert.Single(reports).ItemName);
            Assert.Equal(ShenmaEnum.OnlineType.Update, BKeyWord.GetViewModel(key, local.KeyWorduuid).Tag);
        }
    }
}
