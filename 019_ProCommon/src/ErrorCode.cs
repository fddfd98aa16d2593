namespace Pro.Common;

/// <summary>
/// New codes continue upward from 100.
/// </summary>
public enum ErrorCode // Start at 100
{
    DataVaultFailedToLoadTransitions = 100,
}
