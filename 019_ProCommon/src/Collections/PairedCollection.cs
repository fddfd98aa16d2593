/*
 * Keeps a target list that mirrors a source collection item for item, with each target at the same
 * index as the source item it was generated from. ChangeSource detaches from the old source, tears
 * down and clears the old targets, generates targets for the new source and then subscribes to its
 * changes. OnSourceCollectionChanged replays each add, remove, move or replace at the same
 * indexes. When an event's indexes don't fit the current target count, or on Reset, Refresh
 * rebuilds every target instead. GetSourceForTarget and Map go the other way, from a target's
 * position back to the source item.
 */
using System;
using System.Collections.Specialized;
using System.Collections.Generic;
using System.Linq;

namespace Pro.Common.Collections
{
    /// <summary>
    /// A specialized <see cref="ImmutableObservableCollection{T}"/> providing
    /// a one-to-one mapping from a <see cref="INotifyEnumerableChanged{S}"/> collection.
    /// </summary>
    /// <typeparam name="T">The type of elements in the collection.</typeparam>
    public partial class PairedCollection<C, S, T> : ImmutableObservableCollection<T>
        where C : class, INotifyEnumerableChanged<S>
    {
        /// <summary>
        /// Builds one target per source item; it is not null-checked and is called on every
        /// generate, add and replace.
        /// </summary>
        private readonly GenerateTargetDelegate _generateTarget;
        /// <summary>
        /// Optional; when null, removed targets are dropped without any cleanup call.
        /// </summary>
        private readonly TeardownTargetDelegate _teardownTarget;

        protected C SourceCollection { get; private set; }

        /// <summary>
        /// The delegates are stored before ChangeSource, because ChangeSource generates targets
        /// straight away.
        /// </summary>
        public PairedCollection(
            C sourceCollection,
            GenerateTargetDelegate generateTarget,
            TeardownTargetDelegate teardownTarget = null)
        {
            _generateTarget = generateTarget;
            _teardownTarget = teardownTarget;
            ChangeSource(sourceCollection);
        }

        /// <summary>
        /// Tears down every current target, then regenerates from the current source; used for
        /// Reset events and whenever an event cannot be applied by index.
        /// </summary>
        public void Refresh()
        {
            if (_teardownTarget != null)
                Collection.ForEach(t => _teardownTarget(t));

            Collection.Clear();
            GenerateTargets();
        }

        /// <summary>
        /// For a class type default(C) is null, so this unsubscribes, tears down and leaves the
        /// target list empty.
        /// </summary>
        public void ClearSource()
        {
            ChangeSource(default(C));
        }

        /// <summary>
        /// The handler is removed before the property is reassigned, so the old source stops
        /// feeding this list. Subscribing only after GenerateTargets means changes are applied to
        /// an already built list. Passing the current source again tears down and regenerates all
        /// targets.
        /// </summary>
        public void ChangeSource(C sourceCollection)
        {
            if (SourceCollection is not null)
            {
                SourceCollection.CollectionChanged -= OnSourceCollectionChanged;

                if (_teardownTarget != null)
                    Collection.ForEach(t => _teardownTarget(t));

                Collection.Clear();
            }

            SourceCollection = sourceCollection;

            GenerateTargets();

            if (SourceCollection is not null)
                SourceCollection.CollectionChanged += OnSourceCollectionChanged;
        }

        /// <summary>
        /// IndexOf gives -1 for an unknown target, and ElementAtOrDefault(-1) then returns default;
        /// a target at index 2 maps to the third source item.
        /// </summary>
        public S GetSourceForTarget(T targetItem) =>
            SourceCollection is null
                ? default(S)
                : SourceCollection.ElementAtOrDefault(Collection.IndexOf(targetItem));

        /// <summary>
        /// A null source matches neither type pattern, so it falls through to the empty result.
        /// </summary>
        protected IEnumerable<S> Map(IEnumerable<T> items) =>
            SourceCollection switch
            {
                IList<S> list => MapList(list, items),
                IEnumerable<S> enumerable => MapEnumerable(enumerable, items),
                _ => Enumerable.Empty<S>()
            };

        /// <summary>
        /// Items whose position is -1 or beyond the source count yield nothing.
        /// </summary>
        private IEnumerable<S> MapList(IList<S> source, IEnumerable<T> items)
        {
            foreach (var item in items)
            {
                var index = IndexOf(item);

                if (index >= 0 && index < source.Count)
                    yield return source[index];
            }
        }

        /// <summary>
        /// The source is enumerated again for each item, counting the index down; for index 2 the
        /// third element is yielded, and index -1 yields nothing.
        /// </summary>
        private IEnumerable<S> MapEnumerable(IEnumerable<S> source, IEnumerable<T> items)
        {
            foreach (var item in items)
            {
                var index = IndexOf(item);

                var enumerator = source.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    if (index == 0)
                        yield return enumerator.Current;

                    index--;
                }
            }
        }

        private void GenerateTargets()
        {
            // One target per source item, in source order; a null source leaves the collection empty.
            if (SourceCollection is not null)
                SourceCollection.ForEach(s => Collection.Add(_generateTarget(s)));
        }

        #region Handlers

        /// <summary>
        /// The index check runs first so that no insert, removal or assignment is attempted with
        /// indexes that don't fit; a mismatch is logged and answered with a full rebuild.
        /// </summary>
        private void OnSourceCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsOutOfSync(e))
            {
                Pro.Common.Logging.Log.Error(
                    "PairedCollection target ({0} items) is out of sync with its source for a {1} change; regenerating targets.",
                    Collection.Count,
                    e.Action);
                Refresh();
                return;
            }

            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    // Inserting in reverse at the same index leaves the new targets in source
                    // order: new items a, b at index 3 insert b at 3, then a at 3, giving a at 3
                    // and b at 4.
                    e.NewItems.Cast<S>()
                        .Reverse() // I assume this is necessary due to items sliding to the right.
                        .Select(s => _generateTarget(s))
                        .ForEach(t => Collection.Insert(e.NewStartingIndex, t));
                    break;

                case NotifyCollectionChangedAction.Remove:

                    // Teardown runs while the targets are still in the list, on exactly the range
                    // about to be removed.
                    if (_teardownTarget != null)
                        Collection.Skip(e.OldStartingIndex)
                            .Take(e.OldItems.Count)
                            .ForEach(t => _teardownTarget(t));

                    Collection.RemoveAtRange(e.OldStartingIndex, e.OldItems.Count);

                    break;

                case NotifyCollectionChangedAction.Move:
                    // Only the start indexes are used, so one target is moved per event.
                    Collection.Move(e.OldStartingIndex, e.NewStartingIndex);
                    break;

                case NotifyCollectionChangedAction.Replace:

                    if (_teardownTarget != null)
                    {
                        Collection.Skip(e.OldStartingIndex)
                            .Take(e.OldItems.Count)
                            .ForEach(t => _teardownTarget(t));
                    }

                    // IsOutOfSync has already ensured equal counts and equal start indexes, so the
                    // new targets overwrite the torn-down ones in place.
                    var index = e.NewStartingIndex;
                    e.NewItems.Cast<S>()
                        .ForEach(s => Collection[index++] = _generateTarget(s));

                    break;

                case NotifyCollectionChangedAction.Reset:
                    Refresh();
                    break;
            }
        }

        /// <summary>
        /// Add may use an index equal to Count, which appends. For Remove, 2 items at index 4 with
        /// 5 targets gives 6 &gt; 5, which is out of sync. Reset and any other action count as in
        /// sync.
        /// </summary>
        private bool IsOutOfSync(NotifyCollectionChangedEventArgs e) =>
            e.Action switch
            {
                NotifyCollectionChangedAction.Add => e.NewStartingIndex < 0 || e.NewStartingIndex > Collection.Count,
                NotifyCollectionChangedAction.Remove => e.OldStartingIndex < 0 || e.OldStartingIndex + e.OldItems.Count > Collection.Count,
                NotifyCollectionChangedAction.Move => e.OldStartingIndex < 0 || e.NewStartingIndex < 0 || e.OldStartingIndex >= Collection.Count || e.NewStartingIndex >= Collection.Count,
                NotifyCollectionChangedAction.Replace => e.OldStartingIndex < 0 || e.NewStartingIndex < 0 || // Assume no change in the number of items
                                                         e.OldStartingIndex != e.NewStartingIndex ||
                                                         e.OldItems.Count != e.NewItems.Count ||
                                                         e.NewStartingIndex + e.NewItems.Count > Collection.Count,
                _ => false
            };

        #endregion

        #region Nested Classes

        public delegate T GenerateTargetDelegate(S sourceItem);
        public delegate void TeardownTargetDelegate(T targetItem);

        #endregion
    }

    /// <summary>
    /// Fixes the collection type to the interface itself for callers that need no more specific
    /// source type.
    /// </summary>
    public class PairedCollection<S, T> : PairedCollection<INotifyEnumerableChanged<S>, S, T>
    {
        public PairedCollection(
            INotifyEnumerableChanged<S> sourceCollection,
            GenerateTargetDelegate generateTarget,
            TeardownTargetDelegate teardownTarget = null)
            : base(sourceCollection, generateTarget, teardownTarget)
        {
        }
    }
}
