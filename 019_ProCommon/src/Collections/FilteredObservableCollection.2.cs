/*
 * Presents a read-only, filtered view of a change-notifying collection and re-raises its changes
 * with indexes translated into filtered positions. Reads are served from _filteredItems, a
 * snapshot rebuilt each time a notification is raised. Translating positions relies on
 * _filteredIndexMap, which is rebuilt whenever the source or the filter changes. Replacing the
 * source or the predicate raises a Reset.
 */
using System.Collections;
using System.Collections.Specialized;
using Pro.Common.Components;

namespace Pro.Common.Collections;

public class FilteredObservableCollection<C, T> : NotifyPropertyChangedBase, IList<T>, IList, IReadOnlyList<T>, INotifyEnumerableChanged<T> where C : INotifyEnumerableChanged<T>
{
    private C _collection;
    private Predicate<T> _filterPredicate;
    
    protected C Collection
    {
        get { return _collection; }
        // The old source is handed on so its handler can be detached before the new one is
        // attached.
        set
        {
            var oldCollection = _collection;
            _collection = value;
            OnSourceCollectionReplaced(oldCollection, value);
        }
    }

    protected Predicate<T> FilterPredicate
    {
        get => _filterPredicate;
        set
        {
            _filterPredicate = value;
            ApplyFilter();
        }        
    }

    public T this[int index]
    {
        get => _filteredItems[index];
        set => throw new NotSupportedException();
    }

    object? IList.this[int index]
    {
        get => this[index];
        set => throw new NotSupportedException();
    }

    /// <summary>
    /// Evaluated lazily, so it reflects the source at the moment the snapshot is taken.
    /// </summary>
    private IEnumerable<T> FilteredItems => Collection?.Where(ExecuteFilterPredicate) ?? [];

    public int Count => _filteredItems.Length;

    public bool IsReadOnly => true;

    public bool IsFixedSize => false;

    object ICollection.SyncRoot => throw new NotSupportedException();

    public bool IsSynchronized => false;

    public event NotifyCollectionChangedEventHandler? CollectionChanged;

    public FilteredObservableCollection(C collection, Predicate<T> filterPredicate)
    {
        _collection = collection;
        // Goes through the property so the first snapshot and map are built, raising a Reset
        // before the source handler is attached.
        FilterPredicate = filterPredicate;

        if (collection != null)
            collection.CollectionChanged += InternalCollectionChanged;
    }

    public void UpdateSourceCollection(C collection) => Collection = collection;

    protected virtual void OnCollectionChanged(NotifyCollectionChangedEventArgs e) { }
    protected virtual void OnSourceCollectionChanged(NotifyCollectionChangedEventArgs e) { }

    public void Refresh() => ApplyFilter();

    /// <summary>
    /// A null predicate lets every item through.
    /// </summary>
    private bool ExecuteFilterPredicate(T item) => FilterPredicate?.Invoke(item) ?? true;

    private void ApplyFilter()
    {
        UpdateFilteredIndexMap();
        NotifyCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
    }

    /// <summary>
    /// Maps each passing unfiltered index to its filtered position, plus one extra key equal to the
    /// source count that holds the filtered count. For example, with source [a, b, c] and only b
    /// rejected, the map becomes {0:0, 2:1, 3:2}.
    /// </summary>
    private void UpdateFilteredIndexMap()
    {
        _filteredIndexMap.Clear();
        var unfilteredCount = Collection?.Count() ?? 0;
        var filteredIndex = 0;

        for (var i = 0; i <= unfilteredCount; i++)
        {
            // The sentinel check comes first, so a null or empty source never reaches ElementAt.
            if (i == unfilteredCount || ExecuteFilterPredicate(Collection.ElementAt(i)))
                _filteredIndexMap[i] = filteredIndex++;
        }
    }

    /// <summary>
    /// Returns the filtered position of the first passing item at or after the given unfiltered
    /// index, relying on entries being enumerated in the ascending order they were added. With the
    /// map {0:0, 2:1, 3:2}, index 1 gives 1. The result is -1 only when the index lies past the
    /// sentinel.
    /// </summary>
    private int CalculateFilteredIndex(int unfilteredIndex)
    {
        foreach (var entry in _filteredIndexMap)
        {
            if (entry.Key >= unfilteredIndex)
                return entry.Value;
        }

        return -1;
    }

    private Dictionary<int, int> _filteredIndexMap = [];
    private T[] _filteredItems = [];
    private void InternalCollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
    {
        OnSourceCollectionChanged(e);

        switch (e.Action)
        {
            case NotifyCollectionChangedAction.Add:
                // The map is rebuilt first because the new items' indexes exist only in the
                // updated source.
                UpdateFilteredIndexMap();

                var addNewStartIndex = CalculateFilteredIndex(e.NewStartingIndex);
                var addNewEndIndex = CalculateFilteredIndex(e.NewStartingIndex + (e.NewItems?.Count ?? 0));
                var newFilteredItems = e.NewItems?.Cast<T>().Where(ExecuteFilterPredicate);

                // Equal positions mean none of the new items passed the filter. For example,
                // inserting a passing x at index 1 into [a, b, c] with b rejected gives the map
                // {0:0, 1:1, 3:2, 4:3}. Start is 1 and end is 2, so x is announced at filtered
                // index 1.
                if (addNewStartIndex < addNewEndIndex)
                    NotifyCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, newFilteredItems?.ToArray(), addNewStartIndex));

                break;

            case NotifyCollectionChangedAction.Remove:
                // Positions are computed before the map is rebuilt, because the removed indexes
                // refer to the old layout.
                var removeStartIndex = CalculateFilteredIndex(e.OldStartingIndex);
                var removeEndIndex = CalculateFilteredIndex(e.OldStartingIndex + (e.OldItems?.Count ?? 0));
                var removeFilteredItems = e.OldItems?.Cast<T>().Where(ExecuteFilterPredicate)
                    .ToArray();

                UpdateFilteredIndexMap();
                if (removeStartIndex < removeEndIndex)
                    NotifyCollectionChanged(new NotifyCollectionChangedEventArgs
                        (NotifyCollectionChangedAction.Remove, removeFilteredItems, removeStartIndex));

                break;

            case NotifyCollectionChangedAction.Move:
                // The old range uses the map from before the move, and the new start uses the
                // rebuilt map.
                var moveStartIndex = CalculateFilteredIndex(e.OldStartingIndex);
                var moveEndIndex = CalculateFilteredIndex(e.OldStartingIndex + (e.OldItems?.Count ?? 0));
                var moveFilteredItems = e.OldItems?.Cast<T>().Where(ExecuteFilterPredicate)
                    .ToArray();

                UpdateFilteredIndexMap();

                var moveNewStartIndex = CalculateFilteredIndex(e.NewStartingIndex);
                if (moveStartIndex < moveEndIndex)
                    NotifyCollectionChanged(new NotifyCollectionChangedEventArgs
                        (NotifyCollectionChangedAction.Move, moveFilteredItems, moveNewStartIndex, moveStartIndex));

                break;

            case NotifyCollectionChangedAction.Replace:
                // Filtered positions of the old and new items may differ, so views are reset.
                UpdateFilteredIndexMap();
                NotifyCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
                break;

            case NotifyCollectionChangedAction.Reset:
                UpdateFilteredIndexMap();
                NotifyCollectionChanged(e);
                break;

            default:
                throw new NotSupportedException();
        }
    }

    private void NotifyCollectionChanged(NotifyCollectionChangedEventArgs e)
    {
        // The snapshot is refreshed before handlers run, so anything they read already reflects
        // the change.
        _filteredItems = FilteredItems.ToArray();
        OnCollectionChanged(e);
        CollectionChanged?.Invoke(this, e);
        // Raised on every notification, whether or not the count actually changed.
        OnPropertyChanged(nameof(Count));
    }

    public bool Contains(T item) => _filteredItems.Contains(item);

    bool IList.Contains(object? value)
    {
        if (value is T cValue)
            return this.Contains(cValue);

        return false;
    }

    public int IndexOf(T item) => Array.IndexOf(_filteredItems, item);

    int IList.IndexOf(object? value)
    {
        if (value is not T cValue)
            return -1;

        return IndexOf(cValue);
    }

    public IEnumerator<T> GetEnumerator() => ((IEnumerable<T>)_filteredItems).GetEnumerator();

    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

    public void CopyTo(T[] array, int arrayIndex) => _filteredItems.CopyTo(array, arrayIndex);

    /// <summary>
    /// Throws InvalidCastException unless the array is really a T[].
    /// </summary>
    void ICollection.CopyTo(Array array, int index) => CopyTo((T[])array, index);


    void ICollection<T>.Add(T item) => throw new NotSupportedException();
    int IList.Add(object? value) => throw new NotSupportedException();
    void ICollection<T>.Clear() => throw new NotSupportedException();
    void IList.Clear() => throw new NotSupportedException();
    void IList<T>.Insert(int index, T item) => throw new NotSupportedException();
    void IList.Insert(int index, object? value) => throw new NotSupportedException();
    bool ICollection<T>.Remove(T item) => throw new NotSupportedException();
    void IList.Remove(object? value) => throw new NotSupportedException();
    void IList<T>.RemoveAt(int index) => throw new NotSupportedException();
    void IList.RemoveAt(int index) => throw new NotSupportedException();
    /// <summary>
    /// Detaching before attaching keeps the view from reacting to a source it no longer shows. The
    /// Reset is then passed to the override hook before the filter is reapplied.
    /// </summary>
    private void OnSourceCollectionReplaced(C oldCollection, C newCollection)
    {
        if (oldCollection != null)
            oldCollection.CollectionChanged -= InternalCollectionChanged;

        if (newCollection != null)
            newCollection.CollectionChanged += InternalCollectionChanged;

        OnSourceCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        ApplyFilter();    
    }
}
