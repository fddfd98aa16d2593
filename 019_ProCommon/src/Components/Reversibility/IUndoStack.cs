/*
 * An undo/redo history. Changes are recorded through Commit overloads as undo/redo action pairs,
 * as old and new values of a named property on a target object, as Step objects, or as async
 * callbacks tied to target objects. They are replayed with Undo/Redo, or with the async forms that
 * return a ReplayResult. Grouped commits use BeginCommit and EndCommit or a disposable
 * Transaction.
 */
using System.Collections.Concurrent;
using System.ComponentModel;
using Pro.Common.Concurrency;
using Pro.Common.Logging;

namespace Pro.Common.Components.Reversibility;

public interface IUndoStack
{
    bool CanUndo { get; }
    bool CanRedo { get; }
    bool HasHistory { get; }
    UndoAction? NextUndoAction { get; }
    UndoAction? NextRedoAction { get; }
    bool IgnoreCommits { get; }
    bool IsReplaying { get; }
    ReplayResult LastReplayResult { get; }
    bool IsRecording { get; }

    bool Undo();

    bool Redo();

    Task<ReplayResult> UndoAsync();

    Task<ReplayResult> RedoAsync();

    void StartIgnoring();

    void StopIgnoring();

    void Clear();

    void RemoveStepsReferencing(object target);

    /// <summary>
    /// The optional initial and final steps and the autoFinalize flag recur on the grouped-commit
    /// members below.
    /// </summary>
    void Commit(Action undoAction, Action redoAction, Action? initialStep = null, Action? finalStep = null, bool autoFinalize = false);

    void Commit(UndoAction action, Action undoAction, Action redoAction, Action? initialStep = null, Action? finalStep = null, bool autoFinalize = false);

    void Commit(UndoAction action, Step step, Action? initialStep = null, Action? finalStep = null, bool autoFinalize = false);

    void Commit(UndoAction action, object targetObject, string targetProperty, object? undoValue, object? redoValue, Action? initialStep = null, Action? finalStep = null, bool autoFinalize = false);

    void Commit(object targetObject, string targetProperty, object? undoValue, object? redoValue);

    void Commit(Action undoAction, Action redoAction);

    void Commit(Step step);

    void CommitAsync(Func<Task<bool>> undoAction, Func<Task<bool>> redoAction, params object[] targets);

    void CommitUndo(Action undoAction);

    void CommitUndo(object targetObject, string targetProperty, object undoValue);

    void CommitRedo(Action redoAction);

    void CommitRedo(object targetObject, string targetProperty, object redoValue);

    void BeginCommit(UndoAction? pendingAction = null);

    void EndCommit(Action? initialStep = null, Action? finalStep = null, bool autoFinalize = false);

    void FinalizeNextAction();

    /// <summary>
    /// Takes the same optional pending action, steps and autoFinalize flag as BeginCommit and
    /// EndCommit, in one disposable.
    /// </summary>
    IDisposable Transaction(UndoAction? pendingAction = null, Action? initialStep = null, Action? finalStep = null, bool autoFinalize = false);

    event PropertyChangedEventHandler? PropertyChanged;
}
