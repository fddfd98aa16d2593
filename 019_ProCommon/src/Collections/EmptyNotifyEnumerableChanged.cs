/*
 * A sealed INotifyEnumerableChanged that enumerates no items; its CollectionChanged event is
 * declared but never raised, so subscribers are never notified.
 */
using System.Collections;
using System.Collections.Specialized;

namespace Pro.Common.Collections;

public sealed class EmptyNotifyEnumerableChanged<T> : INotifyEnumerableChanged<T>
{
    public event NotifyCollectionChangedEventHandler? CollectionChanged;
    public IEnumerator<T> GetEnumerator() => Enumerable.Empty<T>().GetEnumerator();
    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
}
