namespace Pro.Common
{
    /// <summary>
    /// A queue that many threads may use at once. A worker's Dequeue waits for an item instead of spinning; it gives
    /// default(T) after waiting a second in vain, so the worker's loop can check whether it should stop.
    /// </summary>
    public class SafedQueue<T> : IEnumerable<T>
    {
        private static readonly TimeSpan DequeueWait = TimeSpan.FromSeconds(1);

        private readonly Queue<T> _queue = new Queue<T>();

        public int Count
        {
            get
            {
                lock (_queue)
                {
                    return _queue.Count;
                }
            }
        }

        public void Enqueue(T item)
        {
            lock (_queue)
            {
                _queue.Enqueue(item);
                Monitor.Pulse(_queue);
            }
        }

        public T Dequeue()
        {
            lock (_queue)
            {
                if (_queue.Count == 0)
                {
                    Monitor.Wait(_queue, DequeueWait);
                }

                return _queue.Count > 0 ? _queue.Dequeue() : default;
            }
        }

        /// <summary>
        /// The items waiting, oldest first (a copy taken under the lock).
        /// </summary>
        public IEnumerator<T> GetEnumerator()
        {
            lock (_queue)
            {
                return _queue.ToList().GetEnumerator();
            }
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public void Clear()
        {
            lock (_queue)
            {
                _queue.Clear();
            }
        }
    }
}
