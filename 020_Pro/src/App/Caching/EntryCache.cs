/*
 * Keeps one process-wide, mutable dictionary from string keys to CacheEntry values.
 */
using System.Collections.Generic;

namespace App.Caching
{
    class EntryCache
    {
        /// <summary>
        /// Uses the default string comparer, so key lookups are ordinal and case-sensitive.
        /// </summary>
        public static Dictionary<string, CacheEntry> Entries = new Dictionary<string, CacheEntry>();
    }
}
