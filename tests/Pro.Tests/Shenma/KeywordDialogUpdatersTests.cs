using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Jw.SDK.Feed.Huichuan;
using Jw.SDK.Feed.Huichuan.Model;
using KeywordBidSync;
using KeywordRegionBidding;
using Pro.Bidding.SQLite;
using Pro.BidShenma.Bll.BidData;
using Pro.BidShenma.Bll.BidTask;
using Pro.BidShenma.Model.BidData;
using Xunit;

namespace Pro.Tests.Shenma
{
    /// <summary>
    /// The updaters the Shenma bid client's keyword page dialogs hand their values to (修改出价, 推广地域): what they
    /// send to the platform and what they store where the page reads. Their task and progress-window frames are
    /// WPF-bound, so the steps beneath them are called as those frames call them.
    /// </summary>
    public class KeywordDialogUpdatersTests
    {
        private static object Call(object updater, string step, params object[] args)
        {
            return updater.GetType().GetMethod(step, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(updater, args);
        }

        [Fact]
        public void PriceAndRegionChangesLandInTheRowsThePageReads()
        {
            long accountId = AccountDownloadTests.NewAccountId();
            DBKey key = BTask.AccountKey(accountId);
            Assert.True(BBidKeywordBase.Insert(key, new MBidKeyword { KeywordID = 31, AccountID = accountId, PlanID = 21, GroupID = 11, Keyword = "红玫瑰", MobilePrice = 1.5 }));
            Assert.True(BBidKeywordBase.Insert(key, new MBidKeyword { KeywordID = 32, AccountID = accountId, PlanID = 21, GroupID = 11, Keyword = "绿萝", MobilePrice = 0.7 }));
            Assert.True(BPlanBase.Insert(key, new MPlan { PlanId = 21, AccountID = accountId, PlanName = "鲜花", DefaultRegion = "110000" }));
            Platform.Put(accountId, new AccountInfo { UserName = "shop" }, new[] { new GroupInfo { GroupId = 21, AllRegion = ERegionType.全部地区 } }, new PlanInfo[0], new IdeaInfo[0],
                new[] { new KeywordInfo { GroupId = 21, PlanId = 11, KeywordId = 31, Keyword = "红玫瑰", Price = 1.5 }, new KeywordInfo { GroupId = 21, PlanId = 11, KeywordId = 32, Keyword = "绿萝", Price = 0.7 } });
            List<long> ids = new List<long> { 31, 32 };

            // 统一出价 1.2.
            Call(new BidPriceUpdater(key, ids), "EditKeywordPrices", accountId, ids.Select(id => new KeywordEdit { KeywordId = id, Price = 1.2 }).ToList(), new Dictionary<long, MBidKeyword>());
            // 推广地域 北京.
            Call(new KeywordRegionBidder(), "EditPlanRegions", accountId, ERegionType.部分地区, new List<int> { 110000 }, new List<long> { 21 });

            Assert.All(Keyword.List(accountId, ids.ToArray(), EIdType.keywordId).Datas, k => Assert.Equal(1.2, k.Price));
            Assert.All(BBidKeyword.GetList(key, ids), k => Assert.Equal(1.2, k.MobilePrice));
            Assert.Equal(new[] { 110000 }, Group.List(accountId, new long[] { 21 }).Datas.Single().Regions);
            Assert.Contains("110000", Assert.Single(BPlanBase.GetList(key)).Regions);
        }
    }
}
