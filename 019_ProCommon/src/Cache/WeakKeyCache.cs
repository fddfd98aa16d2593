using System;
using System.Collections.Generic;
using System.Linq;
using Pro.Common.Utility;

namespace Pro.Common.Cache
{
    /// <summary>
    /// A type-safe <see cref="Dictionary{TKey,TValue}"/> which allows automatic
    /// cleanup of state associated with an external class.
    /// </summary>
    /// <typeparam name="K">The type external classes used as keys.</typeparam>
    /// <typeparam name="T">The type of class representing state associated with keys.</typeparam>
    public abstract class WeakKeyCache<K, T, Y> : Cache<K, T, Utility.WeakKey<K>, Y>
        where K : class
    {
        protected override Utility.WeakKey<K> GenerateKey(K target) =>
            new Utility.WeakKey<K>(target);

        /// <summary>
        /// An entry is orphaned once its weakly held key has been collected, since it can no longer
        /// be looked up.
        /// </summary>
        protected override IEnumerable<KeyValuePair<Utility.WeakKey<K>, Y>> GetOrphanedItems(
            IEnumerable<KeyValuePair<Utility.WeakKey<K>, Y>> items) =>
            items.Where(i => !i.Key.IsValid);
    }

    /// <summary>
    /// A specialized <see cref="WeakKeyCache{K,T,Y}"/> where Y == T,
    /// for cases where values do not need to be packed.
    /// </summary>
    /// <typeparam name="K">The type external classes used as keys.</typeparam>
    /// <typeparam name="T">The type of class representing state associated with keys.</typeparam>
    public abstract class WeakKeyCache<K, T> : WeakKeyCache<K, T, T>
        where K : class
    {
        protected override T Pack(T value) => value;

        protected override T Unpack(T packedValue) => packedValue;
    }

    /// <summary>
    /// A specialized <see cref="WeakKeyCache{K,T,Y}"/> where the values are weakly referenced,
    /// and recreated if necessary during lookup.
    /// </summary>
    /// <typeparam name="K">The type external classes used as keys.</typeparam>
    /// <typeparam name="T">The type of class representing state associated with keys.</typeparam>
    public abstract class WeakKeyValueCache<K, T> : WeakKeyCache<K, T, WeakReference<T>>
        where K : class
        where T : class
    {
        protected override WeakReference<T> Pack(T value) => new(value);

        protected override T Unpack(WeakReference<T> packedValue) => packedValue.GetTarget();

        /// <summary>
        /// A collected value reads back as null, so it is regenerated from the key and stored again
        /// instead of returning null.
        /// </summary>
        public override T Get(K target)
        {
            T value = base.Get(target);

            if (value == null)
                value = RecreateValue(target);

            return value;
        }

        public override bool TryGet(K target, out T value)
        {
            bool contains = base.TryGet(target, out value);

            // Only existing entries are recreated; a missing key still returns false without
            // generating a value.
            if (contains && value == null)
                value = RecreateValue(target);

            return contains;
        }

        /// <summary>
        /// Storing the new value is followed by an orphan sweep, since finding one collected value
        /// suggests others may have gone too.
        /// </summary>
        private T RecreateValue(K target)
        {
            var value = GenerateValue(target);
            Set(target, value);
            RemoveOrphanedKeys();
            return value;
        }

        /// <summary>
        /// Entries are orphaned when either the key or the weakly held value has been collected.
        /// </summary>
        protected override IEnumerable<KeyValuePair<Utility.WeakKey<K>, WeakReference<T>>> GetOrphanedItems(
            IEnumerable<KeyValuePair<Utility.WeakKey<K>, WeakReference<T>>> items) =>
            items.Where(i => !i.Key.IsValid || !i.Value.IsValid());
    }

    /// <summary>
    /// A cache where only the values are weakly referenced,
    /// and recreated if necessary during lookup.
    /// </summary>
    /// <typeparam name="K">The type external classes used as keys.</typeparam>
    /// <typeparam name="T">The type of class representing state associated with keys.</typeparam>
    public abstract class WeakValueCache<K, T> : Cache<K, T, K, WeakReference<T>>
        where K : class
        where T : class
    {
        /// <summary>
        /// Keys are held strongly here, so entries leave only when their values are collected.
        /// </summary>
        protected override K GenerateKey(K target) => target;

        protected override WeakReference<T> Pack(T value) => new(value);

        protected override T Unpack(WeakReference<T> packedValue) => packedValue.GetTarget();

        public override T Get(K target)
        {
            T value = base.Get(target);

            if (value == null)
                value = RecreateValue(target);

            return value;
        }

        public override bool TryGet(K target, out T value)
        {
            bool contains = base.TryGet(target, out value);

            if (contains && value == null)
                value = RecreateValue(target);

            return contains;
        }

        private T RecreateValue(K target)
        {
            var value = GenerateValue(target);
            Set(target, value);
            RemoveOrphanedKeys();
            return value;
        }

        /// <summary>
        /// Only dead values make an entry orphaned, as keys are strongly referenced and never
        /// expire.
        /// </summary>
        protected override IEnumerable<KeyValuePair<K, WeakReference<T>>> GetOrphanedItems(
            IEnumerable<KeyValuePair<K, WeakReference<T>>> items) =>
            items.Where(i => !i.Value.IsValid());
    }
}
