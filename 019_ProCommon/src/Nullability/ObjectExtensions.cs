/*
 * Declares an extension on any object whose NotNull attribute makes the compiler treat the
 * argument as non-null after the call returns.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

namespace Pro.Common.Nullability;

public static class ObjectExtensions
{
    /// <summary>
    /// When paramName is omitted, the compiler fills it with the caller's argument expression text.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void ThrowWhenNull([NotNull] this object? obj, [CallerArgumentExpression(nameof(obj))] string? paramName = null)
    {
    }
}
