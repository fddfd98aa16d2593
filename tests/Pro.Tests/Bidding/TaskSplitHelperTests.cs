using System.Collections.Generic;
using System.Linq;
using Pro.Bidding.Common;
using Xunit;

namespace Pro.Tests.Bidding
{
    public class TaskSplitHelperTests
    {
        [Fact]
        public void BatchesOfAFixedSizeEndWithTheRest()
        {
            List<List<int>> batches = TaskSplitHelper<int>.SplitCollectionsByPer(Enumerable.Range(0, 10).ToList(), 4);

            Assert.Equal(new[] { 4, 4, 2 }, batches.Select(b => b.Count));
            Assert.Equal(new[] { 8, 9 }, batches[2]);
        }

        [Fact]
        public void GroupsAreDealtInTurnAndNeverLeftEmpty()
        {
            List<List<int>> groups = TaskSplitHelper<int>.SplitCollectionsByGroup(Enumerable.Range(0, 7).ToList(), 3);
            Assert.Equal(new[] { 0, 3, 6 }, groups[0]);
            Assert.Equal(new[] { 3, 2, 2 }, groups.Select(g => g.Count));

            Assert.Equal(3, TaskSplitHelper<int>.SplitCollectionsByGroup(new List<int> { 1, 2, 3 }, 5).Count);
        }

        [Fact]
        public void NoItemsOrNoSizeGiveNoBatches()
        {
            Assert.Empty(TaskSplitHelper<int>.SplitCollectionsByPer(null, 4));
            Assert.Empty(TaskSplitHelper<int>.SplitCollectionsByPer(new List<int> { 1 }, 0));
            Assert.Empty(TaskSplitHelper<int>.SplitCollectionsByGroup(new List<int>(), 2));
            Assert.Single(TaskSplitHelper<int>.SplitCollectionsByPer(new List<int> { 1, 2 }, 4));
        }
    }
}
