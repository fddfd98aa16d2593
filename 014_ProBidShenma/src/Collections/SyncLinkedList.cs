/*
 * Keeps items in order with head and tail references and a running count, adds at either end in
 * constant time, and reaches an index by walking from the nearer end. GetNode, GetFirst, GetLast
 * and GetRange hand out nodes directly. RemoveAt finds a node with GetNode and then passes it to
 * Remove, so the node given to Remove is expected to be one this list holds.
 */
using System.Runtime.CompilerServices;

namespace Pro.BidShenma.Collections
{
    /// <summary>
    /// Doubly linked list whose ends are tracked by head and tail, with count kept in step. Only
    /// AddFirst, AddLast, Clear and Remove take the lock; reads run without it, and RemoveAt finds its node without it.
    /// </summary>
    internal class SyncLinkedList<T>
    {
        private int count;
        private LinkedNode<T> head;
        private object syncRoot;
        private LinkedNode<T> tail;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public SyncLinkedList()
        {
            count = 0;
            head = null;
            // syncRoot is used only as the object that AddFirst, AddLast, Clear and Remove lock
            // on.
            syncRoot = Pro.Common.MyTools.NewGuid();
            tail = null;
            this.count = 0;
            this.head = null;
            this.tail = null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddFirst(T item)
        {
            lock (syncRoot)
            {
                LinkedNode<T> node = new LinkedNode<T>(item);
                // The list counts as empty when count is zero or head is null; the new node then
                // becomes both head and tail.
                if (count == 0 || head == null)
                {
                    head = node;
                    tail = node;
                }
                else
                {
                    // Otherwise the node is linked in front of the old head in both directions
                    // before head moves to it; AddLast mirrors this at the tail.
                    head.SetPrevious(node);
                    node.SetNext(head);
                    node.SetPrevious(null);
                    head = node;
                }

                count++;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddLast(T item)
        {
            lock (syncRoot)
            {
                LinkedNode<T> node = new LinkedNode<T>(item);
                if (count == 0 || head == null)
                {
                    head = node;
                    tail = node;
                }
                else
                {
                    tail.SetNext(node);
                    node.SetPrevious(tail);
                    node.SetNext(null);
                    tail = node;
                }

                count++;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Clear()
        {
            lock (syncRoot)
            {
                LinkedNode<T> node = head;
                while (node != null)
                {
                    // Each node's value is reset to the default of T during the walk, so the
                    // dropped nodes stop referring to stored items.
                    node.SetValue(default(T));
                    node = node.GetNext();
                    head = null;
                    head = node;
                }

                // After the walk head is already null; tail and count are reset as well so both
                // ends and the count describe an empty list.
                head = null;
                tail = null;
                count = 0;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public LinkedNode<T> GetNode(int index)
        {
            LinkedNode<T> node = null;
            // Walks from whichever end is nearer. With count 10, index 3 takes three steps forward
            // from head, while index 7 gives steps = 10 - 8 = 2 back from tail (9, 8, 7). An index
            // at or past count gives zero or negative steps and returns the tail, and reaching a
            // null node stops the walk and returns null.
            if (index < this.count / 2)
            {
                node = this.head;
                for (int i = 0; i < index; i++)
                {
                    if (node == null)
                        return node;
                    node = node.GetNext();
                }
            }
            else
            {
                int steps = this.count - (index + 1);
                node = this.tail;
                for (int i = 0; i < steps; i++)
                {
                    if (node == null)
                        return node;
                    node = node.GetPrevious();
                }
            }

            return node;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetCount()
        {
            return this.count;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public LinkedNode<T> GetFirst()
        {
            return this.head;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public LinkedNode<T> GetLast()
        {
            return this.tail;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public System.Collections.Generic.List<LinkedNode<T>> GetRange(int start, int end)
        {
            LinkedNode<T> node = null;
            System.Collections.Generic.List<LinkedNode<T>> result = new System.Collections.Generic.List<LinkedNode<T>>();
            if (start < this.count / 2)
            {
                node = this.head;
                for (int i = 0; i < start; i++)
                {
                    if (node == null)
                        return result;
                    node = node.GetNext();
                }
            }
            else
            {
                int steps = this.count - (start + 1);
                node = this.tail;
                for (int i = 0; i < steps; i++)
                {
                    if (node == null)
                        return result;
                    node = node.GetPrevious();
                }
            }

            // Collects nodes from start through end inclusive by following next links and stops
            // early at the list's end, so start 2 and end 4 on a ten-item list yields three nodes.
            for (int index = start; index <= end; index++)
            {
                if (node == null)
                    return result;
                result.Add(node);
                node = node.GetNext();
            }

            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Remove(LinkedNode<T> node)
        {
            // The lock covers the whole following if statement, so the unlink and the count update
            // run together under it.
            lock (syncRoot)
            if (node != null)
            {
                // A node with no predecessor, or the head itself, is removed by moving head to its
                // successor; otherwise its predecessor is linked past it. The tail side follows
                // the same pattern.
                if (node.GetPrevious() == null || node == head)
                {
                    head = node.GetNext();
                }
                else
                {
                    node.GetPrevious().SetNext(node.GetNext());
                }

                if (node.GetNext() == null || node == tail)
                {
                    tail = node.GetPrevious();
                }
                else
                {
                    node.GetNext().SetPrevious(node.GetPrevious());
                }

                node = null;
                count--;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RemoveAt(int index)
        {
            // GetNode runs outside the lock and only the Remove call locks; a null node leaves the
            // list unchanged.
            LinkedNode<T> node = GetNode(index);
            if (node != null)
            {
                Remove(node);
            }
        }
    }
}
