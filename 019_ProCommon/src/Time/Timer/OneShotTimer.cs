/*
 * A one-shot timer on System.Threading.Timer, so the callback runs on a thread-pool thread.
 * _changeLock keeps the running flag in step with arming and cancelling, and the flag is cleared
 * before the callback runs.
 */
using Pro.Common.SourceGenerator.Attributes;

namespace Pro.Common.Time.Timer
{
    using Tmr = System.Threading.Timer;

    [Disposable(nameof(_timer))]
    internal partial class OneShotTimer : IOneShotTimer
    {
        private readonly Tmr _timer;

        private readonly TimeSpan _timeout;

        private readonly Lock _changeLock = new Lock();

        private bool _isRunning;

        public OneShotTimer(TimeSlice timeout, Action callback)
        {
            // Created with an infinite due time and period, so nothing fires until Start sets a
            // due time.
            _timer = new Tmr(_ =>
            {
                lock (_changeLock)
                {
                    _isRunning = false;
                }
                callback();
            }, null, Timeout.InfiniteTimeSpan, Timeout.InfiniteTimeSpan);

            _timeout = timeout;
        }

        public void Start()
        {
            lock (_changeLock)
            {
                _isRunning = true;

                // Calling Start again while a callback is pending restarts the countdown from the
                // full timeout.
                _timer.Change(_timeout, Timeout.InfiniteTimeSpan);
            }
        }

        public bool Stop()
        {
            lock (_changeLock)
            {
                bool wasRunning = _isRunning;
                _isRunning = false;

                _timer.Change(Timeout.InfiniteTimeSpan, Timeout.InfiniteTimeSpan);

                return wasRunning;
            }
        }

        public bool IsRunning()
        {
            return _isRunning;
        }
    }
}
