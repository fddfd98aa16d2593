using Pro.Common.Dispatcher;

namespace Pro.Common.Time.Timer;

/// <summary>
/// Chooses between thread-pool timers, whose callbacks run on background threads, and dispatcher
/// timers, whose callbacks run on the user interface thread.
/// </summary>
public class TimerFactory : ITimerFactory
{
    private readonly IUiDispatcher _uiDispatcher;

    public TimerFactory(IUiDispatcher uiDispatcher)
    {
        _uiDispatcher = uiDispatcher;
    }

    /// <summary>Creates a <see cref="IPeriodicTimer"/></summary>
    ///
    /// <param name="period">
    /// The time between occurrences.
    /// </param>
    ///
    /// <param name="callback">
    /// Corresponding method to execute when the timer triggers.
    /// </param>
    ///
    /// <returns>
    /// a <see cref="IPeriodicTimer"/>
    /// </returns>
    public IPeriodicTimer CreatePeriodic(TimeSlice period, Action callback)
    {
        // Callbacks run on thread-pool threads and may overlap if one takes longer than the
        // period.
        return new PeriodicTimer(period, callback);
    }

    /// <summary> Creates a <see cref="IOneShotTimer"/></summary>
    ///
    /// <param name="timeout">
    /// the amount of time before the timer is triggered.
    /// </param>
    ///
    /// <param name="callback">
    /// Corresponding method to execute when the timer triggers.
    /// </param>
    ///
    /// <returns>
    /// a <see cref="IOneShotTimer"/>
    /// </returns>
    public IOneShotTimer CreateOneShot(TimeSlice timeout, Action callback)
    {
        // The callback runs on a thread-pool thread; marshal any user interface work yourself.
        return new OneShotTimer(timeout, callback);
    }
    /// <summary>Creates a <see cref="IPeriodicTimer"/></summary>
    ///
    /// <param name="period">
    /// The time between occurrences.
    /// </param>
    ///
    /// <param name="callback">
    /// Corresponding method to execute when the timer triggers.
    /// </param>
    ///
    /// <returns>
    /// a <see cref="IPeriodicTimer"/>
    /// </returns>
    public IPeriodicTimer CreatePeriodicDispatched(TimeSlice period, Action callback)
    {
        // Uses the factory's user interface dispatcher at background priority, so ticks wait
        // behind higher-priority dispatcher work.
        return new DispatchedPeriodicTimer(period, callback, _uiDispatcher);
    }

    /// <summary> Creates a <see cref="IOneShotTimer"/></summary>
    ///
    /// <param name="timeout">
    /// the amount of time before the timer is triggered.
    /// </param>
    ///
    /// <param name="callback">
    /// Corresponding method to execute when the timer triggers.
    /// </param>
    ///
    /// <returns>
    /// a <see cref="IOneShotTimer"/>
    /// </returns>
    public IOneShotTimer CreateOneShotDispatched(TimeSlice timeout, Action callback)
    {
        // The callback runs on the user interface thread after the timer stops itself, so it can
        // be restarted from within the callback.
        return new DispatcherOneShotTimer(timeout, callback, _uiDispatcher);
    }
}
