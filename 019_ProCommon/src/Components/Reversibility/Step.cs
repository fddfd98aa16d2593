namespace Pro.Common.Components.Reversibility;

/// <summary>
/// Represents a single step in an undo or redo chain.
/// </summary>
public abstract class Step
{
    /// <summary>
    /// Called once per replay, in reverse step order for undo and in forward order for redo.
    /// </summary>
    protected internal abstract void Undo();
    protected internal abstract void Redo();


    /* Seams for actions whose steps have to do their work asynchronously.
     * A synchronous step keeps the defaults below. */

    /// <summary>
    /// True if this step can only be replayed asynchronously, through
    /// <see cref="UndoAsync"/> and <see cref="RedoAsync"/>.
    /// </summary>
    public virtual bool RequiresAsync => false;

    /// <summary>
    /// Undoes this step, where the work may need to be deferred. The default simply performs
    /// the synchronous <see cref="Undo"/> and completes.
    /// </summary>
    /// <returns>True if the step succeeded. False means it didn't, and the rest of the replay stops.</returns>
    protected internal virtual Task<bool> UndoAsync()
    {
        // The synchronous step either returns normally or throws, so the default reports success
        // whenever Undo returns.
        Undo();
        return Task.FromResult(true);
    }

    /// <summary>
    /// Redoes this step, where the work may need to be deferred. The default simply performs
    /// the synchronous <see cref="Redo"/> and completes.
    /// </summary>
    /// <returns>True if the step succeeded. False means it didn't, and the rest of the replay stops.</returns>
    protected internal virtual Task<bool> RedoAsync()
    {
        // As with UndoAsync, a step that keeps this default can only fail by throwing, never by
        // returning false.
        Redo();
        return Task.FromResult(true);
    }
    

    // Checks whether a provided target object "is" (references) any of the targets in this step.
    public virtual bool References(object target) =>
        false;
}
