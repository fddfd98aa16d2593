using System.Threading.Tasks;
using Pro.Common;
using Xunit;

namespace Pro.Tests.Common
{
    public class SafedQueueTests
    {
        [Fact]
        public void DequeueWaitsForAnItemFromAnotherThread()
        {
            var queue = new SafedQueue<string>();
            var producer = Task.Run(async () =>
            {
                await Task.Delay(100);
                queue.Enqueue("account");
            });

            Assert.Equal("account", queue.Dequeue());
            producer.Wait();
        }

        [Fact]
        public void DequeueOfAnEmptyQueueGivesDefaultAfterWaiting()
        {
            Assert.Null(new SafedQueue<string>().Dequeue());
        }
    }
}
