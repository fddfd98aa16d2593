using System.Collections.Generic;
using Pro.BidQH360.BidManager.Model;
using Pro.BidQH360.Client.Common;
using Xunit;
using static Pro.Bidding.Enum.BidEnum;

namespace Pro.Tests.QH360
{
    [Collection("QH360")]
    public class BidDisplayTasksTests
    {
        private static BidStaticItem Finished(long keywordId, decimal before, decimal after)
        {
            return new BidStaticItem(Pro.BidQH360.BidManager.Enum.AdTaskState.Finish, keywordId, EBiddingWays.Match) { IniPrice = before, FinilPrice = after };
        }

        /// <summary>
        /// The bid monitor's counts of a single-run batch: finished keywords leave the running list,
        /// raised and lowered prices are counted apart, a paused keyword stops, and the batch ends
        /// when nothing is left running.
        /// </summary>
        [Fact]
        public void SingleRunBatchCountsFinishedRaisedLoweredAndPaused()
        {
            BidDisplayTasks.IniSingleTasks(new List<long> { 11, 12, 13 });
            Assert.True(BidDisplayTasks.IsBiding());

            BidDisplayTasks.SetTasksFinish(Finished(11, 1.0m, 1.5m));
            BidDisplayTasks.SetTasksFinish(Finished(12, 2.0m, 1.2m));
            BidDisplayTasks.SetTasksPause(new List<long> { 13 });

            BidStaticDisplay display = BidDisplayTasks.mSingleTasks.Display;
            Assert.Equal(3, display.AllKeyword);
            Assert.Equal(2, display.FinishCount);
            Assert.Equal(2, display.PriceChangeCount);
            Assert.Equal(1, display.AddPriceCount);
            Assert.Equal(1, display.PriceDownCount);
            Assert.Equal(1, display.StopKeywordCount);
            Assert.Equal(0, BidDisplayTasks.CurrentSingleCount);
            Assert.NotNull(display.EndDate);
        }

        /// <summary>
        /// A loop-bid keyword stays in the running list after each round and counts as finished
        /// once, so the loop panel's remaining count (AllKeyword - FinishCount) stays at 0.
        /// </summary>
        [Fact]
        public void LoopKeywordStaysRunningAfterARoundAndCountsOnce()
        {
            BidDisplayTasks.IniLoopTasks(new List<long> { 21 });
            BidDisplayTasks.SetTasksFinish(Finished(21, 1.0m, 1.0m));
            BidDisplayTasks.SetTasksFinish(Finished(21, 1.0m, 1.1m));

            Assert.Equal(1, BidDisplayTasks.CurrentLoopCount);
            Assert.Equal(1, BidDisplayTasks.mLoopTasks.Display.FinishCount);
            Assert.Equal(0, BidDisplayTasks.mLoopTasks.Display.AllKeyword - BidDisplayTasks.mLoopTasks.Display.FinishCount);
            Assert.Equal(1, BidDisplayTasks.mLoopTasks.Display.AddPriceCount);
            Assert.Null(BidDisplayTasks.mLoopTasks.Display.EndDate);
        }
    }
}
