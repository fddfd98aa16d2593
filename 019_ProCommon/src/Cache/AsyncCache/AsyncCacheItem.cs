/*
 * Holds one cached value, or its pending load, as a single-value replay stream, along with a
 * stopwatch for its age.
 */
using System;
using System.Reactive.Subjects;
using System.Threading.Tasks;
using Pro.Common.Concurrency;
using Pro.Common.SourceGenerator.Attributes;

namespace Pro.Common.Cache.AsyncCache;

[Disposable(nameof(_value))]
public sealed partial class AsyncCacheItem<TKey, TValue> : IDisposable
{
    private readonly IStopwatch _stopwatch;

    public IObservable<TValue> Value => _value;
    /// <summary>
    /// Replay buffer of one: late subscribers get only the most recent value, or the error.
    /// </summary>
    private readonly ReplaySubject<TValue> _value = new(1);

    public AsyncCacheItem(Func<TKey, Task<TValue>> factory, TKey key, IStopwatch stopwatch)
    {
        _stopwatch = stopwatch;
        // The load is started without waiting on it. A result arrives through SetValue, and a
        // failure through OnError.
        Load(factory, key);
    }

    public AsyncCacheItem(TValue value, IStopwatch stopwatch)
    {
        _stopwatch = stopwatch;
        SetValue(value);
    }
    public void SetValue(TValue value)
    {
        _value.OnNext(value);
        // Restarting the stopwatch here makes an item's age count from its last value, not from
        // its creation.
        _stopwatch.Restart();
    }

    public TimeSpan GetItemTime() => _stopwatch.Elapsed;

    private async Task Load(Func<TKey, Task<TValue>> factory, TKey key)
    {
        try
        {
            SetValue(await factory(key));
        }
        catch (Exception ex)
        {
            _value.OnError(ex);
        }
    }
}
