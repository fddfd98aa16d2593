/*
 * Counts nested enabled scopes per thread, so IsActive is true while any enabled scope on the
 * current thread remains undisposed.
 */
using System;

namespace Pro.Common.ObjectBinding;

public readonly struct FreshModelBindingScope : IDisposable
{
    /// <summary>
    /// Each thread has its own counter, starting at zero.
    /// </summary>
    [ThreadStatic] private static int _depth;

    private readonly bool _enabled;

    internal static bool IsActive => _depth > 0;

    public FreshModelBindingScope(bool enabled)
    {
        _enabled = enabled;
        if (_enabled) _depth++;
    }

    public void Dispose()
    {
        // A default-constructed scope has _enabled false and leaves the count unchanged.
        if (_enabled) _depth--;
    }
}
