using System.Threading;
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
            // A thread of its own: a busy thread pool must not keep the item from coming within the wait.
            var producer = new Thread(() =>
            {
                Thread.Sleep(100);
                queue.Enqueue("account");
            });
            producer.Start();

            Assert.Equal("account", queue.Dequeue());
            producer.Join();
        }

        [Fact]
        public void DequeueOfAnEmptyQueueGivesDefaultAfterWaiting()
        {
            Assert.Null(new SafedQueue<string>().Dequeue());
        }
    }
}
