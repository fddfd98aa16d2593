/*
 * Holds one value of type T with links to a following and a preceding node, so nodes can be
 * chained in both directions. A new node starts with both links null. Each setter stores only its
 * own reference, so linking two nodes takes a SetNext on one and a SetPrevious on the other.
 */
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace LinkedNodes
{
    internal class ListNode<T>
    {
        /// <summary>
        /// Debugger variable windows hide these fields, so node contents are seen only through the
        /// getter methods.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private T data;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ListNode<T> next;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ListNode<T> previous;

        /// <summary>
        /// NoInlining keeps every accessor a real method call instead of letting the JIT copy its
        /// body into the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ListNode(T data)
        {
            // Null links on both sides make the new node a standalone chain of one.
            this.SetData(data);
            this.SetPrevious(null);
            this.SetNext(null);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public T GetData()
        {
            return this.data;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetData(T value)
        {
            this.data = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ListNode<T> GetNext()
        {
            return this.next;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetNext(ListNode<T> value)
        {
            this.next = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ListNode<T> GetPrevious()
        {
            return this.previous;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetPrevious(ListNode<T> value)
        {
            this.previous = value;
        }
    }
}
