using System.Collections.Generic;
using System.Linq;
using System.Text;
using Jwsem.sogouapi;
using Jwsem.sogouapi.Model;
using Pro.Bidding.Enum;
using Pro.Bidding.Model.Common;
using Pro.Bidding.Model.Parameter;
using Pro.Bidding.SQLite;
using Pro.BidSogou.BidInstance;
using Pro.BidSogou.Bll.BidData;
using Pro.BidSogou.Bll.Download;
using Pro.BidSogou.Common;
using Pro.BidSogou.Model.BidData;
using Pro.BidSogou.Model.Config;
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
        private static SogouPlatformAccount ManagedAccount(long id)
        {
            SogouPlatformAccount account = SogouAccountTests.PlatformAccount(id, "pw");
            long planId = id * 10 + 1, groupId = id * 10 + 2;
            account.Plans.Add(new cpcPlanType { cpcPlanId = planId, cpcPlanName = "鲜花", budget = 50, pause = false, status = 21, regions = new List<int>() });
            account.Groups.Add(new cpcGrpType { cpcGrpId = groupId, cpcPlanId = planId, cpcGrpName = "玫瑰", maxPrice = 1.2, pause = false, status = 31 });
            account.Keywords.Add(new cpcType { cpcId = id * 10 + 3, cpcGrpId = groupId, cpc = "红玫瑰", price = 2.5, matchType = 1, pause = false, status = 35, visitUrl = "http://flower.example" });
            account.Keywords.Add(new cpcType { cpcId = id * 10 + 4, cpcGrpId = groupId, cpc = "白玫瑰", price = 1.1, matchType = 1, pause = false, status = 35, visitUrl = "http://flower.example" });
            account.Ideas.Add(new cpcIdeaType { cpcIdeaId = id * 10 + 5, cpcGrpId = groupId, title = "送花上门", description1 = "当天送达", visitUrl = "http://flower.example", showUrl = "flower.example", pause = false, status = 51 });
            if (AppGlobal.CurrentAccounts[id] == null)
                AppGlobal.CurrentAccounts.Add(new MBidAccount { AccountId = id, AccountName = "flower" + id, LoginName = "flower" + id, Password = "pw" });
            return account;
        }

        [Fact]
        public void DownloadPutsTheAccountStructureIntoTheLocalDatabase()
        {
            long id = SogouAccountTests.NewAccountId();
            ManagedAccount(id);
            BAllAccountDown down = new BAllAccountDown(new MBAcountAddOfJeson { AccountID = id, AccountName = "flower" + id, Password = "pw" });

            down.BeginDownLoadAccount(null, true);

            Assert.True(down.IsAllSucessed);
            DBKey key = new DBKey { Type = DBType.User, Key = id.ToString() };
            MPlan plan = Assert.Single(BPlanBase.GetList(key, null));
            Assert.Equal(id * 10 + 1, plan.PlanId);
            Assert.Equal("鲜花", plan.PlanName);
            Assert.Equal("玫瑰", Assert.Single(BGroupBase.GetList(key, null)).GroupName);
            List<MBidKeyword> keywords = BBidKeywordBase.GetList(key, null);
            Assert.Equal(new[] { "白玫瑰", "红玫瑰" }, keywords.Select(k => k.Keyword).OrderBy(k => k).ToArray());
            Assert.Equal(2.5, keywords.Single(k => k.KeywordID == id * 10 + 3).PCPrice);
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
    }
}
