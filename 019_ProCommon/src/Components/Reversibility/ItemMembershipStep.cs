/*
 * Records one item being added to or removed from a list; Redo repeats that change and Undo
 * applies the opposite, both through the supplied insert and remove delegates.
 */
using System;
using System.Collections.Generic;

namespace Pro.Common.Components.Reversibility;

internal sealed class ItemMembershipStep<T>(
  IList<T> list,
  Action<int, T> insert,
  Action<T> remove,
  T item,
  int index,
  bool added)
  : Step
{
  protected internal override void Undo()
  {
    Apply(!added);
  }

  protected internal override void Redo()
  {
    Apply(added);
  }

  public override bool References(object target)
  {
    return ReferenceEquals(item, target);
  }

  private void Apply(bool insertItem)
  {
    // Skips when the list already matches the wanted state, so replaying twice does nothing.
    if (list.Contains(item) == insertItem)
    {
      return;
    }

    if (insertItem)
    {
      // Clamped to the current size: index 5 with 3 items inserts at 3.
      insert(Math.Clamp(index, 0, list.Count), item);
    }
    else
    {
      remove(item);
    }
  }
}
