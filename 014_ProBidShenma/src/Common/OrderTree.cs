using System.Collections.Generic;
using Pro.BidShenma.Collections;

namespace Pro.BidShenma.Common
{
    /// <summary>
    /// A grid's rows in display order, kept on the program's SyncLinkedList and found by position.
    /// </summary>
    internal class OrderTree<T>
    {
        private readonly SyncLinkedList<T> list = new SyncLinkedList<T>();

        public void AddDataFirst(T data) { list.AddFirst(data); }

        public void AddDataLast(T data) { list.AddLast(data); }

        public void ClearAll() { list.Clear(); }

        public int GetCount() { return list.GetCount(); }

        /// <summary>
        /// The row at the position; null when there is none.
        /// </summary>
        public OrderTreeNode<T> GetDataByOrder(int order)
        {
            if (order < 0 || order >= list.GetCount()) return null;
            LinkedNode<T> node = list.GetNode(order);
            return node == null ? null : new OrderTreeNode<T>(node);
        }

        /// <summary>
        /// The rows from begin to end (as SyncLinkedList.GetRange takes them).
        /// </summary>
        public List<OrderTreeNode<T>> GetFromBeginToEndData(int begin, int end)
        {
            List<OrderTreeNode<T>> result = new List<OrderTreeNode<T>>();
            foreach (LinkedNode<T> node in list.GetRange(begin, end))
                result.Add(new OrderTreeNode<T>(node));
            return result;
        }

        public void DeleteData(OrderTreeNode<T> node)
        {
            if (node != null) list.Remove(node.Node);
        }
    }

    /// <summary>
    /// One row of an OrderTree.
    /// </summary>
    internal class OrderTreeNode<T>
    {
        internal OrderTreeNode(LinkedNode<T> node)
        {
            Node = node;
        }

        internal LinkedNode<T> Node { get; }

        public T GetData() { return Node.GetValue(); }
    }
}
