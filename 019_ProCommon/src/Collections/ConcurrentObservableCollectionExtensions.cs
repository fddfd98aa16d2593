/*
 * Extension methods that move given items of a ConcurrentObservableCollection to a position and
 * record each move on an optional undo stack; the single-item overload wraps its item in a
 * one-element collection.
 */
using Pro.Common.Components.Reversibility;
using Pro.Common.Mathematics;

namespace Pro.Common.Collections;

public static class ConcurrentObservableCollectionExtensions
{
    public static void MoveTo<T>(this ConcurrentObservableCollection<T> sourceCollection, IEnumerable<T> targetItems, int index, UndoStack undoStack = null!)
    {
        // Keeps the index between 0 and Count: with 5 items, 9 becomes 5 and -2 becomes 0.
        index = MathHelper.Clamp(index, 0, sourceCollection.Count);
        sourceCollection.MoveTo(targetItems, index,
        (oldIndex, newIndex, item) =>
        {
            sourceCollection.Move(oldIndex, newIndex);
            // Because of the null-conditional call, leaving out the undo stack just skips
            // recording; the step is given Move, the item and both indices.
            undoStack?.Commit(new ItemMoveStep<T>(sourceCollection, sourceCollection.Move, item, oldIndex, newIndex));
        });
    }

    public static void MoveTo<T>(this ConcurrentObservableCollection<T> sourceCollection, T targetItem, int index, UndoStack undoStack = null!)
        => sourceCollection.MoveTo([targetItem], index, undoStack);
}
