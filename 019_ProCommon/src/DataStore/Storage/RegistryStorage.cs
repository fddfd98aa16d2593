/*
 * Reads and writes named string values under one registry key path through the static Registry
 * API. Nothing is cached, and every call goes to the registry.
 */
using System.Diagnostics.CodeAnalysis;

using Microsoft.Win32;

namespace Pro.Common.DataStore.Storage;

internal class RegistryStorage : IStorage
{
    private readonly string _fullPath;

    public RegistryStorage(string fullPath)
    {
        _fullPath = fullPath;
    }

    public bool TryReadValue(string key, [NotNullWhen(true)] out string? value)
    {
        // A missing key, a missing value or a non-string value such as a DWORD all come back as
        // null, and so count as absent.
        value = Registry.GetValue(_fullPath, key, null) as string;
        return value is not null;
    }

    public void WriteValue(string key, string value)
    {
        // SetValue creates the key if it is missing and stores the value as a string.
        Registry.SetValue(_fullPath, key, value);
    }

    public void UpdateSettingsFile()
    {
    }

    public void RemoveValue(string key)
    {
    }
}
