using System;
using System.Collections.Generic;
using System.Threading;

namespace Pro.BidQH360.Common
{
    /// <summary>
    /// Runs the added tasks one after another, in the order they were added, on a background
    /// thread; a task marked cancelled before its turn is skipped.
    /// </summary>
    public class FIFOTaskQueueManager
    {
        private readonly Queue<FIFOTaskItem> tasks = new Queue<FIFOTaskItem>();
        private readonly object sync = new object();
        private bool running;

        public void AddTask(FIFOTaskItem item)
        {
            if (item == null) return;
            lock (sync)
            {
                tasks.Enqueue(item);
                if (running) return;
                running = true;
            }
            ThreadPool.QueueUserWorkItem(Run);
        }

        private void Run(object state)
        {
            while (true)
            {
                FIFOTaskItem item;
                lock (sync)
                {
                    if (tasks.Count == 0) { running = false; return; }
                    item = tasks.Dequeue();
                }
                try
                {
                    if (!item.TaskCancel && item.TaskFun != null) item.TaskFun(item.TaskParam);
                }
                catch (Exception ex)
                {
                    BidQH360Log.Common.Print.Error("FIFOTaskQueueManager", ex);
                }
            }
        }
    }

    /// <summary>
    /// Hands the added tasks to its handler on a background thread, newest first in effect: when
    /// the handler gets to them, every task but the newest pending one comes marked cancelled.
    /// </summary>
    public class LIFOTaskQueueManager
    {
        private readonly Action<LIFOTaskItem> handler;
        private readonly List<LIFOTaskItem> tasks = new List<LIFOTaskItem>();
        private readonly object sync = new object();
        private bool running;

        public LIFOTaskQueueManager(Action<LIFOTaskItem> handler)
        {
            this.handler = handler;
        }

        public void AddTask(LIFOTaskItem item)
        {
            if (item == null) return;
            lock (sync)
            {
                tasks.Add(item);
                if (running) return;
                running = true;
            }
            ThreadPool.QueueUserWorkItem(Run);
        }

        private void Run(object state)
        {
            while (true)
            {
                List<LIFOTaskItem> pending;
                lock (sync)
                {
                    if (tasks.Count == 0) { running = false; return; }
                    pending = new List<LIFOTaskItem>(tasks);
                    tasks.Clear();
                }
                for (int i = 0; i < pending.Count - 1; i++) pending[i].TaskCancel = true;
                foreach (LIFOTaskItem item in pending)
                {
                    try
                    {
                        if (handler != null) handler(item);
                    }
                    catch (Exception ex)
                    {
                        BidQH360Log.Common.Print.Error("LIFOTaskQueueManager", ex);
                    }
                }
            }
        }
    }
}
