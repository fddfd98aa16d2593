using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;

namespace Pro.Common.Collections;

/// <summary>
/// A thread-safe observable list that supports concurrent writes.
/// </summary>
public class ConcurrentObservableCollection<T> : IList<T>, IReadOnlyList<T>, INotifyCollectionChanged, INotifyPropertyChanged
{
    /// <summary>
    /// The backing list is only read or written while holding _gate; readers go through Snapshot
    /// instead.
    /// </summary>
    public ConcurrentObservableCollection() => _items = new List<T>();

    /// <summary>
    /// Fills the list directly, so no change events are raised; safe only because the new instance
    /// has no subscribers yet.
    /// </summary>
    public static ConcurrentObservableCollection<T> FromItems(IEnumerable<T> items)
    {
        var kollection = new ConcurrentObservableCollection<T>();
        kollection._items.AddRange(items);
        return kollection;
    }

    private readonly Lock _gate = new();
    private readonly List<T> _items;  // The "real" collection.
    private const string IndexerName = "Item[]";
    /// <summary>
    /// Null means the cached array is stale; volatile so a reader on another thread sees the reset
    /// written under the lock.
    /// </summary>
    private volatile T[] _snapshot;
    private T[] Snapshot // Reads happen much more often than writes, so we cache the result and invalidate it on write.
    {
        // A non-null snapshot is returned without locking; it is never mutated, only replaced, so
        // a reader keeps a consistent copy.
        get {
            T[]? snapshot = _snapshot;
            if (snapshot is not null) return snapshot;

            // double-checked lock
            using Lock.Scope _ = _gate.EnterScope();
            // Rechecked under the lock so concurrent readers build the array once; a writer can't
            // clear it mid-build.
            return _snapshot ??= _items.ToArray();
        }
    }

    /// <summary>
    /// Count and indexer read the same snapshot type, but two separate calls may see different
    /// versions if a write happens between them.
    /// </summary>
    public int Count => Snapshot.Length;
    public bool IsReadOnly => false;
    public T this[int index] { get => Snapshot[index]; set => Replace(index, value); }

    #region Read-Only
    public int IndexOf(T item) => Array.IndexOf(Snapshot, item);
    public bool Contains(T item) => Array.IndexOf(Snapshot, item) >= 0;
    public void CopyTo(T[] array, int arrayIndex) => Snapshot.CopyTo(array, arrayIndex);
    /// <summary>
    /// Enumerates a fixed array, so writes during iteration never throw; the loop just sees the old
    /// contents.
    /// </summary>
    public IEnumerator<T> GetEnumerator() => ((IEnumerable<T>)Snapshot).GetEnumerator();
    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    #endregion

    #region Read-Write
    public void Add(T item) => WriteAndNotify(list =>
    {
        list.Add(item);
        // Index is taken inside the lock, so it matches the position the item actually landed at.
        return new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, item, list.Count - 1);
    });

    public void Insert(int index, T item) => WriteAndNotify(list =>
    {
        list.Insert(index, item);
        return new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, item, index);
    });

    public bool Remove(T item)
    {
        var removed = false;
        WriteAndNotify(list =>
        {
            int index = list.IndexOf(item);
            // Returning null means nothing changed: the snapshot is kept and no event is raised.
            if (index < 0) return null;
            list.RemoveAt(index);
            removed = true;
            return new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, item, index);
        });
        return removed;
    }

    public void RemoveAt(int index) => WriteAndNotify(list =>
    {
        T item = list[index];
        list.RemoveAt(index);
        return new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, item, index);
    });

    public void Move(int oldIndex, int newIndex) => WriteAndNotify(list =>
    {
        // Equal indices return null, so no Move event is raised for a no-op.
        if (oldIndex == newIndex) return null;

        T item = list[oldIndex];
        // Removal first shifts later items, so newIndex is the final position in the shortened
        // list; e.g. moving index 1 to 3 in five items ends with the item at 3.
        list.RemoveAt(oldIndex);
        list.Insert(newIndex, item);
        return new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Move, item, newIndex, oldIndex);
    });

    public void Replace(int index, T newItem) => WriteAndNotify(list =>
    {
        T oldItem = list[index];
        list[index] = newItem;
        return new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Replace, newItem, oldItem, index);
    });

    public void Clear() => WriteAndNotify(list =>
    {
        list.Clear();
        return new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset);
    });
    #endregion

    #region Write-Per-Item-Notifications
    /// <summary>
    /// Adds items in the collection, sends collection-changed notifications immediately, one per item.
    /// </summary>
    /// <param name="items">The items to add.</param>
    /// <param name="ignoreDuplicates">To skip adding duplicates, set this flag to true.</param>
    public void AddRange(IEnumerable<T> items, bool ignoreDuplicates = true) => WriteAndNotifyEach(list =>
    {
        var addEvents = new List<NotifyCollectionChangedEventArgs>();
        foreach (T item in items)
        {
            // Duplicate check covers items added earlier in this same call, so a repeated input
            // item is added once.
            if (ignoreDuplicates && list.Contains(item)) continue;

            list.Add(item);
            // Each event carries its own index at the time of adding, so replaying them in order
            // rebuilds the list.
            addEvents.Add(new NotifyCollectionChangedEventArgs(
                NotifyCollectionChangedAction.Add, item, list.Count - 1));
        }
        return addEvents;
    });

    /// <summary>
    /// Removes items from the collection, sends collection-changed notifications immediately, one per item.
    /// </summary>
    /// <param name="items">The items to remove.</param>
    public void RemoveRange(IEnumerable<T> items) => WriteAndNotifyEach(list =>
    {
        var removeEvents = new List<NotifyCollectionChangedEventArgs>();
        foreach (T item in items)
        {
            // Only the first occurrence is removed per input item; indices refer to the list after
            // earlier removals in this call.
            int index = list.IndexOf(item);
            if (index < 0) continue;
            list.RemoveAt(index);
            removeEvents.Add(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, item, index));
        }
        return removeEvents;
    });
    #endregion

    /// <summary>
    /// Clears all items and then inserts the given items, sending a single reset notification.
    /// </summary>
    /// <param name="items">The items to insert.</param>
    public void Reset(IReadOnlyCollection<T> items) => WriteAndNotify(list =>
    {
        // One Reset event replaces per-item events, so listeners must re-read the whole list.
        list.Clear();
        list.AddRange(items);
        return new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset);
    });

    #region INPC & CCC
    /// <summary>
    /// Writes to the collection, and if a change event is returned, <see cref="WriteAndNotify(System.Func{System.Collections.Generic.List{T},System.Nullable{System.Collections.Specialized.NotifyCollectionChangedEventArgs}})"/> calls raises the event.
    /// </summary>
    /// <param name="mutate">The function which mutates <see cref="_items"/>, optionally returning a collection-changed event.</param>
    private void WriteAndNotify(Func<List<T>, NotifyCollectionChangedEventArgs?> mutate)
    {
        NotifyCollectionChangedEventArgs? evt;
        lock (_gate)
        {
            // mutate runs under the lock, so it must not raise events or call back into this
            // collection's writers.
            evt = mutate(_items);
            // Only a real change drops the snapshot, keeping the cached array for no-op writes.
            if (evt is not null) _snapshot = null;
        }
        // Raised outside the lock so handlers can read or write the collection without
        // deadlocking.
        if (evt is not null) RaiseChange(evt);
    }
    
    /// <summary>
    /// Writes to the collection, and if at least one change event is returned, <see cref="WriteAndNotify(System.Func{System.Collections.Generic.List{T},System.Nullable{System.Collections.Specialized.NotifyCollectionChangedEventArgs}})"/> calls raises the event for each in order.
    /// </summary>
    /// <param name="mutate">The function which mutates <see cref="_items"/>, optionally returning collection-changed events.</param>
    private void WriteAndNotifyEach(Func<List<T>, IReadOnlyList<NotifyCollectionChangedEventArgs>> mutate)
    {
        IReadOnlyList<NotifyCollectionChangedEventArgs> evts;
        using (_gate.EnterScope())
        {
            evts = mutate(_items);
            if (evts.Count > 0) _snapshot = null;
        }
        // Events are raised after unlocking; another write may slip between them, so handlers may
        // see a newer list than an event describes.
        foreach (var evt in evts) RaiseChange(evt);
    }

    /// <summary>
    /// Raises the INPC events. Must be called each time <see cref="_items"/> is modified.
    /// </summary>
    /// <param name="name">The name of the property that changed.</param>
    protected void OnPropertyChanged(string name) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));

    public event NotifyCollectionChangedEventHandler? CollectionChanged;

    public event PropertyChangedEventHandler? PropertyChanged;

    /// <summary>
    /// Raises the INPC events and <see cref="CollectionChanged"/> event for <paramref name="e"/>.
    /// </summary>
    /// <param name="e">The collection change event to raise.</param>
    private void RaiseChange(NotifyCollectionChangedEventArgs e)
    {
        // May run on the writing thread, not the UI thread; WPF bindings need to tolerate that.
        CollectionChanged?.Invoke(this, e);
        OnPropertyChanged("Count");
        OnPropertyChanged(IndexerName);
    }
    #endregion
}
