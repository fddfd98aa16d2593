using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Pro.Bll.Sogou;
using Pro.Model;
using Pro.Model.Bidding;
using Pro.ProBiddingAd.BaseSetManager;
using Xunit;

namespace Pro.Tests.SogouBidding
{
    /// <summary>
    /// 查看排名 of the Sogou bidding page: its rank check (Editor/CheckRanking) hands each account's selected keyword ids to
    /// 029 BiddingShowRankManager.SetKeywordTask under a Sogou key, which ranks each keyword on its search page.
    /// </summary>
    [Collection("Sogou")]
    public class SogouCheckRankingTests
    {
        [Fact]
        public void TheCheckedKeywordsAreRankedByTheirWordsOnTheirSearchPages()
        {
            long id = SogouRoundsTests.Downloaded(), red = id * 10 + 3, white = id * 10 + 4;
            DBKey page = new DBKey { Type = DBType.Account, Key = id.ToString() };
            ConcurrentDictionary<long, SetKeywordModule> ended = new ConcurrentDictionary<long, SetKeywordModule>();
            CountdownEvent done = new CountdownEvent(2);
            FindRankHandler handler = m =>
            {
                if (m.AccountId == id && m.State != RankSate.GetRanking && ended.TryAdd(m.KeywordId, m)) done.Signal();
            };
            SetKeywordDictionary.RankHandlerEvent += handler;
            try
            {
                // What CheckRanking's 查看排名 queues for one account (PC, 北京).
                BiddingShowRankManager.SetKeywordTask(new DBKey { Type = DBType.Sogou, Key = id.ToString() }, "1000", new GetSogouRank(), false,
                    new List<string> { red.ToString(), white.ToString() });
                Assert.True(done.Wait(TimeSpan.FromSeconds(90)), "ranks reported: " + ended.Count);
            }
            finally
            {
                SetKeywordDictionary.RankHandlerEvent -= handler;
            }

            foreach (long keywordId in new[] { red, white })
            {
                SetKeywordModule module = ended[keywordId];
                Assert.Equal(BKeyword.GetKeyword(page, new[] { keywordId.ToString() }).Single(), module.Keyword);
                Assert.Equal(id * 10 + 2, module.GroupId);
                Assert.Equal(BKeyword.GetKeyworduuidById(page, keywordId), module.Keyworduuid);
                Assert.Equal(RankSate.Completed, module.State);
                Assert.Equal(EPostionType.Left, module.PostionType);
                Assert.Equal("左:1", module.DisplayValue);
                Assert.False(string.IsNullOrEmpty(module.SnapShotPath));
            }
        }
    }
}
