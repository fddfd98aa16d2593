using System.Collections.Generic;
using Jw.SDK.Feed.Huichuan;
using Jw.SDK.Feed.Huichuan.Model;
using Pro.Bidding.BidHandler;
using Pro.Bidding.Model;
using Pro.Bidding.SQLite;
using Pro.BidQH360.Platform;
using Pro.BidShenma.BidManager;
using Pro.BidShenma.Bll.BidData;
using Pro.BidShenma.Bll.BidTask;
using Pro.BidShenma.Common.BidOperation;
using Pro.BidShenma.Model.BidData;
using Xunit;
using static Pro.Bidding.Enum.BidEnum;

namespace Pro.Tests.Shenma
{
    /// <summary>
    /// The bid client's keyword bidding: a started keyword's task is bid on the platform (the in-memory
    /// Shenma stand-in) toward the rule's target rank.
    /// </summary>
    public class BidTaskTests
    {
        [Fact]
        public void AStartedKeywordIsBidTowardTheTargetRankButNotAboveTheRulesHighestPrice()
        {
            long accountId = AccountDownloadTests.NewAccountId();
            DBKey key = BTask.AccountKey(accountId);
            string word = "玫瑰" + accountId;
            Platform.Put(accountId, new AccountInfo { UserName = "shop" }, new GroupInfo[0], new PlanInfo[0], new IdeaInfo[0],
                new[] { new KeywordInfo { GroupId = 11, PlanId = 21, KeywordId = 31, Keyword = word, Price = 1.00, Pause = false } });
            // At 1.00 the ad ranks fourth; second place needs more than 2.00.
            SearchResult.PutRivals(word, 3.00, 2.00, 1.50);
            Assert.True(BBidKeywordBase.Insert(key, new MBidKeyword { KeywordID = 31, AccountID = accountId, PlanID = 21, GroupID = 11, Keyword = word, PCPrice = 1.00, InitPCPrice = 1.00 }));
            Assert.True(BBidKeywordRulesBase.Insert(key, new MBidKeywordRules
            {
                KeyWordID = 31, Device = EDeviceType.PC, Ways = EBiddingWays.Once, MinBid = 0.30, MaxBid = 1.80,
                AdRankBegin = 1, AdRankEnd = 2, Strategy = EBiddingRulesStrategy.OptimalRanking
            }));

            Assert.True(BTask.StartBidding(key, new List<long> { 31 }, out List<long> single, out _));
            Assert.Equal(new[] { 31L }, single.ToArray());
            // Without a valid licence (as here) the manager hands out no task.
            Assert.Null(BidShenmaManager.RunNextTask(new[] { accountId }));
            // Behind that gate: the task and instance the manager would run.
            BidAlgorithm bid = new BidAlgorithm(BTask.ParseBidRunTask(BTask.GetBidTask(new[] { accountId })), BidShenmaManager.CreateInstance(), new MBidSleep(), 0.3M);
            bid.UpdateDB_Event += OperatorDB.UpdateDB;
            ECompleteStatus status = BidShenmaManager.RunBidTimer(bid);

            Assert.Equal(ECompleteStatus.MaxBidBestRank, status);
            Assert.Equal(1.80, Keyword.List(accountId, new[] { 31L }, EIdType.keywordId).Datas[0].Price);
            Assert.Equal(3, SearchResult.Rank(accountId, 31, word));
            Assert.Equal(1.80, BBidKeyword.GetMKeyword(key, 31).PCPrice);
            // A keyword bid once has no task left.
            Assert.Empty(BTask.GetList(key));
        }

        [Fact]
        public void EachRivalGroupKeepsItsOwnRank()
        {
            // A preview page: two top ads, one bottom ad.
            MPreviewSemAd page = new MPreviewSemAd();
            page.left.Add(new MPreviewSemAdItem { u = "www.a.example" });
            page.left.Add(new MPreviewSemAdItem { u = "www.b.example" });
            page.leftb.Add(new MPreviewSemAdItem { u = "www.c.example" });
            var rivals = new Dictionary<ECmpGroupBidType, List<string>>
            {
                { ECmpGroupBidType.OnlyBidGroup, new List<string> { "b.example" } },
                { ECmpGroupBidType.FilterGroup, new List<string> { "c.example" } }
            };

            MAdPostion found = MyMAdPostion.GetShenmaAdPostion(page, rivals, false, false, null, false, 0);

            Assert.Equal(2, found.RivalsRankDic[ECmpGroupBidType.OnlyBidGroup].RivalsRanking);
            Assert.Equal(EPostionType.Down, found.RivalsRankDic[ECmpGroupBidType.FilterGroup].RivalsPostion);
            Assert.Equal(1, found.RivalsRankDic[ECmpGroupBidType.FilterGroup].RivalsRanking);
        }
    }
}
