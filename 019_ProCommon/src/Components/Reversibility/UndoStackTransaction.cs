using System;
using System.CodeDom.Compiler;
using Pro.Common.SourceGenerator.Attributes;

namespace Pro.Common.Components.Reversibility;

[Disposable]
public partial class UndoStackTransaction
{
	private readonly bool _autoFinalize;
	private readonly IUndoStack _undoStack;
	private readonly Action? _initialStep;
	private readonly Action? _finalStep;

	public UndoStackTransaction(IUndoStack undoStack, UndoAction? pendingAction = null, Action? initialStep = null, Action? finalStep = null, bool autoFinalize = false)
	{
		_undoStack = undoStack;
		_initialStep = initialStep;
		_finalStep = finalStep;
		_autoFinalize = autoFinalize;
		_undoStack.BeginCommit(pendingAction);
	}

	[GeneratedCode("Pro.Common.SourceGenerator", "1.0.0.0")]
	private void OnDispose()
	{
		_undoStack.EndCommit(_initialStep, _finalStep, _autoFinalize);
	}
}
