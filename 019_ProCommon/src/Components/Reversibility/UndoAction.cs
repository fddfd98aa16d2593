using Pro.Common.Logging;

namespace Pro.Common.Components.Reversibility;

using Log = Pro.Common.Logging.Log;

/// <summary>
/// Represents an "undo action", i.e. something that can be undone and redone in an UndoStack chain.
/// </summary>
public class UndoAction
{
    public bool IsFinalized { get; private set; }

    public Step[] Steps { get; private set; } = [];
    public Action? InitialStep { get; private set; }
    public Action? FinalStep { get; private set; }

    /// <summary>
    /// True if any step in this action can only be replayed asynchronously. The caller should
    /// replay it through <see cref="UndoAsync" /> and <see cref="RedoAsync" />, which wait
    /// between steps instead of blocking for the whole replay on one thread.
    /// </summary>
    public bool RequiresAsync => Steps.Any(step => step.RequiresAsync);

    /// <summary>
    /// Finalizes this action; no further steps can be staged.
    /// </summary>
    public void FinalizeAction()
        => IsFinalized = true;
    
    /// <summary>
    /// Performs the setup of an <see cref="UndoAction" /> given the provided steps.
    ///
    /// You can call this method as many times as you wish until the action is finalized.
    /// 
    /// Example:
    /// <code>
    /// var action = new UndoAction();
    /// 
    /// action.SetupAction(new Step[..], initialStep: () => {...}, finalStep: () => {...});
    /// </code>
    /// </summary>
    /// <exception cref="InvalidOperationException">Thrown when this action is finalized.
    /// This is to make sure that the object cannot be modified during its usage in the history.</exception>
    protected internal void SetupAction(IEnumerable<Step> steps, Action? initialStep, Action? finalStep)
    {
        if (IsFinalized)
        {
            throw new InvalidOperationException("Action is finalized");
        }
        
        // Copies the steps into a new array, so later changes to the caller's sequence do not
        // reach this action.
        Steps = steps.ToArray();
        InitialStep = initialStep;
        FinalStep = finalStep;
    }


    /* Servicing */

    // The replay methods report into a ReplayProgress, so the caller can see how far a replay
    // got even when a step throws part-way through.

    internal void Undo(ReplayProgress progress) =>
        Replay(isUndo: true, progress);

    internal void Redo(ReplayProgress progress) =>
        Replay(isUndo: false, progress);

    private void Replay(bool isUndo, ReplayProgress progress)
    {
        // Undo runs the steps in reverse so that each step is reverted after the steps that
        // followed it have already been reverted.
        Step[] orderedSteps = isUndo ? Steps.Reverse().ToArray() : Steps.ToArray();
        progress.StepCount = orderedSteps.Length;

        try {
            InitialStep?.Invoke();

            foreach (var step in orderedSteps)
            {
                if (isUndo) {
                    step.Undo();
                }
                else {
                    step.Redo();
                }

                // Counted only after a step returns, so a step that throws is not included in
                // CompletedSteps.
                progress.CompletedSteps++;
            }

            // Set only when the loop finishes; if any step throws, this is left unset.
            progress.RanEveryStep = true;
        }
        finally {
            // Runs even when a step throws, so the final step pairs with the initial one; the
            // exception still propagates afterwards.
            FinalStep?.Invoke();
        }
    }

    /// <summary>Asynchronous form of <see cref="Undo" />. For steps that need deferring.</summary>
    internal Task<ReplayResult> UndoAsync(ReplayProgress progress) =>
        ReplayAsync(isUndo: true, progress);

    /// <summary>Asynchronous form of <see cref="Redo" />. For steps that need deferring.</summary>
    internal Task<ReplayResult> RedoAsync(ReplayProgress progress) =>
        ReplayAsync(isUndo: false, progress);

    private async Task<ReplayResult> ReplayAsync(bool isUndo, ReplayProgress progress)
    {
        Step[] orderedSteps = isUndo ? Steps.Reverse().ToArray() : Steps.ToArray();
        progress.StepCount = orderedSteps.Length;

        try {
            InitialStep?.Invoke();

            foreach (var step in orderedSteps)
            {
                // The stack gave up waiting for us and has moved on.
                if (progress.Abandoned) {
                    // The logged step number is one-based; with 2 of 5 steps completed it reports
                    // step 3 of 5.
                    Log.Info("Replaying an undo action stopped at step {0} of {1}: the stack gave up waiting.", progress.CompletedSteps + 1, orderedSteps.Length);
                    // The check happens before each step, so a step already awaiting runs to
                    // completion even after the replay is abandoned.
                    return new ReplayResult(false, progress.CompletedSteps, orderedSteps.Length, false);
                }

                // Each step is awaited before the next one starts, so steps never overlap.
                var ok = isUndo ? await step.UndoAsync() : await step.RedoAsync();
                if (!ok) {
                    Log.Error("Replaying an undo action stopped at step {0} of {1}.", progress.CompletedSteps + 1, orderedSteps.Length);
                    // A step that returns false is not counted in CompletedSteps, and the result
                    // reports the entry as not discarded.
                    return new ReplayResult(false, progress.CompletedSteps, orderedSteps.Length, false);
                }

                progress.CompletedSteps++;
            }

            progress.RanEveryStep = true;
            return new ReplayResult(true, progress.CompletedSteps, orderedSteps.Length, false);
        }
        finally {
            // As in the synchronous replay, this also runs on an early return for abandonment or
            // failure.
            FinalStep?.Invoke();
        }
    }

    /// <summary>
    /// Removes the steps that <paramref name="predicate" /> matches. Returns false and leaves
    /// the action untouched if none do.
    /// </summary>
    protected internal bool RemoveSteps(Func<Step, bool> predicate)
    {
        var remaining = Steps.Where(step => !predicate(step)).ToArray();
        // An unchanged length means the predicate matched no step, so Steps keeps its current
        // array.
        if (remaining.Length == Steps.Length) {
            return false;
        }

        // Unlike SetupAction, this does not check IsFinalized, so it also works on a finalized
        // action.
        Steps = remaining;
        return true;
    }


    /// <summary>
    /// By default an action never merges, so Merge is only reached for subclasses that override
    /// this.
    /// </summary>
    protected internal virtual bool CanMerge(UndoAction otherAction) =>
        false;
    
    protected internal virtual void Merge(UndoAction otherAction) {}
}
