using System.Reactive.Disposables;
using Pro.Common.Background;
using Pro.Common.Collections;
using Pro.Common.Logging;

namespace Pro.Common.Components.Reversibility
{
    using Log = Pro.Common.Logging.Log;

	/// <summary>
	/// Holds finished actions on two stacks and records new steps between nested BeginCommit and
	/// EndCommit calls. A stack is idle only when it is neither replaying nor recording.
	/// </summary>
	public class UndoStack : NotifyPropertyChangedBase, IUndoStack
	{
		private readonly Stack<UndoAction> _undoStack = new();
		private readonly Stack<UndoAction> _redoStack = new();
		private readonly List<Step> _recordedSteps = [];
		/// <summary>
		/// Depth of nested BeginCommit calls. Only the EndCommit that brings it from 1 to 0 turns
		/// the recorded steps into an action.
		/// </summary>
		private uint _commitStackLevel;
		/// <summary>
		/// Counter for nested ignore contexts, shared by every caller of this instance. Commits are
		/// dropped while it is above zero.
		/// </summary>
		private uint _ignoreCommitLevel;
		private bool _replayInFlight;
		/// <summary>
		/// AsyncLocal values set inside an async method reach the code it calls and its
		/// continuations, but not the caller after the first await. Commits from other flows are
		/// not suppressed by these flags.
		/// </summary>
		private readonly AsyncLocal<bool> _replayFlow = new();
		private readonly AsyncLocal<bool> _ignoreFlow = new();
		/// <summary>
		/// Receives the steps of the outermost commit. It is set only when recording starts and
		/// cleared by the outermost EndCommit.
		/// </summary>
		private UndoAction? _pendingAction;

		// How long one replay may stall before the stack stops waiting on it.
		public TimeSpan ReplayTimeout { get; init; } = TimeSpan.FromSeconds(30);

		// The clock the stall is measured on.
		public TimeProvider Clock { get; init; } = TimeProvider.System;

		private const string TransferredOutcome = "transferred";
		private const string DiscardedOutcome = "discarded";
		private const string KeptOutcome = "kept";
		private const string ReleasedOutcome = "released";

		public static event Action<Enum>? Undoing;
		public static event Action<Enum>? Redoing;
		public static event Action<Enum>? Doing;

		public bool CanUndo => IsIdle && _undoStack.Count > 0;
		public bool CanRedo => IsIdle && _redoStack.Count > 0;

		public bool HasHistory => _undoStack.Count > 0 || _redoStack.Count > 0;

		public UndoAction? NextUndoAction => _undoStack.Count > 0 ? _undoStack.Peek() : null;
		public UndoAction? NextRedoAction => _redoStack.Count > 0 ? _redoStack.Peek() : null;

		public bool IgnoreCommits => _ignoreCommitLevel > 0 || _ignoreFlow.Value;
		public bool IsReplaying => _replayInFlight;

		// How the last asynchronous replay ended.
		public ReplayResult LastReplayResult { get; private set; }

		public bool IsRecording => _commitStackLevel != 0;
		private bool IsIdle => !IsReplaying && !IsRecording;

		// Inside an ignore context, or inside an asynchronous replay, commits are dropped.
		private bool SuppressCommits => IgnoreCommits || _replayFlow.Value;

		public bool Undo()
		{
			if (!CanUndo)
			{
				return false;
			}

			// Only the head is considered. An action holding an asynchronous step is refused here
			// rather than run synchronously.
			UndoAction action = _undoStack.Peek();
			if (action.RequiresAsync)
			{
				Log.Error("{0} was called for an action holding an asynchronous step. Use {1} instead.", nameof(Undo), nameof(UndoAsync));
				return false;
			}

			return Replay(action, _undoStack, _redoStack, isUndo: true);
		}

		public bool Redo()
		{
			if (!CanRedo)
			{
				return false;
			}

			UndoAction action = _redoStack.Peek();
			if (action.RequiresAsync)
			{
				Log.Error("{0} was called for an action holding an asynchronous step. Use {1} instead.", nameof(Redo), nameof(RedoAsync));
				return false;
			}

			return Replay(action, _redoStack, _undoStack, isUndo: false);
		}

		private bool Replay(UndoAction action, Stack<UndoAction> source, Stack<UndoAction> destination, bool isUndo)
		{
			_replayInFlight = true;
			bool firstStepStarted = false;
			var progress = new ReplayProgress();
			try
			{
				// The undo head is finalized so that no later commit merges into it. For an undo,
				// that head is the action being replayed.
				FinalizeNextAction();
				RaiseDirectionEvent(action, isUndo);

				// A throw before this line, including one from a Undoing or Redoing handler, fails
				// the catch filter and leaves both stacks unchanged. The finally still runs.
				firstStepStarted = true;
				// Commits made while the steps run are dropped, so replaying does not add new
				// history.
				using (StartIgnoreContext())
				{
					if (isUndo)
					{
						action.Undo(progress);
					}
					else
					{
						action.Redo(progress);
					}
				}

				// The synchronous path transfers on any normal return, whatever the progress
				// reports.
				LogReplaySettled(action, isUndo,
					Transfer(action, source, destination) ? TransferredOutcome : ReleasedOutcome, progress);
				return true;
			}
			catch when (firstStepStarted)
			{
				string failedOutcome = SettleIncompleteReplay(progress, action, source, destination);
				LogReplaySettled(action, isUndo, $"{failedOutcome} after a throw", progress);
				throw;
			}
			finally
			{
				_replayInFlight = false;
				RaiseStackChanges();
			}
		}

		// The asynchronous variants replay every step of the action on top of the stack.
		// A busy or empty stack answers with a refusal.
		public Task<ReplayResult> UndoAsync()
		{
			return ReplayAsync(isUndo: true);
		}

		public Task<ReplayResult> RedoAsync()
		{
			return ReplayAsync(isUndo: false);
		}

		private async Task<ReplayResult> ReplayAsync(bool isUndo)
		{
			Stack<UndoAction> source = isUndo ? _undoStack : _redoStack;
			Stack<UndoAction> destination = isUndo ? _redoStack : _undoStack;
			if (!IsIdle)
			{
				Log.Info("{0} replay refused, the stack is busy. IsReplaying: {1}, IsRecording: {2}.",
					DirectionOf(isUndo), IsReplaying, IsRecording);
				return ReplayResult.Refused;
			}

			if (source.Count == 0)
			{
				return ReplayResult.Refused;
			}

			// Set before the first await, so a second call made while this one is pending sees the
			// stack busy and is refused.
			_replayInFlight = true;
			_replayFlow.Value = true;
			UndoAction action = source.Peek();
			bool firstStepStarted = false;
			var progress = new ReplayProgress();
			try
			{
				// The head of the stack is the only thing an undo can reach. A pending merge
				// still aimed at it is settled before being traversed.
				FinalizeNextAction();
				RaiseDirectionEvent(action, isUndo);
				// Raised before the first await, so bindings see IsReplaying while the replay
				// runs.
				RaiseStackChanges();

				// From here a throw may mean steps were applied before it faulted, which
				// is what has to be settled once the ordinary path below is skipped.
				firstStepStarted = true;
				// No ignore context is opened here. Suppression during this replay rests on
				// _replayFlow instead of the shared counter.
				Task<ReplayResult> replay = isUndo ? action.UndoAsync(progress) : action.RedoAsync(progress);

				using (CancellationTokenSource stall = new())
				{
					// The deadline is measured on Clock, so a substituted TimeProvider decides
					// when it passes.
					Task winner = await Task.WhenAny(replay, Task.Delay(ReplayTimeout, Clock, stall.Token));

					// The deadline answered first: the caller is released at once and the late
					// reply, if one comes, is still settled.
					if (winner != replay)
					{
						return SettleTimedOutReplay(action, source, destination, replay, isUndo, progress);
					}

					// Stops the delay's timer. With a 30 s timeout and a replay that ends after 1
					// s, the timer would otherwise run 29 s longer.
					stall.Cancel();
				}

				ReplayResult result = await replay;
				// Transfer is called only on success. A failed result leaves the action on the
				// source stack unless it is partial.
				bool released = result.Succeeded && !Transfer(action, source, destination);

				// A partial result is removed from the source stack. A failure that applied
				// nothing stays where it was.
				if (result.IsPartial)
				{
					Discard(action, source);
				}

				result = result with { EntryDiscarded = result.IsPartial };
				LastReplayResult = result;
				LogReplaySettled(action, isUndo,
					result.Succeeded ? released ? ReleasedOutcome : TransferredOutcome :
					result.EntryDiscarded ? DiscardedOutcome : KeptOutcome, progress);
				return result;
			}
			catch when (firstStepStarted)
			{
				// Steps may have been applied before a later one faulted, so the stroke is
				// settled like one that did not complete.
				string failedOutcome = SettleIncompleteReplay(progress, action, source, destination);
				// The recorded result carries the step counts reached before the throw.
				LastReplayResult = new ReplayResult(false, progress.CompletedSteps, progress.StepCount,
					EntryDiscarded: failedOutcome == DiscardedOutcome);
				LogReplaySettled(action, isUndo, $"{failedOutcome} after a throw", progress);
				throw;
			}
			finally
			{
				// This also runs on the timeout path, so the stack reports idle while the
				// abandoned replay may still run. Resetting the AsyncLocal here does not reach
				// that replay's continuations, which keep the value they captured.
				_replayFlow.Value = false;
				_replayInFlight = false;
				RaiseStackChanges();
			}
		}

		// The deadline answered before the replay itself. The progress so far is settled now,
		// and the late reply is observed in the background.
		private ReplayResult SettleTimedOutReplay(UndoAction action, Stack<UndoAction> source, Stack<UndoAction> destination,
			Task<ReplayResult> replay, bool isUndo, ReplayProgress progress)
		{
			// The same progress instance is still shared with the running replay and with the late
			// settle.
			progress.Abandoned = true;
			string timedOutOutcome = SettleIncompleteReplay(progress, action, source, destination);
			var result = new ReplayResult(false, progress.CompletedSteps, progress.StepCount,
				EntryDiscarded: timedOutOutcome == DiscardedOutcome, TimedOut: true);
			LastReplayResult = result;
			LogReplaySettled(action, isUndo, $"{timedOutOutcome} after timing out", progress);
			// Not awaited, so the caller gets the timed-out result at once.
			SettleLateReplayAsync(action, source, destination, replay, isUndo, progress).ExecuteAsync();
			return result;
		}

		// A replay that answers after its deadline is settled again once it finishes, and the
		// stack state is re-raised.
		private async Task SettleLateReplayAsync(UndoAction action, Stack<UndoAction> source, Stack<UndoAction> destination,
			Task<ReplayResult> replay, bool isUndo, ReplayProgress progress)
		{
			try
			{
				// Any outcome, including a throw, is followed by a second settle of the same
				// action.
				await replay;
			}
			catch (Exception e)
			{
				Log.Error("A step of an abandoned {0} replay threw after the stack gave up waiting - {1}.",
					DirectionOf(isUndo), e);
			}
			// Transfer and Discard both accept an action that has already moved. If the first
			// settle had transferred it, this one finds it on the destination, reports released,
			// and leaves it there.
			string lateOutcome = SettleIncompleteReplay(progress, action, source, destination);
			LogReplaySettled(action, isUndo, $"{lateOutcome} after answering late", progress);
			RaiseStackChanges();
		}

		// A stroke that ran every step moves to the other stack. One that stopped after some
		// steps is dropped, and one that had not acted at all stays where it was.
		private static string SettleIncompleteReplay(ReplayProgress progress, UndoAction action,
			Stack<UndoAction> source, Stack<UndoAction> destination)
		{
			if (progress.RanEveryStep)
			{
				return Transfer(action, source, destination) ? TransferredOutcome : ReleasedOutcome;
			}

			// For example, 3 of 5 steps completed leads to a discard, and 0 of 5 keeps the action.
			if (progress.CompletedSteps > 0)
			{
				Discard(action, source);
				return DiscardedOutcome;
			}

			return KeptOutcome;
		}

		private static void LogReplaySettled(UndoAction action, bool isUndo, string outcome, ReplayProgress progress)
		{
			object tag = TagOf(action)?.ToString() ?? action.GetType().Name;
			Log.Info("{0} replay of [{1}] {2}, {3} of {4} step(s) completed.",
				DirectionOf(isUndo), tag, outcome, progress.CompletedSteps, progress.StepCount);
		}

		private static string DirectionOf(bool isUndo) => isUndo ? nameof(Undo) : nameof(Redo);

		// Moves the stroke to the other stack. A stroke already there, or one without steps,
		// is released instead.
		private static bool Transfer(UndoAction action, Stack<UndoAction> source, Stack<UndoAction> destination)
		{
			// The action is removed from the source first, so a released action is gone from both
			// stacks.
			Discard(action, source);
			if (destination.Contains(action))
			{
				return false;
			}

			if (action.Steps.Length == 0)
			{
				return false;
			}

			destination.Push(action);
			return true;
		}

		/// <summary>
		/// Removes every reference-equal occurrence. Returns false without touching the stack when
		/// the action is absent.
		/// </summary>
		private static bool Discard(UndoAction action, Stack<UndoAction> stack)
		{
			if (!stack.Contains(action))
			{
				return false;
			}

			// Discard the stroke wherever it rests rather than only at the head.
			var ordered = stack.ToArray();
			stack.Clear();
			// ToArray lists the head first, so pushing back from the end restores the order. With
			// head C over B over A, removing B pushes A then C, and C is head again.
			for (int i = ordered.Length - 1; i >= 0; i--)
			{
				if (!ReferenceEquals(ordered[i], action))
				{
					stack.Push(ordered[i]);
				}
			}

			return true;
		}

		/// <summary>
		/// Reads a property named Tag through reflection. Gives null when there is no such property
		/// or its value is not an Enum.
		/// </summary>
		private static Enum? TagOf(UndoAction action)
		{
			return action.GetType().GetProperty("Tag")?
				.GetValue(action) as Enum;
		}

		/// <summary>
		/// The events are static, so handlers hear replays from every UndoStack instance.
		/// </summary>
		private static void RaiseDirectionEvent(UndoAction action, bool isUndo)
		{
			Enum? tag = TagOf(action);
			if (isUndo)
			{
				Undoing?.Invoke(tag);
			}
			else
			{
				Redoing?.Invoke(tag);
			}
		}

		public IDisposable StartIgnoreContext()
		{
			StartIgnoring();
			// Rx's Disposable.Create runs StopIgnoring at most once, so disposing twice does not
			// unbalance the count.
			return Disposable.Create(StopIgnoring);
		}

		public IDisposable StartIgnoreFlowContext()
		{
			// The previous value is restored on dispose, so nested flow contexts unwind correctly.
			// Only the current flow and what it starts are affected.
			bool wasIgnoring = _ignoreFlow.Value;
			_ignoreFlow.Value = true;
			return Disposable.Create(() => _ignoreFlow.Value = wasIgnoring);
		}

		/// <summary>
		/// Start ignoring commits to this UndoStack.
		/// </summary>
		public void StartIgnoring()
		{
			_ignoreCommitLevel++;
		}

		/// <summary>
		/// Stop ignoring commits to this UndoStack.
		/// </summary>
		/// <exception cref="InvalidOperationException">Thrown when not currently ignoring commits.</exception>
		public void StopIgnoring()
		{
			// Without this check, the unsigned counter would wrap from 0 to 4294967295 and ignore
			// commits from then on.
			if (_ignoreCommitLevel == 0)
			{
				throw new InvalidOperationException("Not currently ignoring commits");
			}

			--_ignoreCommitLevel;
		}

		/// <summary>
		/// Removes all undo and redo actions from the UndoStack instance.
		/// </summary>
		public void Clear()
		{
			// Recorded and staged steps of a commit in progress are kept.
			_undoStack.Clear();
			_redoStack.Clear();
			RaiseStackChanges();
		}

		/// <summary>
		/// Removes every recorded step that references the given object, from the pending steps
		/// and from every stored action on both the undo and redo stacks. An action left with no
		/// steps is dropped entirely.
		/// </summary>
		public void RemoveStepsReferencing(object target)
		{
			_recordedSteps.RemoveAll(step => step.References(target));

			// The non-short-circuit | prunes the redo stack even when the undo stack already
			// changed.
			if (PruneStack(_undoStack, step => step.References(target)) | PruneStack(_redoStack, step => step.References(target)))
			{
				RaiseStackChanges();
			}
		}

		private static bool PruneStack(Stack<UndoAction> stack, Func<Step, bool> predicate)
		{
			// Stack enumerates head to tail; copy it out and rebuild so the relative order of
			// everything that remains is preserved.
			var ordered = stack.ToArray();
			var rebuilt = new List<UndoAction>(ordered.Length);
			bool changed = false;
			foreach (var action in ordered)
			{
				changed |= action.RemoveSteps(predicate);
				if (action.Steps.Length > 0)
				{
					rebuilt.Add(action);
				}
				else
				{
					// An action that ends with no steps is dropped and counts as a change, even
					// when RemoveSteps reported none.
					changed = true;
				}
			}

			if (!changed)
			{
				return false;
			}

			stack.Clear();
			for (int i = rebuilt.Count - 1; i >= 0; i--)
			{
				stack.Push(rebuilt[i]);
			}

			return true;
		}

		/// <summary>
		/// Commits a undo and redo actions to the Stack. Pending steps are stored in a temporary
		/// stack which is later saved to the permanent stack when the EndCommit function is called.
		/// </summary>
		/// <param name="undoAction">Delegate bound to the undo action.</param>
		/// <param name="redoAction">Delegate bound to the redo action.</param>
		/// <param name="initialStep">Action invoked before the undo and redo
		/// actions are commited to the temporary collection.</param>
		/// <param name="finalStep">Action invoked after the undo and redo
		/// actions are commited to the temporary collection and before BeginCommit is called, if it can be.</param>
		/// <param name="autoFinalize">If set to <c>true</c> [automatically finalize the UndoAction on EndCommit].</param>
		public void Commit(Action undoAction, Action redoAction,
			Action? initialStep = null,
			Action? finalStep = null,
			bool autoFinalize = false
		)
		{
			BeginCommit();
			try
			{
				Commit(undoAction, redoAction);
			}
			finally
			{
				// EndCommit runs even when the commit throws, so the nesting level returns to
				// where it was.
				EndCommit(initialStep, finalStep, autoFinalize);
			}
		}

		/// <summary>
		/// Commits a undo and redo actions to the Stack. Pending steps are stored in a temporary
		/// stack which is later saved to the permanent stack when the EndCommit function is called.
		/// </summary>
		/// <param name="action">UndoAction storing pending steps.</param>
		/// <param name="undoAction">Delegate bound to the undo action.</param>
		/// <param name="redoAction">Delegate bound to the redo action.</param>
		/// <param name="initialStep">Action invoked before the undo and redo
		/// actions are commited to the temporary collection.</param>
		/// <param name="finalStep">Action invoked after the undo and redo
		/// actions are commited to the temporary collection and before BeginCommit is called, if it can be.</param>
		/// <param name="autoFinalize">If set to <c>true</c> [automatically finalize the UndoAction on EndCommit].</param>
		public void Commit(UndoAction action, Action undoAction, Action redoAction,
			Action? initialStep = null,
			Action? finalStep = null,
			bool autoFinalize = false
		)
		{
			Commit(action, new CallbackStep(undoAction, redoAction), initialStep, finalStep, autoFinalize);
		}

		/// <summary>
		/// Commits a undo and redo actions to the Stack. Pending steps are stored in a temporary
		/// stack which is later saved to the permanent stack when the EndCommit function is called.
		/// </summary>
		/// <param name="action">UndoAction storing pending steps.</param>
		/// <param name="step">Step storing undo and redo actions.</param>
		/// <param name="initialStep">Action invoked before the undo and redo
		/// actions are commited to the temporary collection.</param>
		/// <param name="finalStep">Action invoked after the undo and redo
		/// actions are commited to the temporary collection and before BeginCommit is called, if it can be.</param>
		/// <param name="autoFinalize">If set to <c>true</c> [automatically finalize the UndoAction on EndCommit].</param>
		public void Commit(UndoAction action, Step step,
			Action? initialStep = null,
			Action? finalStep = null,
			bool autoFinalize = false
		)
		{
			BeginCommit(action);
			try
			{
				Commit(step);
			}
			finally
			{
				EndCommit(initialStep, finalStep, autoFinalize);
			}
		}

		/// <summary>
		/// Commits a undo and redo actions to the Stack. Pending steps are stored in a temporary
		/// stack which is later saved to the permanent stack when the EndCommit function is called.
		/// </summary>
		/// <param name="action">UndoAction storing undo and redo actions.</param>
		/// <param name="targetObject">The object to hold the property undo and redo values.</param>
		/// <param name="targetProperty">The property name.</param>
		/// <param name="undoValue">Value assigned to targetProperty in targetObject on undo.</param>
		/// <param name="redoValue">Value assigned to targetProperty in targetObject on redo.</param>
		/// <param name="initialStep">Action invoked before the undo and redo
		/// actions are commited to the temporary collection.</param>
		/// <param name="finalStep">Action invoked after the undo and redo
		/// actions are commited to the temporary collection and before BeginCommit is called, if it can be.</param>
		/// <param name="autoFinalize">If set to <c>true</c> [automatically finalize the UndoAction on EndCommit].</param>
		public void Commit(UndoAction action, object targetObject, string targetProperty, object undoValue, object redoValue,
			Action? initialStep = null,
			Action? finalStep = null,
			bool autoFinalize = false)
		{
			BeginCommit(action);
			try
			{
				Commit(targetObject, targetProperty, undoValue, redoValue);
			}
			finally
			{
				EndCommit(initialStep, finalStep, autoFinalize);
			}
		}

		/// <summary>
		/// Commits a undo and redo actions to the Stack. Pending steps are stored in a temporary
		/// stack which is later saved to the permanent stack when the EndCommit function is called.
		/// </summary>
		/// <param name="targetObject">The object to hold the property undo and redo values.</param>
		/// <param name="targetProperty">The property name.</param>
		/// <param name="undoValue">Value assigned to targetProperty in targetObject on undo.</param>
		/// <param name="redoValue">Value assigned to targetProperty in targetObject on redo.</param>
		public void Commit(object targetObject, string targetProperty, object undoValue, object redoValue)
		{
			Commit(new PropertyStep(targetObject, targetProperty, undoValue, redoValue));
		}

		/// <summary>
		/// Commits a undo and redo actions to the Stack. Pending steps are stored in a temporary
		/// stack which is later saved to the permanent stack when the EndCommit function is called.
		/// </summary>
		/// <param name="undoAction">Delegate bound to the undo action.</param>
		/// <param name="redoAction">Delegate bound to the redo action.</param>
		public void Commit(Action undoAction, Action redoAction)
		{
			Commit(new CallbackStep(undoAction, redoAction));
		}

		/// <summary>
		/// Commits a pair of asynchronous undo and redo actions to the Stack.
		/// </summary>
		/// <param name="undoAction">The asynchronous function called on undo.</param>
		/// <param name="redoAction">The asynchronous function called on redo.</param>
		/// <param name="targets">Objects referenced by the recorded step.</param>
		public void CommitAsync(Func<Task<bool>> undoAction,
			Func<Task<bool>> redoAction, params object[] targets)
		{
			Commit(new AsyncCallbackStep(undoAction, redoAction, targets));
		}

		public void Commit(Step step)
		{
			// A suppressed commit returns before the recording check, so it never throws outside a
			// recording.
			if (SuppressCommits)
			{
				return;
			}

			if (!IsRecording)
			{
				throw new InvalidOperationException("Stack must be recording to commit step");
			}

			// Checking that the last step was finished
			if (_stagedUndoAction != null || _stagedRedoAction != null || _stagedProperties != null)
			{
				throw new InvalidOperationException("Last step was not finished");
			}

			_recordedSteps.Add(step);
		}

		public void CommitUndo(Action undoAction)
		{
			if (SuppressCommits)
			{
				return;
			}

			if (!IsRecording)
			{
				throw new InvalidOperationException("Stack must be recording to commit undo action");
			}

			if (_stagedUndoAction != null)
			{
				throw new InvalidOperationException("An undo action has already been committed");
			}

			// Checking that the last step was finished
			if (_stagedProperties != null)
			{
				throw new InvalidOperationException("Last step was not finished");
			}

			// The undo and redo halves may arrive in either order. The step is recorded once both
			// are present.
			_stagedUndoAction = undoAction;
			TryCommitCallback();
		}

		public void CommitUndo(object targetObject, string targetProperty, object undoValue)
		{
			if (SuppressCommits)
			{
				return;
			}

			if (!IsRecording)
			{
				throw new InvalidOperationException("Stack must be recording to commit undo action");
			}

			// Checking that the last step was finished
			if (_stagedUndoAction != null || _stagedRedoAction != null)
			{
				throw new InvalidOperationException("Last step was not finished");
			}

			var property = GetStagedProperty(targetObject, targetProperty);

			if (property.HasUndoValue)
			{
				throw new InvalidOperationException("Property undo value already assigned");
			}

			property.SetUndoValue(undoValue);
			TryCommitProperties();
		}

		public void CommitRedo(Action redoAction)
		{
			if (SuppressCommits)
			{
				return;
			}

			if (!IsRecording)
			{
				throw new InvalidOperationException("Stack must be recording to commit redo action");
			}

			if (_stagedRedoAction != null)
			{
				throw new InvalidOperationException("A redo action has already been committed");
			}

			// Checking that the last step was finished
			if (_stagedProperties != null)
			{
				throw new InvalidOperationException("Last step was not finished");
			}

			_stagedRedoAction = redoAction;
			TryCommitCallback();
		}

		public void CommitRedo(object targetObject, string targetProperty, object redoValue)
		{
			if (SuppressCommits)
			{
				return;
			}

			if (!IsRecording)
			{
				throw new InvalidOperationException("Stack must be recording to commit redo action");
			}

			// Checking that the last step was finished
			if (_stagedUndoAction != null || _stagedRedoAction != null)
			{
				throw new InvalidOperationException("Last step was not finished");
			}

			var property = GetStagedProperty(targetObject, targetProperty);

			if (property.HasRedoValue)
			{
				throw new InvalidOperationException("Property redo value already assigned");
			}

			property.SetRedoValue(redoValue);
			TryCommitProperties();
		}

		private Action? _stagedUndoAction;
		private Action? _stagedRedoAction;
		private List<StagedProperty>? _stagedProperties;

		private void TryCommitCallback()
		{
			if (_stagedUndoAction == null || _stagedRedoAction == null)
			{
				return;
			}

			_recordedSteps.Add(new CallbackStep(_stagedUndoAction, _stagedRedoAction));
			_stagedUndoAction = null;
			_stagedRedoAction = null;
		}

		private StagedProperty GetStagedProperty(object targetObject, string targetProperty)
		{
			_stagedProperties ??= [];

			// The target object is matched by reference, and the name by ordinal string equality.
			var property = _stagedProperties.FirstOrDefault(p => p.TargetObject == targetObject && p.TargetProperty == targetProperty);
			if (property == null)
			{
				property = new StagedProperty(targetObject, targetProperty);
				_stagedProperties.Add(property);
			}

			return property;
		}

		private void TryCommitProperties()
		{
			// All or nothing. With two properties staged, one holding both values and one only its
			// undo value, nothing is recorded yet.
			if (_stagedProperties == null || !_stagedProperties.All(p => p.HasUndoValue && p.HasRedoValue))
			{
				return;
			}

			foreach (var step in _stagedProperties)
			{
				_recordedSteps.Add(new PropertyStep(step.TargetObject, step.TargetProperty, step.UndoValue, step.RedoValue));
			}

			_stagedProperties = null;
		}

		/// <summary>
		/// Starts storing commits in a temporary collection until EndCommit is called.
		/// </summary>
		/// <param name="pendingAction">UndoAction storing pending steps.</param>
		public void BeginCommit(UndoAction? pendingAction = null)
		{
			// BeginCommit and EndCommit must see the same suppression state, or the nesting level
			// is left raised.
			if (SuppressCommits)
			{
				return;
			}

			// Checking that the last step was finished
			if (_stagedUndoAction != null || _stagedRedoAction != null || _stagedProperties != null)
			{
				throw new InvalidOperationException("Last step was not finished");
			}

			// The action argument is used only by the outermost BeginCommit. Nested calls ignore
			// it.
			if (!IsRecording)
			{
				_pendingAction = pendingAction ?? new UndoAction();
			}

			_commitStackLevel++;
			if (_commitStackLevel == 1)
			{
				// see the unchained part of https://docs.microsoft.com/en-us/dotnet/framework/wpf/app-development/commanding-in-wpf#command-categories
				// This way all buttons that depend on undo/redo get re-evaluated.
				// As mentioned on above url this is not the desired way to do it, but desired way wasn't efficient performance wise.
				RaiseStackChanges();
			}
		}

		/// <summary>
		/// Copies all stored commits to the undo stack as one undo action and
		/// allows new commits to be stored in the temporary collection.
		/// </summary>
		/// <param name="initialStep">Action invoked before an undo action holding commited steps is created.</param>
		/// <param name="finalStep">Action invoked after an undo action holding commited steps is created.</param>
		/// <param name="autoFinalize">If set to <c>true</c> [automatically finalize the UndoAction on EndCommit].</param>
		public void EndCommit(Action? initialStep = null,
			Action? finalStep = null,
			bool autoFinalize = false
		)
		{
			if (SuppressCommits)
			{
				return;
			}

			// An EndCommit without a matching BeginCommit is logged, not thrown.
			if (!IsRecording)
			{
				Log.Error("{0} IsRecording: {1},  CommitStackLevel: {2}", "Stack has not started recording.", IsRecording, _commitStackLevel);
				return;
			}

			// Checking that the last step was finished
			if (_stagedUndoAction != null || _stagedRedoAction != null || _stagedProperties != null)
			{
				throw new InvalidOperationException("Last step was not finished");
			}

			if (_pendingAction == null)
			{
				return;
			}

			// A nested EndCommit only decrements, so its initialStep, finalStep and autoFinalize
			// are ignored.
			if (_commitStackLevel == 1)
			{
				_pendingAction.SetupAction(_recordedSteps, initialStep, finalStep);

				if (_pendingAction.Steps.Length > 0)
				{
					// A new edit invalidates the redo history.
					_redoStack.Clear();

					var lastUndoAction = NextUndoAction;
					// Merging needs both actions unfinalized and CanMerge to agree. Finalizing is
					// what ends the merging.
					if (lastUndoAction is { IsFinalized: false } && !_pendingAction.IsFinalized &&
					    lastUndoAction.CanMerge(_pendingAction))
					{
						lastUndoAction.Merge(_pendingAction);

						// Remove the last UndoAction if empty. This can happen if two steps are committed with no actions in between them.
						if (lastUndoAction.Steps.Empty())
						{
							_undoStack.Pop();
						}

						if (autoFinalize)
						{
							// If the merged head was popped above, this finalizes whatever is on
							// top now.
							FinalizeNextAction();
						}
					}
					else
					{
						_undoStack.Push(_pendingAction);

						if (autoFinalize)
						{
							_pendingAction.FinalizeAction();
						}

						// Doing is raised only for a newly pushed action, never for a merge.
						Doing?.Invoke(_pendingAction.GetType()
							.GetProperty("Tag")?.GetValue(_pendingAction) as Enum);
					}
				}
				else if (autoFinalize)
				{
					// No new steps were recorded, so finalize the top action as-is.
					FinalizeNextAction();
				}

				_pendingAction = null;
				_recordedSteps.Clear();
			}

			--_commitStackLevel;
			if (!IsRecording)
			{
				// see the unchained part of https://docs.microsoft.com/en-us/dotnet/framework/wpf/app-development/commanding-in-wpf#command-categories
				// This way all buttons that depend on undo/redo get re-evaluated.
				// As mentioned on above url this is not the desired way to do it, but desired way wasn't efficient performance wise.
				RaiseStackChanges();
			}
		}

		/// <summary>
		/// Finalizes the next UndoAction that would be undone when the Undo method is called.
		/// </summary>
		public void FinalizeNextAction()
		{
			// Once finalized, the head no longer takes merges from later commits.
			NextUndoAction?.FinalizeAction();
		}

		private void RaiseStackChanges()
		{
			OnPropertyChanged(nameof(CanUndo));
			OnPropertyChanged(nameof(CanRedo));
			OnPropertyChanged(nameof(HasHistory));
			OnPropertyChanged(nameof(IsReplaying));
			OnPropertyChanged(nameof(NextUndoAction));
			OnPropertyChanged(nameof(NextRedoAction));
		}

		public IDisposable Transaction(
			UndoAction? pendingAction = null,
			Action? initialStep = null,
			Action? finalStep = null,
			bool autoFinalize = false
		)
		{ return new UndoStackTransaction(this, pendingAction, initialStep, finalStep, autoFinalize); }
	}
}
