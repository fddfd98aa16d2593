namespace Pro.Common.Collections;

/// <summary>
/// Helpers over sequences and lists.
/// </summary>
public static class EnumerableExtensions
{
    /// <summary>
    /// Runs the action on each item, in order.
    /// </summary>
    public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
    {
        foreach (var item in source)
        {
            action(item);
        }
    }

    /// <summary>
    /// The items that are not null.
    /// </summary>
    public static IEnumerable<T> NonNull<T>(this IEnumerable<T?> source) where T : class
    {
        foreach (var item in source)
        {
            if (item is not null)
            {
                yield return item;
            }
        }
    }

    /// <summary>
    /// True when the sequence has no items.
    /// </summary>
    public static bool Empty<T>(this IEnumerable<T> source) => !source.Any();

    /// <summary>
    /// True when both hold the same distinct items, in any order.
    /// </summary>
    public static bool ContentsMatch<T>(this IEnumerable<T> source, IEnumerable<T> other) =>
        new HashSet<T>(source).SetEquals(other);

    /// <summary>
    /// Splits the items into runs of neighbours: an item joins the run before it when belongsWith(previous, item)
    /// is true. The runs are built at once, so the source may be changed while they are gone through.
    /// </summary>
    public static IReadOnlyList<T[]> ContiguousGroups<T>(this IEnumerable<T> source, Func<T, T, bool> belongsWith)
    {
        var groups = new List<T[]>();
        var current = new List<T>();
        foreach (var item in source)
        {
            if (current.Count > 0 && !belongsWith(current[^1], item))
            {
                groups.Add(current.ToArray());
                current.Clear();
            }

            current.Add(item);
        }

        if (current.Count > 0)
        {
            groups.Add(current.ToArray());
        }

        return groups;
    }

    /// <summary>
    /// Removes count items starting at index.
    /// </summary>
    public static void RemoveAtRange<T>(this IList<T> list, int index, int count)
    {
        for (var i = index + count - 1; i >= index; i--)
        {
            list.RemoveAt(i);
        }
    }
}
