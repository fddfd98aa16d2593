namespace Pro.Common.Components.Reversibility;

/// <summary>
/// The outcome of replaying one undo or one redo action.
/// </summary>
/// <param name="Succeeded">True if every step in the action replayed.</param>
/// <param name="CompletedSteps">How many steps ran before the replay stopped.</param>
/// <param name="TotalSteps">How many steps the action contains.</param>
/// <param name="EntryDiscarded">True if the failed action was removed so it cannot fail again.</param>
/// <param name="TimedOut">True if the replay overran its grace period, so whether the action really stopped part-way is unknown.</param>
public readonly record struct ReplayResult(bool Succeeded, int CompletedSteps, int TotalSteps, bool EntryDiscarded, bool TimedOut = false)
{
    /// <summary>
    /// The replay stopped before finishing, after some of its steps had already been applied.
    /// </summary>
    public bool IsPartial => !Succeeded && CompletedSteps > 0;

    /// <summary>
    /// The steps that never ran. Useful for reporting how much the replay undid or redid.
    /// </summary>
    public int RefusedSteps => TotalSteps - CompletedSteps;

    /// <summary>A result for a replay that did not run any step.</summary>
    public static ReplayResult Refused { get; } = new(false, 0, 0, false);
}
