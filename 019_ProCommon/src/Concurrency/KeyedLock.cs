/*
 * Gives mutual exclusion per key: callers that pass the same key run one at a time, and callers
 * with different keys do not block each other. Each key maps to a reference-counted Entry that
 * holds a one-slot semaphore. Enter counts the caller in under the dictionary lock, then waits on
 * the key's gate outside that lock. Disposing the returned Scope opens the gate and then calls
 * Leave, which removes and disposes the entry once its last holder has left.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Pro.Common.Concurrency;

public sealed class KeyedLock<TKey>
{
    private readonly Dictionary<TKey, Entry> _entries = new();
    private readonly Lock _entriesLock = new();

    public int Count
    {
        get
        {
            using (_entriesLock.EnterScope())
            {
                return _entries.Count;
            }
        }
    }

    public IDisposable Enter(TKey key)
    {
        Entry entry;
        using (_entriesLock.EnterScope())
        {
            // One lookup both finds the slot and, for a new key, adds a null slot, which the next
            // line fills with a fresh Entry.
            ref var entryRef = ref CollectionsMarshal.GetValueRefOrAddDefault(_entries, key, out _);
            entry = entryRef ??= new Entry();
            // The holder is counted before the wait, so Leave from the current owner cannot remove
            // an entry that a waiter is still queued on.
            entry.Holders++;
        }

        // This waits outside _entriesLock so that a blocked key cannot stall Enter or Leave on
        // other keys.
        entry.Gate.Wait();

        return new Scope(this, key, entry);
    }

    private void Leave(TKey key, Entry entry)
    {
        using (_entriesLock.EnterScope())
        {
            // A count of zero means no one holds or waits on this entry, so it can be disposed,
            // and a later Enter for the key creates a new one.
            if (--entry.Holders == 0)
            {
                _entries.Remove(key);
                entry.Gate.Dispose();
            }
        }
    }

    private sealed class Entry
    {
        public int Holders;

        public SemaphoreSlim Gate { get; } = new(1, 1);
    }

    private sealed class Scope : IDisposable
    {
        private readonly KeyedLock<TKey> _owner;
        private readonly TKey _key;
        private readonly Entry _entry;
        private int _released;

        public Scope(KeyedLock<TKey> owner, TKey key, Entry entry)
        {
            _owner = owner;
            _key = key;
            _entry = entry;
        }

        public void Dispose()
        {
            // Only the first Dispose releases the gate, so disposing twice cannot free a second
            // slot or lower Holders twice.
            if (Interlocked.Exchange(ref _released, 1) != 0)
            {
                return;
            }

            _entry.Gate.Release();
            _owner.Leave(_key, _entry);
        }
    }
}
