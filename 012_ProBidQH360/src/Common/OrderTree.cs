using System.Collections.Generic;

namespace Pro.BidQH360.Common
{
    /// <summary>
    /// One entry of an OrderTree.
    /// </summary>
    public class OrderTreeNode<T>
    {
        private readonly T data;

        public OrderTreeNode(T data)
        {
            this.data = data;
        }

        public T GetData()
        {
            return data;
        }
    }

    /// <summary>
    /// Entries kept in display order, reachable by their position (0 = first).
    /// </summary>
    public class OrderTree<T>
    {
        private readonly List<OrderTreeNode<T>> nodes = new List<OrderTreeNode<T>>();
        private readonly object sync = new object();

        public void AddDataFirst(T data)
        {
            lock (sync) nodes.Insert(0, new OrderTreeNode<T>(data));
        }

        public void AddDataLast(T data)
        {
            lock (sync) nodes.Add(new OrderTreeNode<T>(data));
        }

        public void DeleteData(OrderTreeNode<T> node)
        {
            lock (sync) nodes.Remove(node);
        }

        public void ClearAll()
        {
            lock (sync) nodes.Clear();
        }

        public int GetCount()
        {
            lock (sync) return nodes.Count;
        }

        /// <summary>
        /// The entry at the position, null when there is none.
        /// </summary>
        public OrderTreeNode<T> GetDataByOrder(int order)
        {
            lock (sync) return order >= 0 && order < nodes.Count ? nodes[order] : null;
        }

        /// <summary>
        /// The entries from position begin to end, both included, as far as they exist.
        /// </summary>
        public List<OrderTreeNode<T>> GetFromBeginToEndData(int begin, int end)
        {
            lock (sync)
            {
                List<OrderTreeNode<T>> result = new List<OrderTreeNode<T>>();
                for (int i = begin; i <= end && i < nodes.Count; i++)
                    if (i >= 0) result.Add(nodes[i]);
                return result;
            }
        }
    }
}
