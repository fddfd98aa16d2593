using System.Collections.Specialized;

namespace Pro.Common.Collections;

/// <summary>
/// Describes a collection similar to ImmutableList (and by extension IReadOnlyList), but
/// that implements both INotifyCollectionChanged and INotifyEnumerableChanged.
/// </summary>
public interface IImmutableObservableCollection<T> : IReadOnlyList<T>, INotifyEnumerableChanged<T>, INotifyCollectionChanged
{
    /// <summary>
    /// Returns -1 when the item is absent, following the usual list convention.
    /// </summary>
    int IndexOf(T item);

    bool Contains(T value);
}
