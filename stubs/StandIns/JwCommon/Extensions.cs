// Stand-in for the maker's common library (Jw.Common): the extension methods the parts call.
using System.Collections;

namespace Jw.Common.Extensions
{
    public static class EnumerableExtensions
    {
        /// <summary>
        /// The first element of a non-generic collection that is a T, or null.
        /// </summary>
        public static T FirstOrDefault<T>(this IEnumerable source) where T : class
        {
            if (source == null) return null;
            foreach (object item in source)
                if (item is T found) return found;
            return null;
        }
    }
}
