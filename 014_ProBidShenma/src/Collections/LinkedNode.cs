/*
 * Holds one value plus links to the previous and next node, all reached only through get and set
 * methods, so the list that owns the nodes does all linking and unlinking while a node never
 * checks that its links agree.
 */
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace Pro.BidShenma.Collections
{
    internal class LinkedNode<T>
    {
        /// <summary>
        /// The three fields are hidden from debugger views, so they are seen only through the
        /// accessor methods.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private T value;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private LinkedNode<T> next;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private LinkedNode<T> previous;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public LinkedNode(T item)
        {
            // A new node starts unlinked on both sides until a list sets its neighbours.
            SetValue(item);
            SetPrevious(null);
            SetNext(null);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public T GetValue()
        {
            return value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetValue(T item)
        {
            value = item;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public LinkedNode<T> GetNext()
        {
            return next;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetNext(LinkedNode<T> node)
        {
            next = node;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public LinkedNode<T> GetPrevious()
        {
            return previous;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetPrevious(LinkedNode<T> node)
        {
            previous = node;
        }
    }
}
