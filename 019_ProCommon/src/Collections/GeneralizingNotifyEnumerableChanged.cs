/*
 * Presents a change-notifying collection of a concrete item type as one of a base item type
 * without copying it. Enumeration wraps the base enumerator in GeneralizingGenericEnumerator. The
 * base's CollectionChanged events are re-raised as they arrive.
 */
using System.Collections.Specialized;
using Pro.Common.Components;

namespace Pro.Common.Collections;

public class GeneralizingNotifyEnumerableChanged<TConcrete, TGeneral> : INotifyEnumerableChanged<TGeneral> where TConcrete : TGeneral
{
    private readonly INotifyEnumerableChanged<TConcrete> _baseCollection;

    public GeneralizingNotifyEnumerableChanged(INotifyEnumerableChanged<TConcrete> baseCollection)
    {
        _baseCollection = baseCollection;
        baseCollection.CollectionChanged += BaseCollectionChanged;
    }

    /// <summary>
    /// The original sender and arguments are passed on unchanged, so handlers see the base
    /// collection as the sender, not this wrapper.
    /// </summary>
    private void BaseCollectionChanged(object? sender, NotifyCollectionChangedEventArgs e) 
        => CollectionChanged?.Invoke(sender, e);

    public IEnumerator<TGeneral> GetEnumerator() => 
        new GeneralizingGenericEnumerator<TConcrete, TGeneral>(_baseCollection.GetEnumerator());

    /// <summary>
    /// The non-generic path skips the wrapper, since items need no cast when handed out as object.
    /// </summary>
    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => 
        ((System.Collections.IEnumerable)_baseCollection).GetEnumerator();

    public event NotifyCollectionChangedEventHandler? CollectionChanged;
}
