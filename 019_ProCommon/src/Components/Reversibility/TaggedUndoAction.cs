using Pro.Common.Collections;
using Pro.Common.Operations;
using Pro.Common.Utility;

namespace Pro.Common.Components.Reversibility;

/// <summary>
/// With strictMatching off, any two actions with equal tags merge, even when they touch different
/// objects.
/// </summary>
public class TaggedUndoAction<T>(T tag, bool strictMatching = false) : UndoAction
{
    // Class for uniquely identifying a property-step based on its target and target property
    private sealed class PropertyStepKey(PropertyStep propertyStep)
        : IEquatable<PropertyStepKey>
    {
        public object TargetObject { get; } = propertyStep.TargetObject;
        public string TargetProperty { get; } = propertyStep.TargetProperty;

        public override int GetHashCode() =>
            HashCodeHelper.GenerateHashCode(TargetObject, TargetProperty);

        public override bool Equals(object? obj) =>
            (obj as PropertyStepKey) is PropertyStepKey psk && Equals(psk);

        /// <summary>
        /// Compares target objects by reference, so two equal but distinct objects count as
        /// different properties.
        /// </summary>
        public bool Equals(PropertyStepKey? other) =>
            TargetObject == other?.TargetObject && TargetProperty == other.TargetProperty;

        public static bool operator ==(PropertyStepKey? lhs, PropertyStepKey? rhs) =>
            lhs.NullableEquals(rhs);

        public static bool operator !=(PropertyStepKey? lhs, PropertyStepKey? rhs) =>
            !lhs.NullableEquals(rhs);
    }   


    /* Properties */

    public T Tag { get; } = tag;
    public bool StrictMatching { get; } = strictMatching;


    /* Methods */

    // Finds successive actions with equal tags and merges them. 
    protected internal override bool CanMerge(UndoAction otherAction)
    {
        // Make sure the action is one of us and has the same tag
        if (otherAction is not TaggedUndoAction<T> taggedOtherAction ||
            taggedOtherAction.Tag.Equal(Tag) == false)
        {
            return false;
        }

        // Determine what we merge based on whether strict matching is enabled...
        if (StrictMatching)
        {
            // ... if it is, we consider eligible to be merged only if the target objects match:
            var targetObjects = FindTargetObjects(this);
            // Distinct target objects of each action; only property steps take part, so other
            // steps never block a merge.
            var otherTargetObjects = FindTargetObjects(taggedOtherAction);

            // Compares the two sets of distinct targets, so repeated edits to one object count
            // once.
            return targetObjects.ContentsMatch(otherTargetObjects);
        }
        else
        {
            // ... if not, we merge regardless.
            return true;
        }

        // Helper: finds target objects in a given TaggedUndoAction
        object[] FindTargetObjects(TaggedUndoAction<T> action) =>
            action.Steps.OfType<PropertyStep>()
                .Select(s => s.TargetObject)
                .Distinct().ToArray();
    }

    protected internal override void Merge(UndoAction otherAction)
    {
        // The older action's steps come first, which is what makes "first undo value, last redo
        // value" hold per property.
        List<Step> mergedSteps = [..Steps, ..otherAction.Steps];

        // Group steps by contiguous type for further analysis
        foreach (var contiguousGroup in 
                 mergedSteps.ContiguousGroups((a, b) => a is PropertyStep && b is PropertyStep))
        {
            // A group is either a run of property steps or a single other step, which yields an
            // empty array here and is left in place.
            var propertySteps = contiguousGroup.OfType<PropertyStep>().ToArray();

            // Idea: for each property, grab the initial "undo" value and final "redo" value.
            // If they are different, add a new property-step to replace the old transition steps.
            List<PropertyStep> finalPropertySteps = [];
            // Each distinct target and property pair in the run yields at most one step, in the
            // order the pair first appears.
            foreach (var property in propertySteps.Select(s => new PropertyStepKey(s)).Distinct())
            {
                var lastStep = propertySteps.Last(s => 
                    s.TargetObject == property.TargetObject &&
                    s.TargetProperty.Equals(property.TargetProperty));

                var firstStep = propertySteps.First(s => 
                    s.TargetObject == property.TargetObject &&
                    s.TargetProperty.Equals(property.TargetProperty));

                // When the property ends where it began, e.g. 5 to 7 then 7 to 5, the pair is
                // dropped from the merged action.
                if (!Equals(firstStep.UndoValue, lastStep.RedoValue))
                {
                    finalPropertySteps.Add(
                        new PropertyStep(property.TargetObject, property.TargetProperty,
                            firstStep.UndoValue, lastStep.RedoValue));
                }
            }

            // Replace the old property steps with the new ones
            var indexOfReplacements = mergedSteps.IndexOf(contiguousGroup.First());

            // Removing propertySteps.Length entries covers the whole run, since every element of a
            // property group is a property step.
            mergedSteps.RemoveRange(indexOfReplacements, propertySteps.Length);
            mergedSteps.InsertRange(indexOfReplacements, finalPropertySteps);

        }

        // Update the setup with the merged steps.
        SetupAction(mergedSteps, InitialStep, FinalStep);
    }
}

public static class TaggedUndoActionExtensions 
{
    public static TaggedUndoAction<T> ToAction<T>(this T tag, bool strictMatching = false) =>
        new (tag, strictMatching);
}
