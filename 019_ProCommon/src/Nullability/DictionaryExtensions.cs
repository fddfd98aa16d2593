/*
 * Wraps Dictionary.TryGetValue as an extension whose out value the nullability analyzer treats as
 * non-null only when the lookup returns true.
 */
using System.Runtime.CompilerServices;

namespace Pro.Common.Nullability;

public static class DictionaryExtensions
{
    /// <summary>
    /// A convenience method while waiting for <see href="https://github.com/dotnet/runtime/issues/63235"/>
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static bool NullableTryGetValue<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, TKey key, [System.Diagnostics.CodeAnalysis.NotNullWhen(true)] out TValue? value)
        where TKey : notnull
    {
        // On a miss the value comes back as default, so callers must check the returned bool
        // first.
        return dictionary.TryGetValue(key, out value);
    }
}
