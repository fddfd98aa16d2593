/*
 * Records moving an item within a list; Undo and Redo find the item's current position and move it
 * to origin or destination through the supplied delegate.
 */
using System;
using System.Collections.Generic;

namespace Pro.Common.Components.Reversibility;

internal sealed class ItemMoveStep<T>(
  IList<T> list,
  Action<int, int> move,
  T item,
  int origin,
  int destination)
  : Step
{
  protected internal override void Undo()
  {
    MoveItem(origin);
  }

  protected internal override void Redo()
  {
    MoveItem(destination);
  }

  public override bool References(object target)
  {
    return ReferenceEquals(item, target);
  }

  private void MoveItem(int index)
  {
    var currentIndex = list.IndexOf(item);
    // An item no longer in the list is left as is.
    if (currentIndex < 0)
    {
      return;
    }

    // Clamped to an existing slot: destination 9 with 4 items moves to 3.
    move(currentIndex, Math.Clamp(index, 0, list.Count - 1));
  }
}
