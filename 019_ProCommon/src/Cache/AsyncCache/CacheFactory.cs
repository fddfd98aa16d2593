/*
 * Creates async caches that all share one stopwatch factory.
 */
using System;
using Pro.Common.Concurrency;

namespace Pro.Common.Cache.AsyncCache;

public class CacheFactory : ICacheFactory
{
    private readonly IStopwatchFactory _stopwatchFactory;

    public CacheFactory(IStopwatchFactory stopwatchFactory)
    {
        _stopwatchFactory = stopwatchFactory;
    }

    /// <summary>
    /// A timeToLive of zero makes the cache's items never expire.
    /// </summary>
    public IAsyncCache<TKey, TValue> CreateAsyncCache<TKey, TValue>(int maximumCapacity, TimeSpan timeToLive)
    {
        return new AsyncCache<TKey, TValue>(maximumCapacity, timeToLive, _stopwatchFactory);
    }
}
