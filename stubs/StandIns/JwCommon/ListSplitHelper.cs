// Stand-in for the maker's common library (Jw.Common): splitting a list into batches of a given size.
using System;
using System.Collections.Generic;

namespace Jw.Common
{
    public static class ListSplitHelper<T>
    {
        /// <summary>Cuts the list into consecutive batches of at most count items (the last may be shorter).</summary>
        public static List<List<T>> SplitByCount(List<T> list, int count)
        {
            var batches = new List<List<T>>();
            if (list == null) return batches;
            if (count <= 0) count = Math.Max(1, list.Count);
            for (int i = 0; i < list.Count; i += count)
                batches.Add(list.GetRange(i, Math.Min(count, list.Count - i)));
            return batches;
        }
    }
}
