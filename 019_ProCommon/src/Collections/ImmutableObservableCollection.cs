using System.Collections;
using System.Collections.ObjectModel;
using System.Collections.Specialized;

namespace Pro.Common.Collections;

/// <summary>
/// A read-only view to the outside over an <see cref="ObservableCollection{T}"/> that only derived classes change
/// (through <see cref="Collection"/>); its changes are raised as this collection's CollectionChanged.
/// </summary>
public class ImmutableObservableCollection<T> : IImmutableObservableCollection<T>
{
    protected ObservableCollection<T> Collection { get; } = new();

    public ImmutableObservableCollection()
    {
        Collection.CollectionChanged += (_, e) => CollectionChanged?.Invoke(this, e);
    }

    public event NotifyCollectionChangedEventHandler? CollectionChanged;

    public T this[int index] => Collection[index];

    public int Count => Collection.Count;

    public int IndexOf(T item) => Collection.IndexOf(item);

    public bool Contains(T value) => Collection.Contains(value);

    public IEnumerator<T> GetEnumerator() => Collection.GetEnumerator();

    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
}
