using System;
using System.Linq;

namespace Pro.Common.Components.Reversibility;

/// <summary>
/// Generic step based on redo and undo callbacks.
/// </summary>
public class CallbackStep : Step
{
  private Action _undoCallback;
  private Action _redoCallback;
  private readonly object[] _targets;

  /// <summary>
  /// Initializes a new instance of the <see cref="CallbackStep"/> class.
  /// </summary>
  /// <param name="undoCallback">The undo callback.</param>
  /// <param name="redoCallback">The redo callback.</param>
  /// <param name="targets">The objects referenced by this step.</param>
  public CallbackStep(Action undoCallback, Action redoCallback, params object[] targets)
  {
    _undoCallback = undoCallback;
    _redoCallback = redoCallback;
    // Keeps the caller's array itself, so changes to it after construction change References
    // results.
    _targets = targets;
  }

  /// <inheritdoc/>
  protected internal override void Undo()
  {
    // Null callbacks are not checked and throw when replayed.
    _undoCallback();
  }

  /// <inheritdoc/>
  protected internal override void Redo()
  {
    _redoCallback();
  }

  /// <inheritdoc />
  public override bool References(object target)
  {
    return _targets.Any(t => t == target);
  }
}
