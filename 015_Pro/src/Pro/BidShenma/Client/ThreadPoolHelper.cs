/*
 * Runs a caller's delegate on a .NET thread-pool thread and logs any exception it throws, so the
 * exception never reaches the caller. The second overload passes an extra argument to the
 * delegate. MethodName labels the log entry.
 */
using System;
using System.Threading;

namespace Pro.BidShenma.Client
{
    public class ThreadPoolHelper
    {
        /// <summary>
        /// Returns as soon as the work is queued, so the caller gets no completion signal and no
        /// exception.
        /// </summary>
        public static void Work(Action Fun,string MethodName="")
        {
            // An unhandled exception on a thread-pool thread ends the process, which the catch
            // below prevents.
            ThreadPool.QueueUserWorkItem((object o) =>
            {
                try
                {
                    Fun();
                }
                catch (Exception ex)
                {
                    // A null or empty MethodName falls back to the fixed label
                    // "ThreadPoolHelper.Fun".
                    if (string.IsNullOrEmpty(MethodName))
                    {
                        Pro.BidShenma.Client.Common.BidShenmaClientLog.Client.Print.Error("ThreadPoolHelper.Fun", ex);
                    }
                    else
                    {
                        Pro.BidShenma.Client.Common.BidShenmaClientLog.Client.Print.Error(MethodName, ex);
                    }
                }
            });
        }
        public static void Work(Action<object> Fun,object obj, string MethodName = "")
        {
            ThreadPool.QueueUserWorkItem((object o) =>
            {
                try
                {
                    // obj reaches the delegate through the closure, not through the queue's state
                    // parameter o, which stays null.
                    Fun(obj);
                }
                catch (Exception ex)
                {
                    if (string.IsNullOrEmpty(MethodName))
                    {
                        Pro.BidShenma.Client.Common.BidShenmaClientLog.Client.Print.Error("ThreadPoolHelper.Fun", ex);
                    }
                    else
                    {
                        Pro.BidShenma.Client.Common.BidShenmaClientLog.Client.Print.Error(MethodName, ex);
                    }
                }
            });
        }
    }
}
