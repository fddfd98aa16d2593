using System.Linq;
using System;

namespace Pro.Common.Components.Reversibility;

/// <summary>
/// Step that applies user-provided undo and redo callbacks.
/// </summary>
public class AsyncCallbackStep : Step
{
  /// <summary>
  /// Both callbacks report success as a bool; the step only runs through the async path.
  /// </summary>
  private readonly Func<Task<bool>> _undoCallback;
  private readonly Func<Task<bool>> _redoCallback;
  private readonly object[] _targets;

  /// <inheritdoc />
  public override bool RequiresAsync => true;

  /// <summary>
  /// Initializes a new instance of the <see cref="AsyncCallbackStep"/> class.
  /// </summary>
  /// <param name="undoCallback">The undo callback.</param>
  /// <param name="redoCallback">The redo callback.</param>
  /// <param name="targets">The objects referenced by this step.</param>
  public AsyncCallbackStep(Func<Task<bool>> undoCallback, Func<Task<bool>> redoCallback, params object[] targets)
  {
    _undoCallback = undoCallback;
    _redoCallback = redoCallback;
    // Copies the targets array so later changes to the caller's array do not change what this step
    // references.
    _targets = targets.ToArray();
  }

  /// <inheritdoc/>
  protected internal override void Undo()
  {
    // The sync path always throws, since the callbacks can only be awaited.
    throw new InvalidOperationException($"{nameof(AsyncCallbackStep)} must be replayed through {nameof(UndoAsync)}.");
  }

  /// <inheritdoc/>
  protected internal override void Redo()
  {
    throw new InvalidOperationException($"{nameof(AsyncCallbackStep)} must be replayed through {nameof(RedoAsync)}.");
  }

  /// <inheritdoc/>
  protected internal override Task<bool> UndoAsync()
  {
    return _undoCallback();
  }

  /// <inheritdoc/>
  protected internal override Task<bool> RedoAsync()
  {
    return _redoCallback();
  }

  /// <inheritdoc />
  public override bool References(object target)
  {
    // Matches by reference only (object ==), not by Equals.
    return _targets.Any(t => t == target);
  }
}
