/*
 * Spaces bidding API calls at least 125 ms apart across threads by sharing one next-allowed
 * timestamp under a lock. Each call measures the gap since that timestamp and advances it, then
 * sleeps outside the lock, so a waiting thread does not stop others from claiming later slots.
 */
using System;
using System.Threading;

namespace Pro.BidQH360.BidManager
{
    /// <summary>
    /// 请求时间间隔控制类
    /// </summary>
    internal class TimeManager
    {
        private static object _qh360biddingapi_lock = "mytimemanager.qh360biddingapi_lock";
        private static DateTime _qh360biddingapi_datetimer = DateTime.Now;
        private static int _qh360biddingapi_sleep = 125;
        internal static void SleepQH360BiddingApi()
        {
            var ts = 0;
            lock (_qh360biddingapi_lock)
            {
                //得到上次请求时间距离现在的时间间隔
                var ts_temp = getDateTimeTicks(_qh360biddingapi_datetimer);
                // A negative gap means earlier callers already pushed the stored time into the
                // future; sleeping past it plus 125 ms takes the next slot, e.g. 100 ms ahead
                // gives a 225 ms sleep.
                if (ts_temp < 0)
                {//异常请求
                    ts = -ts_temp + _qh360biddingapi_sleep;
                    //设置下一次请求的时间
                    _qh360biddingapi_datetimer = _qh360biddingapi_datetimer.AddMilliseconds(_qh360biddingapi_sleep);
                }
                else if (ts_temp < _qh360biddingapi_sleep)
                {//设置休眠时间
                    // Example: last call 50 ms ago gives a 75 ms sleep, and the stored time moves
                    // 125 ms forward.
                    ts = _qh360biddingapi_sleep - ts_temp;
                    //设置下一次请求的时间
                    _qh360biddingapi_datetimer = _qh360biddingapi_datetimer.AddMilliseconds(_qh360biddingapi_sleep);
                }
                else
                    //设置下一次请求的时间
                    _qh360biddingapi_datetimer = DateTime.Now;
            }
            if (ts > 0) Thread.Sleep(ts);
        }

        /// <summary>
        /// 得到指定日期与今天的时间差
        /// </summary>
        /// <param name="dtime"></param>
        /// <returns></returns>
        private static int getDateTimeTicks(DateTime dtime)
        {
            int k;
            // Ticks divided by 10000 give milliseconds; a gap too large for int fails to parse and
            // comes back as 0.
            int.TryParse(((DateTime.Now - dtime).Ticks / 10000).ToString(), out k);
            return k;
        }
    }
}
