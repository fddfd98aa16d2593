namespace Pro.Common.FeatureFlag;

/// <summary>
/// Decides whether each Flag is on, combining launch keys with flags sent by the server.
/// </summary>
public interface IFlagService
{
    /// <summary>
    /// Every flag the service knows about.
    /// </summary>
    public IEnumerable<Flag> AllFlags { get; }

    /// <summary>
    /// Gets all keys (i.e launch flags) that are allowed to be used in the current launch context.
    /// </summary>
    IReadOnlyList<string> LaunchEnabledKeys { get; }
    
    /// <summary>
    /// True when the given flag is turned on in the current context.
    /// </summary>
    bool IsFlagEnabled(Flag flag);

    /// <summary>
    /// Each emission replaces the server-side key/value pairs used to evaluate flags.
    /// </summary>
    public void SetServerSideFeatureFlagObservable(
        IObservable<IReadOnlyList<(string Key, bool Value)>> whenServerSideFlagsChange);
}
