/*
 * A periodic timer backed by a WPF DispatcherTimer on the supplied UI dispatcher, so the callback
 * runs on that dispatcher's thread at the given priority, which is Background by default.
 */
using System.Windows.Threading;

using Pro.Common.Dispatcher;
using Pro.Common.SourceGenerator.Attributes;

namespace Pro.Common.Time.Timer;

[Disposable]
internal partial class DispatchedPeriodicTimer : IPeriodicTimer
{
    private readonly DispatcherTimer _timer;

    private readonly Action _callback;

    public DispatchedPeriodicTimer(TimeSlice period, Action callback, IUiDispatcher uiDispatcher, DispatcherPriority timerPriority = DispatcherPriority.Background)
    {
        _callback = callback;
        // The period becomes the Interval through TimeSlice's implicit TimeSpan conversion, and
        // the timer stays stopped until Start.
        _timer = new DispatcherTimer(timerPriority, uiDispatcher.Dispatcher)
        {
            Interval = period
        };
        _timer.Tick += _timer_Tick;
    }

    private void _timer_Tick(object? sender, EventArgs e)
    {
        _callback();
    }

    public void Start()
    {
        _timer.Start();
    }

    public void Stop()
    {
        _timer.Stop();
    }

    public bool IsRunning()
    {
        return _timer.IsEnabled;
    }

    private void OnDispose()
    {
        _timer.Stop();
    }
}
