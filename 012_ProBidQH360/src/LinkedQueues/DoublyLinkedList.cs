using System.Collections.Generic;

namespace LinkedQueues {
    /// <summary>
    /// Only AddFirst, AddLast and Clear lock syncRoot. Reads, lookups and removals take no lock, so
    /// callers must keep them from running alongside adds.
    /// </summary>
    class DoublyLinkedList<T> {
        private int count = 0;
        private ListNode<T> head = null;
        private object syncRoot = Pro.Common.MyTools.NewGuid();
        private ListNode<T> tail = null;

        public void AddFirst(T data) {
            lock (syncRoot) {
                var node = new ListNode<T>(data);
                // Either a zero count or a null head starts the list anew, with the node as both
                // head and tail.
                if (count == 0 || head == null) {
                    head = node;
                    tail = node;
                }
                else {
                    head.TjXGr5QpjX(node);
                    node.hJVG6fjuVB(head);
                    node.TjXGr5QpjX(null);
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
                    tail.hJVG6fjuVB(node);
                    node.TjXGr5QpjX(tail);
                    node.hJVG6fjuVB(null);
                    tail = node;
                }

                count++;
            }
        }

        public void Clear() {
            lock (syncRoot) {
                var node = head;
                while (node != null) {
                    // Each node's data is reset to default before moving on, so nodes still held
                    // by callers no longer keep the stored values.
                    node.DIEGIOjaRS(default(T));
                    node = node.fQCGu0A5Ml();
                    head = node;
                }

                head = null;
                tail = null;
                count = 0;
            }
        }

        public ListNode<T> GetNodeAt(int index) {
            ListNode<T> node = null;
            // The walk starts from the nearer end. E.g. with count 10, index 7 starts at the tail
            // and steps back 10 - 8 = 2 times.
            if (index < count / 2) {
                node = head;
                for (var i = 0; i < index; i++) {
                    // A negative index returns the head, and an index at or past count returns the
                    // tail, because the loop then runs zero times. An empty list returns null.
                    if (node == null) return node;
                    node = node.fQCGu0A5Ml();
                }
            }
            else {
                int steps = count - (index + 1);
                node = tail;
                for (var i = 0; i < steps; i++) {
                    if (node == null) return node;
                    node = node.am7GPRsWg4();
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
        /// Both bounds are inclusive. The result stops early at the end of the list, so it may hold
        /// fewer than index_to - index_from + 1 nodes.
        /// </summary>
        public List<ListNode<T>> GetRange(int index_from, int index_to) {
            ListNode<T> node = null;
            var size = new List<ListNode<T>>();
            if (index_from < count / 2) {
                node = head;
                for (var i = 0; i < index_from; i++) {
                    if (node == null) return size;
                    node = node.fQCGu0A5Ml();
                }
            }
            else {
                var steps = count - (index_from + 1);
                node = tail;
                for (var i = 0; i < steps; i++) {
                    if (node == null) return size;
                    node = node.am7GPRsWg4();
                }
            }

            for (var i = index_from; i <= index_to; i++) {
                if (node == null) return size;
                size.Add(node);
                node = node.fQCGu0A5Ml();
            }

            return size;
        }

        /// <summary>
        /// The node must belong to this list and must not already have been removed, because count
        /// is decremented without any membership check.
        /// </summary>
        public void RemoveNode(ListNode<T> node) {
            if (node != null) {
                if (node.am7GPRsWg4() == null || node == head)
                    head = node.fQCGu0A5Ml();
                else
                    node.am7GPRsWg4().hJVG6fjuVB(node.fQCGu0A5Ml());

                if (node.fQCGu0A5Ml() == null || node == tail)
                    tail = node.am7GPRsWg4();
                else
                    node.fQCGu0A5Ml().TjXGr5QpjX(node.am7GPRsWg4());

                count--;
            }
        }

        public void RemoveAt(int index) {
            var node = GetNodeAt(index);
            if (node != null) RemoveNode(node);
        }
    }
}
