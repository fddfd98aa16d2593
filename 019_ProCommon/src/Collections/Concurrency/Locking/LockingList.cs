/*
 * Guards a List<T> with one ReaderWriterLockSlim so that many threads can share it. Simple members
 * go through ReadLocked or WriteLocked, which take a read or write lock for one delegate call.
 * Search-then-modify members take an upgradeable read lock, so the list cannot change while it is
 * searched, and take a nested write lock only for the change itself. After disposal, reads and
 * enumeration see an empty list.
 */
using System.CodeDom.Compiler;
using System.Collections;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Pro.Common.SourceGenerator.Attributes;

namespace Pro.Common.Collections.Concurrency.Locking;

[Disposable(nameof(_lock))]
public partial class LockingList<T> : IReadOnlyList<T>
{
    private readonly List<T> _list = new();

    private readonly ReaderWriterLockSlim _lock = new();

    public T this[int index]
    {
        // After disposal this indexes an empty array, so every index throws.
        get => ReadLocked(list => list[index]);
        // The assignment expression returns a value, so the Func overload of WriteLocked is the
        // one chosen.
        set => WriteLocked<T>(list => list[index] = value);
    }

    public int Count => ReadLocked(list => list.Count);

    public void Add(T item) => WriteLocked(list => list.Add(item));
    
    public void Add(Func<T> getter) => WriteLocked(list => list.Add(getter()));

    /// <summary>
    /// All items go in under one write lock, so readers never see a half-added batch.
    /// </summary>
    public void AddMany(params T[] items)
        => WriteLocked(list => items.ForEach(item => list.Add(item)));

    public IEnumerator<T> GetEnumerator()
    {
        if (_disposed) return Enumerable.Empty<T>().GetEnumerator();
        // The returned enumerator keeps the read lock until it is disposed. Writers block until
        // then, and adding to this list from the same thread inside a foreach throws, because the
        // lock allows no recursion.
        return new LockingEnumerator<T>(_list, _lock);
    }

    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

    public void Remove(T itemToRemove)
    {
        // Only one thread can hold the upgradeable lock, and writers are excluded, so the index
        // found stays valid until the write lock is taken.
        using var @lock = new UpgradableReaderLock(_lock);
        var itemIndex = _list.IndexOf(itemToRemove);
        if (itemIndex >= 0)
        {
            // Upgrading from the upgradeable lock is allowed. The write lock is released at the
            // end of this block, before the outer lock.
            using var _ = new WriteLock(_lock);
            _list.RemoveAt(itemIndex);
        }
    }

    public void RemoveAll(IList<T> itemsToRemove)
    {
        using var @lock = new UpgradableReaderLock(_lock);
        // Each entry removes only the first equal element. If an item appears twice in
        // itemsToRemove, two occurrences are removed.
        foreach (var item in itemsToRemove)
        {
            var itemIndex = _list.IndexOf(item);
            if (itemIndex >= 0)
            {
                using var _ = new WriteLock(_lock);
                _list.RemoveAt(itemIndex);
            }
        }
    }

    public IEnumerable<T> RemoveAll(Predicate<T> predicate)
    {
        var allRemovedItems = new List<T>();
        // One write lock covers the whole pass. allRemovedItems is a separate list, so the caller
        // can read it after the lock is released.
        using var _ = new WriteLock(_lock);
        // With [1,2,3,4] and an even-number predicate, the list becomes [1,3] and the method
        // returns [2,4].
        _list.RemoveAll(item =>
        {
            if (predicate(item))
            {
                allRemovedItems.Add(item);
                return true;
            }

            return false;
        });
        return allRemovedItems;
    }

    public void AddOrUpdate(T newValue, Predicate<T> isMatch)
    {
        using var @lock = new UpgradableReaderLock(_lock);
        // Only the first match is replaced. With [a,b,b] and a match on b, the result is [a,x,b].
        for (var i = 0; i < _list.Count; i++)
            if (isMatch(_list[i]))
            {
                using var _ = new WriteLock(_lock);
                _list[i] = newValue;
                return;
            }

        // Appends the value when nothing matched.
        using var __ = new WriteLock(_lock);
        _list.Add(newValue);
    }

    public bool TryGetOrAdd(Predicate<T> isMatch, Func<T> create, out T resolvedItem)
    {
        using var @lock = new UpgradableReaderLock(_lock);
        // Returns the first match. create runs while the upgradeable lock is held, so it must not
        // call back into this list. The false result means the item was created.
        foreach (var item in _list.Where(item => isMatch(item)))
        {
            resolvedItem = item;
            return true;
        }

        resolvedItem = create();
        using var __ = new WriteLock(_lock);
        _list.Add(resolvedItem);
        return false;
    }

    public bool TryGet(Predicate<T> isMatch, [NotNullWhen(true)] out T? resolvedItem)
    {
        if (_disposed)
        {
            resolvedItem = default;
            return false;
        }

        using var @lock = new ReaderLock(_lock);
        foreach (var item in _list.Where(item => isMatch(item)))
        {
            resolvedItem = item!;
            return true;
        }

        resolvedItem = default;
        return false;
    }

    #region LockingList

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private TResult ReadLocked<TResult>(Func<IReadOnlyList<T>, TResult> unsafeOperation)
    {
        // The operation sees an empty array, so Count reports 0.
        if (_disposed) return unsafeOperation(Array.Empty<T>());
        using var _ = new ReaderLock(_lock);
        return unsafeOperation(_list);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private void WriteLocked(Action<List<T>> unsafeOperation)
    {
        using var _ = new WriteLock(_lock);
        unsafeOperation(_list);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private TResult WriteLocked<TResult>(Func<List<T>, TResult> unsafeOperation)
    {
        using var _ = new WriteLock(_lock);
        return unsafeOperation(_list);
    }

    /// <summary>
    /// These helpers take their lock in the constructor and release it in Dispose, for use with
    /// using var.
    /// </summary>
    private sealed class ReaderLock : IDisposable
    {
        private readonly ReaderWriterLockSlim _lock;

        public ReaderLock(ReaderWriterLockSlim @lock)
        {
            _lock = @lock;
            _lock.EnterReadLock();
        }

        public void Dispose() => _lock.ExitReadLock();
    }

    private sealed class UpgradableReaderLock : IDisposable
    {
        private readonly ReaderWriterLockSlim _lock;

        public UpgradableReaderLock(ReaderWriterLockSlim @lock)
        {
            _lock = @lock;
            _lock.EnterUpgradeableReadLock();
        }

        public void Dispose() => _lock.ExitUpgradeableReadLock();
    }

    private sealed class WriteLock : IDisposable
    {
        private readonly ReaderWriterLockSlim _lock;

        public WriteLock(ReaderWriterLockSlim @lock)
        {
            _lock = @lock;
            _lock.EnterWriteLock();
        }

        public void Dispose() => _lock.ExitWriteLock();
    }

    #endregion LockingList
}
