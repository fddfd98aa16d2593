using System;
using System.Linq;
using Jw.Common;
using Jw.SDK;
using Jw.SDK.Feed.Huichuan;
using Jw.SDK.Feed.Huichuan.Model;
using Pro.Bidding.SQLite;
using Pro.BidShenma.Bll;
using Pro.BidShenma.Bll.BidData;
using Pro.BidShenma.Model.BidData;
using Pro.Model.Enum;
using Xunit;

namespace Pro.Tests.Shenma
{
    public class AccountDownloadTests
    {
        private static readonly object initLock = new object();
        private static bool handlersRegistered;

        internal static long NewAccountId() => 900000000L + new Random().Next(1, 99999999);

        internal static void RegisterHandlers()
        {
            lock (initLock)
            {
                if (handlersRegistered) return;
                DataManager.Init();
                handlersRegistered = true;
            }
        }

        [Fact]
        public void RedownloadReplacesTheLocalStructureAndKeepsPlanRegions()
        {
            RegisterHandlers();
            long accountId = NewAccountId();
            var key = new DBKey { Type = DBType.日志账号, Key = accountId.ToString() };
            // An earlier download left plan 11 with its default region and a plan the platform no longer has.
            Assert.True(BPlanBase.Insert(key, new MPlan { PlanId = 11, AccountID = accountId, PlanName = "old", DefaultRegion = "100" }));
            Assert.True(BPlanBase.Insert(key, new MPlan { PlanId = 12, AccountID = accountId, PlanName = "gone", DefaultRegion = "200" }));
            Platform.Put(accountId, new AccountInfo { UserName = "shop", Balance = 5, Budget = 300 },
                new[] { new GroupInfo { GroupId = 11, GroupName = "鲜花", Budget = 50, Pause = false, AllRegion = ERegionType.全部地区, DeliveryMode = EDeliveryMode.均匀投放 } },
                new[] { new PlanInfo { GroupId = 11, PlanId = 21, PlanName = "玫瑰", Paused = true }, new PlanInfo { GroupId = 11, PlanId = 22, PlanName = "百合", Paused = false } },
                new[] { new IdeaInfo { GroupId = 11, PlanId = 21, IdeaId = 41, Content = new IdeaContent { Title = "It's 'fresh'", TargetUrl = "http://shop.test/?a=1&b='2'" } } },
                new[] { new KeywordInfo { GroupId = 11, PlanId = 21, KeywordId = 31, Keyword = "红玫瑰", Price = 1.5, Status = 7, MatchType = 1, ShowQ = 3 } });
            var progress = new ProgressGroup("download");

            DownloadManager.DownloadAccount(Auth.GetAuth(EPlatform.SM, accountId), new AccountDown { DelLocalData = true }, progress);

            Assert.Equal(ProgressState.Success, progress.State);
            var account = BAccount.GetList(key);
            Assert.Equal("shop", account.AccountName);
            Assert.Equal(300, account.Budget);
            var plan = Assert.Single(BPlanBase.GetList(key, null, null, null, null));
            Assert.Equal(11, plan.PlanId);
            Assert.Equal("鲜花", plan.PlanName);
            Assert.Equal("100", plan.DefaultRegion);
            var groups = BGroupBase.GetList(key, null, null, null, null).OrderBy(g => g.GroupID).ToList();
            Assert.Equal(new long[] { 21, 22 }, groups.Select(g => g.GroupID));
            Assert.Equal(new[] { "玫瑰", "百合" }, groups.Select(g => g.GroupName));
            Assert.Equal(new[] { 1, 0 }, groups.Select(g => g.Pause));
            var idea = Assert.Single(BIdeaBase.GetList(key, null, null, null, null));
            Assert.Equal("It's 'fresh'", idea.Title);
            Assert.Equal("http://shop.test/?a=1&b='2'", idea.VisitUrl);
            var keyword = Assert.Single(BBidKeywordBase.GetList(key, null, null, null, null));
            Assert.Equal("红玫瑰", keyword.Keyword);
            Assert.Equal(1.5, keyword.MobilePrice);
            Assert.Equal(ShenmaEnum.OnlineStatus.Shenma_KeyWord_Effective, keyword.OnlineStatus);
            Assert.Equal(11, keyword.PlanID);
            var rule = Assert.Single(BBidKeywordRulesBase.GetList(key, null, null, null, null));
            Assert.Equal(31, rule.KeyWordID);
        }
    }
}
