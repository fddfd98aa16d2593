/*
 * Doubly linked list of ListNode<T> that tracks head, tail and count. Index lookups walk from
 * whichever end is nearer. Only AddFirst, AddLast and Clear lock syncRoot; lookups and removals do
 * not. InsertBefore and InsertAfter are used as setters of the previous and next links.
 */
using System.Collections.Generic;

namespace LinkedQueues {
    class DoublyLinkedList<T> {
        private int count = 0;
        private ListNode<T> head = null;
        private object syncRoot = Pro.Common.MyTools.NewGuid();
        private ListNode<T> tail = null;

        public void AddFirst(T data) {
            lock (syncRoot) {
                var node = new ListNode<T>(data);
                // Either count 0 or a null head means empty, and the node becomes both head and
                // tail.
                if (count == 0 || head == null) {
                    head = node;
                    tail = node;
                }
                else {
                    // Links the old head and the new node both ways, then clears the new node's
                    // previous link.
                    head.InsertBefore(node);
                    node.InsertAfter(head);
                    node.InsertBefore(null);
                    head = node;
                }

                count++;
            }
        }

        public void AddLast(T data) {
            lock (syncRoot) {
                var node = new ListNode<T>(data);
                if (count == 0 || head == null) {
                    head = node;
                    tail = node;
                }
                else {
                    tail.InsertAfter(node);
                    node.InsertBefore(tail);
                    node.InsertAfter(null);
                    tail = node;
                }

                count++;
            }
        }

        public void Clear() {
            lock (syncRoot) {
                var node = head;
                while (node != null) {
                    // Data is reset to default(T) during the walk; links between nodes are left as
                    // they are.
                    node.SetData(default(T));
                    node = node.GetNext();
                    head = node;
                }

                head = null;
                tail = null;
                count = 0;
            }
        }

        public ListNode<T> GetNodeAt(int index) {
            ListNode<T> node = null;
            // For example, with count 10 and index 7, 7 >= 5, so steps = 2 walks back from tail to
            // index 7. An index at or past count returns tail, and a negative index returns head.
            if (index < count / 2) {
                node = head;
                for (var i = 0; i < index; i++) {
                    if (node == null) return node;
                    node = node.GetNext();
                }
            }
            else {
                int steps = count - (index + 1);
                node = tail;
                for (var i = 0; i < steps; i++) {
                    if (node == null) return node;
                    node = node.GetPrevious();
                }
            }

            return node;
        }

        public int GetCount() {
            return count;
        }

        public ListNode<T> GetHead() {
            return head;
        }

        public ListNode<T> GetTail() {
            return tail;
        }

        /// <summary>
        /// Both ends are inclusive, and collection stops early at the list's end; for example, with
        /// count 10, the range 3 to 5 yields three nodes.
        /// </summary>
        public List<ListNode<T>> GetRange(int index_from, int index_to) {
            ListNode<T> node = null;
            var size = new List<ListNode<T>>();
            if (index_from < count / 2) {
                node = head;
                for (var i = 0; i < index_from; i++) {
                    if (node == null) return size;
                    node = node.GetNext();
                }
            }
            else {
                var steps = count - (index_from + 1);
                node = tail;
                for (var i = 0; i < steps; i++) {
                    if (node == null) return size;
                    node = node.GetPrevious();
                }
            }

            for (var i = index_from; i <= index_to; i++) {
                if (node == null) return size;
                size.Add(node);
                node = node.GetNext();
            }

            return size;
        }

        /// <summary>
        /// Joins the node's neighbours and decrements count with no membership check; the removed
        /// node keeps its own links.
        /// </summary>
        public void RemoveNode(ListNode<T> node) {
            if (node != null) {
                if (node.GetPrevious() == null || node == head)
                    head = node.GetNext();
                else
                    node.GetPrevious().InsertAfter(node.GetNext());

                if (node.GetNext() == null || node == tail)
                    tail = node.GetPrevious();
                else
                    node.GetNext().InsertBefore(node.GetPrevious());

                count--;
            }
        }

        public void RemoveAt(int index) {
            var node = GetNodeAt(index);
            // An empty list yields null, so nothing is removed.
            if (node != null) RemoveNode(node);
        }
    }
}
