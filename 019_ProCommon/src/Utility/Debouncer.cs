/*
 * Defers an action through a one-shot timer built by the supplied factory from that same action.
 * Invoke starts the timer, while Invoke(true) stops it and runs the action synchronously.
 */
using Pro.Common.SourceGenerator.Attributes;
using Pro.Common.Time.Timer;
using System;

namespace Pro.Common.Utility
{
    [Disposable(nameof(_timer))]
    public partial class Debouncer : IDebouncer
    {
        private readonly Action _action;
        private readonly IOneShotTimer _timer;

        public Debouncer(Func<Action, IOneShotTimer> createTimer, Action action)
        {
            _action = action;
            _timer = createTimer(action);
        }

        public void Invoke()
        {
            Invoke(false);
        }

        public void Invoke(bool forceImmediate)
        {
            if (forceImmediate)
            {
                // Stopping before the direct call cancels any pending timed run, so it does not
                // follow this one.
                _timer.Stop();
                _action();
                return;
            }
            _timer.Start();
        }
    }
}
