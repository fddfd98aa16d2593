/*
 * Two search helpers over sequences that accept a null source without throwing: a lazy filter that
 * yields every match, and an eager scan of an ObservableCollection that stops at the first match
 * and returns it as object.
 */
using System;
using System.Collections.Generic;

namespace Pro.BidQH360.Client.Common
{
    public static class Extensions
    {
        public static IEnumerable<T> FindAll<T>(this IEnumerable<T> datas, Func<T, bool> func)
        {
            // Because this is an iterator, the null check runs only when enumeration starts; a
            // null source gives an empty sequence rather than an exception.
            if (datas == null)
                yield break;

            foreach (var item in datas)
            {
                // A null predicate counts as no match, so every item is skipped.
                if (func?.Invoke(item) ?? false)
                    yield return item;
            }
        }

        /// <summary>The first item that matches, or null (as object, for the caller to cast).</summary>
        public static object FindInObservableCollection<T>(this System.Collections.ObjectModel.ObservableCollection<T> items, Func<T, bool> match)
        {
            if (items == null || match == null) return null;
            foreach (var item in items)
            {
                if (match(item))
                    return item;
            }
            return null;
        }
    }
}
