using System.Diagnostics.CodeAnalysis;

namespace Pro.Common.DataStore;

/// <summary>
/// Writes and removals are persisted only when UpdateSettingsFile is called.
/// </summary>
public interface IStorage
{
	// Get
	bool TryReadValue(string key, [NotNullWhen(true)] out string? value);

	// Set
	void WriteValue(string key, string value);

	// Remove
	void RemoveValue(string key);

	// flush data to the persistent store.
	void UpdateSettingsFile();
}
