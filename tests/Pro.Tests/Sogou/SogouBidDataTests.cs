using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Jwsem.sogouapi;
using Jwsem.sogouapi.Model;
using Pro.Bidding.Enum;
using Pro.Bidding.Model;
using Pro.Bidding.Model.Algorithm;
using Pro.Bidding.Model.Common;
using Pro.Bidding.Model.Parameter;
using Pro.BidSogou.BidInstance;
using Pro.BidQH360.Platform;
using Pro.BidSogou.Common;
using Pro.BidSogou.Common.BidOperation;
using Pro.Bll.Sogou;
using Pro.Model;
using Pro.Model.Sogou;
using Pro.ProjectInterfaces;
using Pro.RoutedProtocol;
using Xunit;


namespace Pro.Tests.Sogou
{
    [Collection("Sogou")]
    public class SogouBidDataTests
    {
        static SogouBidDataTests()
        {
            // The platform's download files are GBK text.
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            WpfTypesOnLinux.Install();
        }

        /// <summary>
        /// An account the platform knows (one plan, one group, two keywords, one creative) and the
        /// client works on.
        /// </summary>
        internal static SogouPlatformAccount ManagedAccount(long id)
        {
            SogouPlatformAccount account = SogouAccountTests.PlatformAccount(id, "pw");
            long planId = id * 10 + 1, groupId = id * 10 + 2;
            account.Plans.Add(new cpcPlanType { cpcPlanId = planId, cpcPlanName = "鲜花", budget = 50, pause = false, status = 11, regions = new List<int>() });
            account.Groups.Add(new cpcGrpType { cpcGrpId = groupId, cpcPlanId = planId, cpcGrpName = "玫瑰", maxPrice = 1.2, pause = false, status = 21 });
            account.Keywords.Add(new cpcType { cpcId = id * 10 + 3, cpcGrpId = groupId, cpc = "红玫瑰", price = 2.5, matchType = 1, pause = false, status = 35, visitUrl = "http://flower.example" });
            account.Keywords.Add(new cpcType { cpcId = id * 10 + 4, cpcGrpId = groupId, cpc = "白玫瑰", price = 1.1, matchType = 1, pause = false, status = 35, visitUrl = "http://flower.example" });
            account.Ideas.Add(new cpcIdeaType { cpcIdeaId = id * 10 + 5, cpcGrpId = groupId, title = "送花上门", description1 = "当天送达", visitUrl = "http://flower.example", showUrl = "flower.example", pause = false, status = 44 });
            if (AppGlobal.CurrentAccounts[id] == null)
                AppGlobal.CurrentAccounts.Add(new MBidAccount { AccountId = id, AccountName = "flower" + id, LoginName = "flower" + id, Password = "pw" });
            return account;
        }

        /// <summary>
        /// 账户下载 of the keyword-bidding page: what it sends to the shell (RoutedManager.Send), with the account's setting.
        /// </summary>
        internal static ResultRouted AccountDownload(long id, string password)
        {
            RuntimeHelpers.RunClassConstructor(typeof(Pro.ProBiddingAd.Sogou.ProjectMain).TypeHandle);
            ISettingItem item = new ISettingItem { AccountID = id.ToString(), AccountName = "flower" + id, AccountPassword = password, Platform = PlatformType.SogouWeb };
            return RoutedManager.Send(new Routed { Navigation = NavigationType.VersionManager, Operation = OperationType.AccountAdd, Value = item });
        }

        [Fact]
        public void AccountDownloadFillsWhatTheBiddingPageReads()
        {
            long id = SogouAccountTests.NewAccountId();
            SogouPlatformAccount account = ManagedAccount(id);
            account.Plans.Add(new cpcPlanType { cpcPlanId = id * 10 + 6, cpcPlanName = "绿植", budget = 20, pause = false, status = 11, regions = new List<int>() });

            Assert.Equal(ResultRouted.EState.Complete, AccountDownload(id, "pw").State);

            // The page's tree and grid (account key of the tree, keyword ids of the grid).
            DBKey page = new DBKey { Type = DBType.Account, Key = id.ToString() };
            Assert.Equal(new[] { "绿植", "鲜花" }, BPlan.GetTreePlans(page).Select(p => p.PlanName).OrderBy(n => n).ToArray());
            Assert.Equal("玫瑰", Assert.Single(BGroup.GetTreeGroups(page, (id * 10 + 1).ToString())).GroupName);
            // The grid's "real keywords only" condition (BiddingSettings.cs).
            List<string> ids = BKeyword.GetKeywordIds(page, new List<SqlWhere> { new SqlWhere { Connection = ConnectionSign.None, ColumnName = EKeyWord.keywordId.ToString(), Search = SearchSign.EqualNum, Value = "0" } }, new List<SqlSort>());
            List<VKeyWord> keywords = BKeyword.GetBiddingList(page, ids);
            Assert.Equal(new[] { "白玫瑰", "红玫瑰" }, keywords.Select(k => k.KeyWord).OrderBy(k => k).ToArray());
            VKeyWord red = keywords.Single(k => k.KeyWordID == id * 10 + 3);
            Assert.Equal(2.5, red.Price);
            Assert.Equal("鲜花", red.VPlanName);
            Assert.Equal("玫瑰", red.VGroupName);
            Assert.Equal(new[] { "http://flower.example" }, BIdea.GetUrlListByAdgroupId(page, id * 10 + 2));
        }

        [Fact]
        public void AWrongPasswordStopsTheDownloadAndSaysSo()
        {
            long id = SogouAccountTests.NewAccountId();
            ManagedAccount(id);

            ResultRouted result = AccountDownload(id, "wrong");

            Assert.Equal(ResultRouted.EState.fail, result.State);
            Assert.Contains("用户名或密码错误", (string)result.Value);
            Assert.Empty(BPlan.GetTreePlans(new DBKey { Type = DBType.Account, Key = id.ToString() }));
        }

        [Fact]
        public void ACpcUpdateReachesThePlatform()
        {
            long id = SogouAccountTests.NewAccountId();
            SogouPlatformAccount account = ManagedAccount(id);
            long keywordId = id * 10 + 3;
            BidPCInstance instance = new BidPCInstance();

            BidEnum.ECompleteStatus status = instance.UpdateKeywodPrice(new ParaUpdateKPrice { AccountId = id, KeywordId = keywordId, KeywordPrice = 3.45m });

            Assert.Equal(BidEnum.ECompleteStatus.eSuccess, status);
            var read = new Jwsem.sogouapi.Api.CpcService(AppGlobal.GetAuthHeader(id)).getCpcByCpcId(new cpcGetCpcByCpcIdReq { cpcIds = new List<long> { keywordId } });
            Assert.Equal(3.45, Assert.Single(read.body.cpcTypes).price);
            Assert.Equal(3.45, account.Keywords.Single(k => k.cpcId == keywordId).price);
        }

        [Fact]
        public void PausingARunWhoseRankLookupWaitsForAChannelReleasesIt()
        {
            long id = SogouAccountTests.NewAccountId();
            MCancelToken cancel = new MCancelToken();
            ParaWebAdPostion para = new ParaWebAdPostion { AccountId = id, KeywordId = id * 10 + 3, Keyword = "红玫瑰", RegionCode = 1000, MCancle = cancel };
            // No search channel is granted, so the lookup waits in the preview queue until the run is paused.
            Task<BidEnum.ECompleteStatus> run = Task.Run(() => new BidPCInstance().GetAdPostionWebManager(para));
            Thread.Sleep(1000);
            cancel.IsCancle = true;

            Assert.True(run.Wait(10000));
            Assert.Equal(BidEnum.ECompleteStatus.OperationIsCancle, run.Result);
        }

        [Fact]
        public void EachRivalGroupKeepsItsOwnRank()
        {
            // A preview page as the preview service hands it on: two top ads, one right ad.
            MPreviewSemAd page = new MPreviewSemAd();
            page.left.Add(new MPreviewSemAdItem { u = "www.a.example" });
            page.left.Add(new MPreviewSemAdItem { u = "www.b.example" });
            page.right.Add(new MPreviewSemAdItem { u = "www.c.example" });
            var rivals = new Dictionary<BidEnum.ECmpGroupBidType, List<string>>
            {
                { BidEnum.ECmpGroupBidType.OnlyBidGroup, new List<string> { "b.example" } },
                { BidEnum.ECmpGroupBidType.FilterGroup, new List<string> { "c.example" } }
            };

            MAdPostion found = MyAdPostionOper.GetSogouAdPostion(page, rivals, false, null, false, 0);

            Assert.Equal(2, found.RivalsRankDic[BidEnum.ECmpGroupBidType.OnlyBidGroup].RivalsRanking);
            Assert.Equal(BidEnum.EPostionType.AthwartLeft_B, found.RivalsRankDic[BidEnum.ECmpGroupBidType.FilterGroup].RivalsPostion);
            Assert.Equal(1, found.RivalsRankDic[BidEnum.ECmpGroupBidType.FilterGroup].RivalsRanking);
        }
    }
}
