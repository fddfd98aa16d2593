/*
 * A periodic timer on System.Threading.Timer. The callback runs on thread-pool threads, first one
 * full period after Start and then once every period.
 */
using Pro.Common.SourceGenerator.Attributes;

namespace Pro.Common.Time.Timer;

using Tmr = System.Threading.Timer;

[Disposable(nameof(_timer))]
internal partial class PeriodicTimer : IPeriodicTimer
{
    private readonly Tmr _timer;

    private readonly TimeSpan _period;

    private bool _isRunning;

    public PeriodicTimer(TimeSlice period, Action callback)
    {
        // The infinite due time keeps the timer idle until Start.
        _timer = new Tmr(_ => callback(), null, Timeout.InfiniteTimeSpan, period);

        _period = period;
    }

    public void Start()
    {
        _isRunning = true;

        _timer.Change(_period, _period);
    }

    public void Stop()
    {
        _isRunning = false;

        // Only the due time is made infinite, which suspends further callbacks.
        _timer.Change(Timeout.InfiniteTimeSpan, _period);
    }

    public bool IsRunning()
    {
        return _isRunning;
    }
}
