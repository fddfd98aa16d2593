/*
 * Keeps a filtered subset whose membership is recomputed whenever a watched property of any source
 * item changes. It subscribes to PropertyChanged on every source item and tracks those items in a
 * set by reference, so it can unsubscribe exactly. Source collection changes update these
 * subscriptions before the base class handles the event. A change to a watched property, or one
 * with an empty name, re-filters the whole collection through the UI dispatcher.
 */
using Pro.Common.Dispatcher;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;

namespace Pro.Common.Collections
{
    /// <summary>
    /// A subset of a collection whre inclusion in the collection relies
    /// on a property of each item, and updates as that property changes.
    /// </summary>
    public partial class UpdatingFilteredObservableCollection<T> : FilteredObservableCollection<T>
        where T : INotifyPropertyChanged
    {
        /// <summary>
        /// Compared by reference, so equal-but-distinct items each keep their own subscription. The
        /// set is needed on Reset, whose event lists no old items.
        /// </summary>
        private readonly HashSet<T> _subscribedItems;
        private readonly IUiDispatcher _dispatcher;
        private readonly IReadOnlyCollection<string> _observedProperties;

        public UpdatingFilteredObservableCollection(
            INotifyEnumerableChanged<T> collection,
            Predicate<T> filterPredicate,
            IUiDispatcher dispatcher,
            params IReadOnlyCollection<string> observedProperties)
            : base(collection, filterPredicate)
        {
            _subscribedItems = new(new Comparer());
            _dispatcher = dispatcher;
            _observedProperties = observedProperties;

            // A null collection leaves the item set empty.
            if (collection != null)
                foreach (var item in collection)
                {
                    item.PropertyChanged += OnItemPropertyChanged;
                    _subscribedItems.Add(item);
                }
        }

        protected override void OnSourceCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            // A Reset event carries no item lists, so every tracked subscription is dropped and
            // rebuilt from Collection.
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                foreach (var subscribedItem in _subscribedItems)
                    subscribedItem!.PropertyChanged -= OnItemPropertyChanged;
                _subscribedItems.Clear();

                if (Collection != null)
                    foreach (var item in Collection)
                    {
                        item.PropertyChanged += OnItemPropertyChanged;
                        _subscribedItems.Add(item);
                    }
            }
            else
            {
                // On a Move the same item is in both lists, so it is unsubscribed and then
                // subscribed again, ending with one subscription.
                if (e.OldItems != null)
                    foreach (T item in e.OldItems)
                    {
                        item.PropertyChanged -= OnItemPropertyChanged;
                        _subscribedItems.Remove(item);
                    }

                if (e.NewItems != null)
                    foreach (T item in e.NewItems)
                    {
                        item.PropertyChanged += OnItemPropertyChanged;
                        _subscribedItems.Add(item);
                    }
            }

            base.OnSourceCollectionChanged(e);
        }

        /// <summary>
        /// An empty or null name means all properties changed; Refresh re-filters every item, not
        /// just the sender.
        /// </summary>
        private void OnItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // If the verity of this item has changed, re-filter this collection.
            if (String.IsNullOrEmpty(e.PropertyName) ||
                _observedProperties.Contains(e.PropertyName))
                _dispatcher.Invoke(Refresh);
        }

        private sealed class Comparer : IEqualityComparer<T?>
        {
            public bool Equals(T? x, T? y) =>
                ReferenceEqualityComparer.Instance.Equals(x, y);

            public int GetHashCode(T? obj) =>
                ReferenceEqualityComparer.Instance.GetHashCode(obj);
        }
    }
}
