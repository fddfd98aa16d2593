using System;
using System.Collections.Concurrent;
using System.Threading;
using Pro.Bidding.Common;

namespace Pro.Bidding
{
    /// <summary>
    /// A piece of background work, such as one page request for a keyword's position.
    /// </summary>
    public interface IDataTask
    {
        MTaskControl TaskControl { get; }

        void DoWork();
    }

    /// <summary>
    /// What a data task works on.
    /// </summary>
    public class MTaskControl
    {
        public object TaskBody { get; set; }
    }

    /// <summary>
    /// Runs queued data tasks on a fixed number of worker threads, in the order they came.
    /// </summary>
    public class DataTaskDispatch
    {
        private readonly BlockingCollection<IDataTask> queue = new BlockingCollection<IDataTask>();
        private readonly int workers;
        private int running;

        public DataTaskDispatch(int maxParallel)
        {
            workers = Math.Max(0, maxParallel);
            for (int i = 0; i < workers; i++)
            {
                Thread thread = new Thread(Work) { IsBackground = true, Name = "DataTaskDispatch" };
                thread.Start();
            }
        }

        /// <summary>
        /// Every worker is on a task (always so without workers), so an added task would wait.
        /// </summary>
        public bool IsBusy => Volatile.Read(ref running) + queue.Count >= workers;

        public void AddTask(IDataTask task)
        {
            if (task != null) queue.Add(task);
        }

        private void Work()
        {
            foreach (IDataTask task in queue.GetConsumingEnumerable())
            {
                Interlocked.Increment(ref running);
                try
                {
                    task.DoWork();
                }
                catch (Exception ex)
                {
                    BiddingLog.Common.Print.Error("DataTaskDispatch", ex);
                }
                finally
                {
                    Interlocked.Decrement(ref running);
                }
            }
        }
    }
}
