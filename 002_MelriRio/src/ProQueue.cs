using System.Collections.ObjectModel;

namespace MelriRio
{
    /// <summary>
    /// A first-in first-out queue a list can show: it tells the list of every item added or taken.
    /// </summary>
    public class ProQueue<T> : ObservableCollection<T>
    {
        public void Enqueue(T item)
        {
            Add(item);
        }

        /// <summary>
        /// Takes the oldest item; the default value when empty.
        /// </summary>
        public T Dequeue()
        {
            if (Count == 0)
            {
                return default(T);
            }
            T item = this[0];
            RemoveAt(0);
            return item;
        }
    }
}
