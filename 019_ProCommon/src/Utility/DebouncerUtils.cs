/*
 * Builds a stopped, one-shot timer that runs the given callback once after the interval, each time
 * it is started.
 */
using System;
using System.Timers;
using Timer = System.Timers.Timer;

namespace Pro.Common.Utility
{
    internal static class DebouncerUtils
    {
        public static Timer CreateDebounceTimer(Action toExecuteOnElapsed, double interval)
        {
            var timer = new Timer(interval);
            // With AutoReset false, each Start raises Elapsed only once.
            timer.AutoReset = false;
            timer.Stop();
            timer.Elapsed += delegate { timer.Stop(); toExecuteOnElapsed(); };
            return timer;
        }
    }
}
