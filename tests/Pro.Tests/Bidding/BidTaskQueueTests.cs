using System;
using System.Collections.Generic;
using System.Linq;
using Pro.Bll.Bidding;
using Pro.Model;
using Pro.Model.Bidding;
using Pro.ProBiddingAd.Common;
using Xunit;

namespace Pro.Tests.Bidding
{
    /// <summary>
    /// The bidding modules' queue of bid rounds (018 BTask, as 029's BidTemplate hands it to the platform managers).
    /// </summary>
    public class BidTaskQueueTests
    {
        [Fact]
        public void DueRoundsAreHandedOutOneAfterAnotherEachOnceHighestPriorityFirst()
        {
            DBKey key = new DBKey { Type = DBType.QIHU360_BID };
            List<string> queued = new List<string>();
            foreach (int priority in new[] { 1, 3, 2 })
            {
                MBidding row = new MBidding { KeywordId = 700000000L + new Random().Next(1, 99999999), Keyword = "鲜花" + priority, Priority = priority };
                BBidding.Insert(key, new List<MBidding> { row });
                queued.Add(BTask.AddTask(key, row, DateTime.Now.AddMinutes(-1)).Taskuuid);
            }

            List<string> handed = new List<string>();
            for (int i = 0; i < 6; i++)
            {
                MRunTask next = BidTemplate.GetRunBidTask(DBType.QIHU360_BID);
                if (next != null && queued.Contains(next.Task.Taskuuid)) handed.Add(next.Task.Taskuuid);
            }

            Assert.Equal(new[] { queued[1], queued[2], queued[0] }, handed);
        }
    }
}
