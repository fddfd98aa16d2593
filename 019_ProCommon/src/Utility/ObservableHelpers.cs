/*
 * Turns property and collection change events into Rx observables and filters them by property
 * name. Each stream is built with Observable.FromEventPattern, so a handler is attached to the
 * event when someone subscribes and detached when that subscription is disposed. The name filters
 * put a Where over WhenAnyPropertyChanges, and the generic overloads follow whichever object an
 * outer stream last produced. DisposeWith lets a subscription be added to a collection of
 * disposables within the same expression.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Reactive.Linq;

namespace Pro.Common.Utility;

/// <summary>
/// Helpers to assist in observing the changes to an observable object.
/// </summary>
public static class ObservableHelpers
{
    /// <summary>
    /// Keeps only the event args and drops the sender; each subscriber gets its own handler on
    /// PropertyChanged.
    /// </summary>
    public static IObservable<PropertyChangedEventArgs> WhenAnyPropertyChanges(this INotifyPropertyChanged propertyChangedObject)
        => Observable.FromEventPattern<PropertyChangedEventHandler, PropertyChangedEventArgs>(
                x => propertyChangedObject.PropertyChanged += x,
                x => propertyChangedObject.PropertyChanged -= x)
                     .Select(x => x.EventArgs);

    /// <summary>
    /// Wrapper for WhenAnyPropertyChanges for when know that there is an observable.
    /// </summary>
    /// <param name="propertyChangedObservable"></param>
    /// <typeparam name="T"></typeparam>
    /// <returns></returns>
    public static IObservable<(T Sender, PropertyChangedEventArgs EventArgs)>
           WhenAnyPropertyChanges<T>(this IObservable<T> propertyChangedObservable)
        where T : INotifyPropertyChanged
    {
        // For each object the outer stream produces, builds an inner stream of that object's
        // PropertyChanged events paired with the object. Switch disposes the previous inner
        // subscription when a new object arrives, so after A and then B are emitted, only changes
        // raised by B are seen.
        return propertyChangedObservable.Select(x => Observable.FromEventPattern<PropertyChangedEventHandler, PropertyChangedEventArgs>(
                                     handler => x.PropertyChanged += handler,
                                     handler => x.PropertyChanged -= handler).Select(y => (x, y.EventArgs)))
                    .Switch();
    }

    /// <summary>
    /// A null PropertyName also passes the filter, because under INotifyPropertyChanged a null name
    /// announces that every property may have changed.
    /// </summary>
    public static IObservable<PropertyChangedEventArgs> WhenPropertyChanges(
        this IObservable<PropertyChangedEventArgs> observable,
        string propertyName)
        => observable.Where(x => x.PropertyName == null || x.PropertyName == propertyName);

    /// <summary>
    /// Only fires after a specific INotifyPropertyChanged has been hit
    /// </summary>
    /// <param name="observable"></param>
    /// <param name="propertyNames"></param>
    /// <returns></returns>
    public static IObservable<PropertyChangedEventArgs> WhenPropertyChanges(
        this IObservable<PropertyChangedEventArgs> observable,
        IReadOnlyList<string> propertyNames)
        => observable.Where(x => x.PropertyName == null || propertyNames.Contains(x.PropertyName));


    /// <summary>
    /// Applies the same filter as the stream overload to a new WhenAnyPropertyChanges subscription
    /// on this object.
    /// </summary>
    public static IObservable<PropertyChangedEventArgs> WhenPropertyChanges(
        this INotifyPropertyChanged propertyChangedObject,
        string propertyName)
        => propertyChangedObject.WhenAnyPropertyChanges().Where(x => x.PropertyName == null || x.PropertyName == propertyName);

    /// <summary>
    /// Wrapper for WhenPropertyChanges for when know that there is an observable.
    /// </summary>
    /// <param name="propertyChangedObservable"></param>
    /// <typeparam name="T"></typeparam>
    /// <returns></returns>
    public static IObservable<T>WhenPropertyChanges<T>(
            this IObservable<T> propertyChangedObservable,
            string propertyName)
        where T : INotifyPropertyChanged
    {
        // Builds on the overload that tracks the sender, so only the latest object is watched. The
        // result repeats that object each time the named property, or a null name, is reported.
        return propertyChangedObservable.WhenAnyPropertyChanges()
                    .Where(x => x.EventArgs.PropertyName == null || x.EventArgs.PropertyName == propertyName)
                    .Select(x => x.Sender);
    }


    /// <summary>
    /// Only fires after a specific INotifyPropertyChanged has been hit
    /// </summary>
    /// <param name="propertyChangedObject"></param>
    /// <param name="propertyNames"></param>
    /// <returns></returns>
    public static IObservable<PropertyChangedEventArgs> WhenPropertyChanges(
        this INotifyPropertyChanged propertyChangedObject,
        IReadOnlyList<string> propertyNames)
        => propertyChangedObject.WhenAnyPropertyChanges().Where(x => x.PropertyName == null || propertyNames.Contains(x.PropertyName));

    /// <summary>
    /// Emits the collection itself on each CollectionChanged event and discards the args, for
    /// subscribers that re-read the whole collection. WhenCollectionChangeArgs keeps the details of
    /// the change.
    /// </summary>
    public static IObservable<INotifyCollectionChanged> WhenCollectionChanges(this INotifyCollectionChanged collection)
        => Observable.FromEventPattern<NotifyCollectionChangedEventHandler, NotifyCollectionChangedEventArgs>(
                x => collection.CollectionChanged += x,
                x => collection.CollectionChanged -= x)
                     .Select(_ => collection);

    /// <summary>
    /// Keeps the event args, which carry the action and the added or removed items.
    /// </summary>
    public static IObservable<NotifyCollectionChangedEventArgs> WhenCollectionChangeArgs(this INotifyCollectionChanged collection)
        => Observable.FromEventPattern<NotifyCollectionChangedEventHandler, NotifyCollectionChangedEventArgs>(
                x => collection.CollectionChanged += x,
                x => collection.CollectionChanged -= x)
                     .Select(x => x.EventArgs);

    /// <summary>
    /// Hands back the collection typed as its own interface, so subscribers need no cast.
    /// </summary>
    public static IObservable<Collections.INotifyEnumerableChanged<T>> WhenCollectionChanges<T>(this Collections.INotifyEnumerableChanged<T> collection)
        => Observable.FromEventPattern<NotifyCollectionChangedEventHandler, NotifyCollectionChangedEventArgs>(
                x => collection.CollectionChanged += x,
                x => collection.CollectionChanged -= x)
                     .Select(_ => collection);

    /// <summary>
    /// Same pattern for the immutable collection interface; the args are discarded.
    /// </summary>
    public static IObservable<Collections.IImmutableObservableCollection<T>> WhenCollectionChanges<T>(
        this Collections.IImmutableObservableCollection<T> collection)
        => Observable.FromEventPattern<NotifyCollectionChangedEventHandler, NotifyCollectionChangedEventArgs>(
                x => collection.CollectionChanged += x,
                x => collection.CollectionChanged -= x)
                     .Select(_ => collection);

    /// <summary>
    /// Same pattern for the framework ObservableCollection&lt;T&gt;.
    /// </summary>
    public static IObservable<System.Collections.ObjectModel.ObservableCollection<T>> WhenCollectionChanges<T>(
        this System.Collections.ObjectModel.ObservableCollection<T> collection)
        => Observable.FromEventPattern<NotifyCollectionChangedEventHandler, NotifyCollectionChangedEventArgs>(
                x => collection.CollectionChanged += x,
                x => collection.CollectionChanged -= x)
                     .Select(_ => collection);

    /// <summary>
    /// Adds the disposable to the given collection and returns the same instance, so the call can
    /// end a Subscribe chain while the result is still assigned or passed on.
    /// </summary>
    public static T DisposeWith<T>(this T disposable, ICollection<IDisposable> disposables)
        where T : IDisposable
    {
        disposables.Add(disposable);
        return disposable;
    }
}
