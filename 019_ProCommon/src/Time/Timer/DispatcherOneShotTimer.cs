/*
 * A one-shot timer on a WPF DispatcherTimer, which runs the callback once on the UI dispatcher's
 * thread after the interval.
 */
using System.Windows.Threading;

using Pro.Common.Dispatcher;
using Pro.Common.SourceGenerator.Attributes;

namespace Pro.Common.Time.Timer;

[Disposable]
internal partial class DispatcherOneShotTimer : IOneShotTimer
{
    private readonly DispatcherTimer _timer;

    private readonly Action _callback;

    public DispatcherOneShotTimer(TimeSlice period, Action callback, IUiDispatcher uiDispatcher, DispatcherPriority timerPriority = DispatcherPriority.Background)
    {
        _callback = callback;
        _timer = new DispatcherTimer(timerPriority, uiDispatcher.Dispatcher)
        {
            Interval = period
        };
        _timer.Tick += _timer_Tick;
    }

    private void _timer_Tick(object? sender, EventArgs e)
    {
        // Stopping before the callback makes the timer fire once per Start and lets the callback
        // call Start again to rearm it.
        _timer.Stop();
        _callback();
    }

    public void Start()
    {
        _timer.Start();
    }

    public bool Stop()
    {
        // This is read before stopping, so the caller learns whether a pending tick was cancelled.
        bool result = _timer.IsEnabled;

        _timer.Stop();

        return result;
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
