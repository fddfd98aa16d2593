/*
 * Extension helpers for collections: bulk add and remove, with optional skipping of existing
 * items; bounding an index by a collection's size; and counting the items in a possibly null
 * collection view.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Pro.Common.Mathematics;
using ICollection = System.Collections.ICollection;

namespace Pro.Common.Collections;

public static class CollectionExtensions
{
	public static void AddRange<T>(this ICollection<T> collection, IEnumerable<T> items, bool ignoreDuplicates = true)
	{
		// Contains is checked as each item is reached, after earlier items were added, so repeats
		// inside items are also skipped when ignoreDuplicates is true.
		foreach (var item in items.Where(i => !ignoreDuplicates || !collection.Contains(i)))
			collection.Add(item);
	}

	public static void RemoveRange<T>(this ICollection<T> collection, IReadOnlyList<T> items)
	{
		foreach (var item in items)
			collection.Remove(item);
	}

	public static void RemoveIf<T>(this ICollection<T> collection, Predicate<T> removePredicate)
	{
		// ToArray takes the matches first, so removal does not change the collection while it is
		// being enumerated.
		var itemsToRemove = collection.Where(i => removePredicate(i)).ToArray();
		collection.RemoveRange(itemsToRemove);
	}

	public static int ClampIndex<T>(this System.Collections.Generic.ICollection<T> collection, int index)
	{
		// The upper bound never drops below 0, so an empty collection still gives a valid range.
		return MathHelper.Clamp(index, 0, Math.Max(collection.Count - 1, 0));
	}
	public static int ClampIndexExclusive<T>(this System.Collections.Generic.ICollection<T> collection, int index)
	{
		// The upper bound is Count itself, so Count is allowed, such as an append position.
		return MathHelper.Clamp(index, 0, collection.Count);
	}
	public static int ClampIndexToCount<T>(this System.Collections.Generic.ICollection<T> collection, int index)
	{
		// A negative index maps to Count, the position just past the last item.
		return index < 0 ? collection.Count : collection.ClampIndexExclusive(index);
	}

	public static int Count(this System.ComponentModel.ICollectionView? collectionView)
	{
		if (collectionView == null)
			return 0;
		if (collectionView is ICollection collection)
			return collection.Count;
		// A view that is not an ICollection is enumerated in full to count it.
		return collectionView.Cast<object>().Count();
	}
}
