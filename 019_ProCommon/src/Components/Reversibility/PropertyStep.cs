using System.Reflection;

namespace Pro.Common.Components.Reversibility;

/// <summary>
/// Step that sets a named property of its target object: to <see cref="UndoValue"/> on undo, to <see cref="RedoValue"/> on redo.
/// </summary>
public class PropertyStep : Step
{
    public object TargetObject { get; }
    public string TargetProperty { get; }
    public object? UndoValue { get; }
    public object? RedoValue { get; }

    public PropertyStep(object targetObject, string targetProperty, object? undoValue, object? redoValue)
    {
        TargetObject = targetObject;
        TargetProperty = targetProperty;
        UndoValue = undoValue;
        RedoValue = redoValue;
    }

    protected internal override void Undo() => SetValue(UndoValue);

    protected internal override void Redo() => SetValue(RedoValue);

    public override bool References(object target) => TargetObject == target;

    private void SetValue(object? value)
    {
        var property = TargetObject.GetType().GetProperty(TargetProperty, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
            ?? throw new MissingMemberException(TargetObject.GetType().FullName, TargetProperty);
        property.SetValue(TargetObject, value);
    }
}
