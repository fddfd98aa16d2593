/*
 * Caches values or pending async loads by key, with optional expiry and a size cap. Every write or
 * lookup first drops items older than the time-to-live. It then trims the cache down to
 * maximumCapacity, keeping the most recently set items. Concurrent lookups for one key share a
 * single cache item and wait on its result.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using System.Threading.Tasks;
using Pro.Common.Concurrency;

namespace Pro.Common.Cache.AsyncCache;

public class AsyncCache<TKey, TValue> : IAsyncCache<TKey, TValue>
{
    private readonly int _maximumCapacity;
    private readonly TimeSpan _timeToLive;
    private readonly IStopwatchFactory _stopwatchFactory;
    /// <summary>
    /// Each item's age is the time since its value was last set.
    /// </summary>
    private readonly ConcurrentDictionary<TKey, AsyncCacheItem<TKey, TValue>> _cache = new();

    public AsyncCache(int maximumCapacity, TimeSpan timeToLive, IStopwatchFactory stopwatchFactory)
    {
        _maximumCapacity = maximumCapacity;
        _timeToLive = timeToLive;
        _stopwatchFactory = stopwatchFactory;
    }

    public void AddOrUpdate(TKey key, TValue value)
    {
        // Expired entries are dropped first, so an expired key is recreated instead of refreshed.
        RemoveElapsedItems();
        _cache.AddOrUpdate(
            key,
            _ =>
            {
                AsyncCacheItem<TKey, TValue> cachedItem = new(value, _stopwatchFactory.Create());
                return cachedItem;
            },
            (_, cacheItemToUpdate) =>
            {
                // Updating an existing item pushes the new value and resets its age.
                cacheItemToUpdate.SetValue(value);
                return cacheItemToUpdate;
            }
        );
        EnsureCapacityLimitsAreMet();
    }

    public Task<TValue> GetOrAddAsync(
        TKey key,
        Func<TKey, Task<TValue>> factory)
    {
        RemoveElapsedItems();
        var item = _cache
            .GetOrAdd(
                key,
                createKey =>
                {
                    AsyncCacheItem<TKey, TValue> cachedItem = new(factory, createKey, _stopwatchFactory.Create());
                    return cachedItem;
                });
        // The item replays its latest value, so this task completes at once if the value is
        // already loaded, and otherwise when the load finishes.
        var task = item
            .Value
            .Take(1)
            .ToTask();
        // A failed load is dropped, so the next call for the key loads again.
        task.ContinueWith(_ => _cache.TryRemove(new KeyValuePair<TKey, AsyncCacheItem<TKey, TValue>>(key, item)), TaskContinuationOptions.OnlyOnFaulted);
        EnsureCapacityLimitsAreMet();
        return task;
    }

    private void RemoveElapsedItems()
    {
        if (_timeToLive == TimeSpan.Zero)
        {
            // This implies that items never elapse
            return;
        }

        // Items whose age exceeds the time-to-live are removed.
        foreach (var elapsedItems in _cache
            .Where(pair => pair.Value.GetItemTime() > _timeToLive))
        {
            _cache.TryRemove(elapsedItems.Key, out _);
        }
    }

    private void EnsureCapacityLimitsAreMet()
    {
        // Sorts from youngest to oldest and evicts everything past the capacity. With capacity 2
        // and ages of 1 s, 3 s and 5 s, the 5 s item is removed.
        foreach (var surplusItem in _cache
            .OrderBy(pair => pair.Value.GetItemTime())
            .Skip(_maximumCapacity))
        {
            _cache.TryRemove(surplusItem.Key, out _);
        }
    }
}
