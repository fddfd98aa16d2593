using System.Collections.Generic;
using System.Linq;
using Pro.Bidding.SQLite;
using Pro.BidQH360.Bll.BidData;
using Pro.BidQH360.Bll.BidTask;
using Pro.BidQH360.DBFactory;
using Pro.BidQH360.Model.BidData;
using Xunit;
using static Pro.Bidding.Enum.BidEnum;

namespace Pro.Tests.QH360
{
    [Collection("QH360")]
    public class BidTaskTests
    {
        /// <summary>
        /// Starting bids from the keyword page queues a task for each keyword that has a rule (split
        /// into single and loop bidding) and marks its rule as bidding; a keyword without a rule gets
        /// none. Pausing one removes its task and marks its rule paused; the others keep running.
        /// </summary>
        [Fact]
        public void StartQueuesTheKeywordsWithRulesAndPauseTakesThemOut()
        {
            long accountId = AccountTests.NewAccountId();
            DBKey key = BidDBFactory.GetBidDBKey(accountId);
            Assert.True(BidDBFactory.InitDataBase(key));
            foreach (long id in new long[] { 1, 2, 3 })
                Assert.True(BBidKeywordBase.Insert(key, new MBidKeyword { KeywordID = id, AccountID = accountId, Keyword = "玫瑰" + id }));
            Assert.True(BBidKeywordRulesBase.Insert(key, new MBidKeywordRules { KeyWordID = 1, Ways = EBiddingWays.Once, Priority = EPriority.First }));
            Assert.True(BBidKeywordRulesBase.Insert(key, new MBidKeywordRules { KeyWordID = 2, Ways = EBiddingWays.Loop, Priority = EPriority.First }));

            Assert.True(BTask.StartBidding(key, new List<long> { 1, 2, 3 }, out List<long> single, out List<long> loop));

            Assert.Equal(new long[] { 1 }, single);
            Assert.Equal(new long[] { 2 }, loop);
            Dictionary<long, List<long>> running = BTask.GetAllRunTask(new List<long> { accountId }, out _, out _);
            Assert.Equal(new long[] { 1, 2 }, running[accountId].OrderBy(id => id));
            Assert.All(BBidKeywordRulesBase.GetList(key), r => Assert.Equal(EBiddingStatus.Bidding, r.BiddingStatus));

            Assert.True(BTask.PasueBidding(key, new List<long> { 1 }));

            Assert.Equal(new long[] { 2 }, BTask.GetTasks(key).Select(t => t.KeywordId));
            MBidKeywordRules paused = BBidKeywordRulesBase.GetList(key).Single(r => r.KeyWordID == 1);
            Assert.Equal(EBiddingStatus.Pause, paused.BiddingStatus);
            Assert.Equal(ECompleteStatus.PauseOK, paused.CompleteStatus);
        }
    }
}
