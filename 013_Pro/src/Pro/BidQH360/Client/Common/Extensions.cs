using System;
using System.Collections.Generic;

namespace Pro.BidQH360.Client.Common
{
    /// <summary>
    /// Yields lazily; a null source gives an empty sequence, and a null predicate matches nothing,
    /// so it never throws on either.
    /// </summary>
    public static class Extensions
    {
        public static IEnumerable<T> FindAll<T>(this IEnumerable<T> datas, Func<T, bool> func)
        {
            if (datas == null)
                yield break;

            foreach (var item in datas)
            {
                if (func?.Invoke(item) ?? false)
                    yield return item;
            }
        }
    }
}
