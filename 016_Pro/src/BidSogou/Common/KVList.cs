using System.Collections.Generic;

namespace Pro.BidSogou.Common
{
    /// <summary>
    /// KVList 里的一个节点，value 为存放的值。
    /// </summary>
    public class KVNode<T>
    {
        public T value;

        public KVNode(T value)
        {
            this.value = value;
        }
    }

    /// <summary>
    /// 按位置存取节点的列表：可在尾部或头部加入，按下标取节点或取一段 [begin, end)。
    /// </summary>
    public class KVList<T>
    {
        private readonly List<KVNode<T>> nodes = new List<KVNode<T>>();

        public int Count
        {
            get { return nodes.Count; }
        }

        public KVNode<T> Add(T value)
        {
            KVNode<T> node = new KVNode<T>(value);
            nodes.Add(node);
            return node;
        }

        public KVNode<T> AddFirst(T value)
        {
            KVNode<T> node = new KVNode<T>(value);
            nodes.Insert(0, node);
            return node;
        }

        public bool Remove(KVNode<T> node)
        {
            return nodes.Remove(node);
        }

        public void Clear()
        {
            nodes.Clear();
        }

        /// <summary>
        /// 下标处的节点；越界时为 null。
        /// </summary>
        public KVNode<T> GetNode(int index)
        {
            return index >= 0 && index < nodes.Count ? nodes[index] : null;
        }

        /// <summary>
        /// 下标 begin 起到 end 之前的节点（超出的部分略去）。
        /// </summary>
        public List<KVNode<T>> GetRange(int begin, int end)
        {
            if (begin < 0) begin = 0;
            if (end > nodes.Count) end = nodes.Count;
            if (end <= begin) return new List<KVNode<T>>();
            return nodes.GetRange(begin, end - begin);
        }
    }
}
