/*
 * Spaces calls to Throttle at least six seconds apart across all threads. time_saved holds the
 * last reserved slot; inside the lock each caller computes its wait and moves the slot forward,
 * then sleeps outside the lock so other callers can reserve later slots.
 */
using System;

namespace RequestThrottling
{
    class RateLimiter
    {
        static readonly object locker = "";
        static DateTime time_saved = DateTime.Now;
        //6秒的暂停等待时间
        static int sleepMinimum = 1000 * 6;
        /// <summary>
        /// 两次请求间隔时间控制
        /// </summary>
        public static void Throttle()
        {
            int sleepTime = 0;
            lock (locker)
            {
                int methodTicks = GetMillisecondsTicks(time_saved);
                if (methodTicks < 0)
                {
                    // A negative gap means an earlier caller already reserved a future slot; at
                    // -4000 ms this caller sleeps 10000 ms.
                    sleepTime = -methodTicks + sleepMinimum;
                    time_saved = time_saved.AddMilliseconds(sleepMinimum);
                }
                else
                {
                    if (methodTicks < sleepMinimum)
                    {
                        // For example, 2000 ms after the last slot the caller sleeps 4000 ms.
                        sleepTime = (int)((long)sleepMinimum - methodTicks);
                        time_saved = time_saved.AddMilliseconds(sleepMinimum);
                    }
                    else
                        time_saved = DateTime.Now;
                }
            }
            if (sleepTime > 0)
            {
                System.Threading.Thread.Sleep(sleepTime);
            }
        }

        private static int GetMillisecondsTicks(DateTime oldTime)
        {
            int ticks = 0;
            // Dividing 100-ns ticks by 10000 gives milliseconds; a value outside int range fails
            // to parse and yields 0.
            int.TryParse((DateTime.Now - oldTime).Ticks / 10000L + "", out ticks);
            return ticks;
        }
    }
}
