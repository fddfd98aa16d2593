/*
 * Lets an IGrouping be deconstructed into its key and its elements, so callers can write var (key,
 * values) = grouping.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Pro.Common.Collections {
    [ExcludeFromCodeCoverage]
    public static class IGroupingExtensions {
        public static void Deconstruct<K, V>(this IGrouping<K, V> grouping, out K key, out IEnumerable<V> values) {
            key = grouping.Key;
            values = grouping;
        }
    }
}
