namespace Pro.Common.Collections;

/// <summary>
/// A wrapper around a source collection, representing a view on it, but filtered. Updates with the source.
/// </summary>
public class FilteredObservableCollection<T> : FilteredObservableCollection<INotifyEnumerableChanged<T>, T>
{
    /// <summary>
    /// Fixes the source type to INotifyEnumerableChanged&lt;T&gt; so callers only supply the item
    /// type.
    /// </summary>
    public FilteredObservableCollection(INotifyEnumerableChanged<T> collection, Predicate<T> filterPredicate)
        : base(collection, filterPredicate) { }
}
