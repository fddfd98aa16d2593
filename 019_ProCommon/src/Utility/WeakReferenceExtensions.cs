/*
 * Both helpers treat a null reference like a collected target, returning null or false instead of
 * throwing.
 */
namespace Pro.Common.Utility;

using System;

public static class WeakReferenceExtensions
{
    public static T GetTarget<T>(this WeakReference<T> reference)
        where T : class =>
        reference?.TryGetTarget(out var target) == true
            ? target
            : null;

    public static bool IsValid<T>(this WeakReference<T> reference)
        where T : class =>
        reference?.TryGetTarget(out _) ?? false;
}
