/*
 * Holds settings only in a concurrent dictionary in memory, so nothing survives the instance.
 * StoreBase picks this storage when it detects a unit test. It keeps the same read-only rule as
 * the file storage.
 */
using System.Collections.Concurrent;
using System.Diagnostics.CodeAnalysis;

namespace Pro.Common.DataStore.Storage;

internal class MemoryStorage : IStorage
{
    private readonly bool _allowWriting;

    public MemoryStorage(bool allowWriting = true)
    {
        _allowWriting = allowWriting;
    }

    public bool TryReadValue(string key, [NotNullWhen(true)] out string? value)
    {
        return _memoryCache.TryGetValue(key, out value);
    }

    public void WriteValue(string key, string value)
    {
        if (!_allowWriting)
        {
            throw new Exception("Storage is read-only");
        }

        // An existing key is overwritten without complaint.
        _memoryCache[key] = value;
    }

    /// <summary>
    /// There is no file behind this storage, so there is nothing to rewrite.
    /// </summary>
    public void UpdateSettingsFile()
    {
    }

    public void RemoveValue(string key)
    {
        if (!_allowWriting)
        {
            throw new Exception("Storage is read-only");
        }

        // Removing a key that is absent does nothing.
        _memoryCache.TryRemove(key, out _);
    }

    private readonly ConcurrentDictionary<string, string> _memoryCache = new();
}
