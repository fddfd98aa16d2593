namespace Pro.Common.Components.Reversibility;

/// <summary>
/// A helper class for making <see cref="UndoAction"/>s that represent the setting of a property, which optimizes its undo/redo behavior:
/// Specifically, it
/// 
/// - allows staging new values
/// - commits staged values to the step only if the undo/redo values are different
/// 
/// This means that you can stage <i>all</i> new values every time you intend to actually set this property, and it
/// will then record it as a step with just the oldest undo value and just the latest redo value <i>iff</i> they
/// represent an actual change from the very beginning to the very end of the values that have been staged.
/// </summary>
internal class StagedProperty
{
    /* Properties */

    public object TargetObject { get; }
    /// <summary>
    /// Identifies the property by name only; this class never reads or writes it.
    /// </summary>
    public string TargetProperty { get; }
    
    public object? UndoValue { get; private set; }
    public object? RedoValue { get; private set; }
    
    /// <summary>
    /// These flags tell an unstaged value apart from a staged null, since UndoValue and RedoValue
    /// are null in both cases.
    /// </summary>
    public bool HasUndoValue { get; private set; }
    public bool HasRedoValue { get; private set; }


    /* Initialization */

    public StagedProperty(object targetObject, string targetProperty) =>
        (TargetObject, TargetProperty) = (targetObject, targetProperty);


    /* Methods */

    public void SetUndoValue(object? value)
    {
        if (HasUndoValue) return;
        UndoValue = value;
        HasUndoValue = true;
    }

    /// <summary>
    /// Each call overwrites the previous redo value, so only the latest one staged is kept.
    /// </summary>
    public void SetRedoValue(object? value)
    {
        RedoValue = value;
        HasRedoValue = true;
    }
}
