/*
 * Wraps string.IsNullOrEmpty and string.IsNullOrWhiteSpace as extensions whose NotNullWhen(false)
 * lets the compiler treat the string as non-null after a false result.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

namespace Pro.Common.Nullability;

public static class StringExtensions
{
    /// <summary>
    /// A string of spaces such as "  " gives false here but true from NullableIsNullOrWhiteSpace.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static bool NullableIsNullOrEmpty([NotNullWhen(false)] this string? data)
    {
        return string.IsNullOrEmpty(data);
    }
    
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static bool NullableIsNullOrWhiteSpace([NotNullWhen(false)] this string? data)
    {
        return string.IsNullOrWhiteSpace(data);
    }
}
