/*
 * Marshals actions onto a WPF dispatcher thread and logs any exception instead of letting it reach
 * the caller. Each public method finds its dispatcher the same way: the given DispatcherObject,
 * else Application.Current, else none, in which case the action simply runs on the calling thread.
 * The OnCheck variants run the action inline when the caller already owns the dispatcher and
 * marshal only from other threads, while the plain variants always go through the dispatcher.
 * BeginInvoke variants queue the action and return at once, and Invoke variants block until it has
 * run. Every failure path ends in ExceptionMth, which writes one error log entry.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Threading;

namespace Pro.BidShenma.Client.Common
{
    public class InvokeHelper
    {

        /// <summary>
        /// 调用 UI 线程执行方
        /// </summary>
        public static void BeginInvokeOnCheck(DispatcherObject aControl, Action aAction
            , DispatcherPriority aPriority, [CallerMemberName] string aMethodName = "")
        {
            // The helper name goes into the log entry, and the compiler fills aMethodName with the
            // calling member's name unless the caller passes one.
            string lInvokeName = "BeginInvokeOnCheck";
            try
            {
                // A null control falls back to the Application object, whose dispatcher belongs to
                // the thread that created it. Application.Current is null when no WPF Application
                // exists, which leads to the inline branch below.
                if (aControl == null) { aControl = Application.Current; }
                if (aControl != null)
                {
                    // CheckAccess is true only on the dispatcher's own thread. From any other
                    // thread the action is queued at aPriority and this method returns before it
                    // runs. On the owning thread it runs immediately, so the caller sees its
                    // effects right after the call.
                    if (!aControl.Dispatcher.CheckAccess()) { aControl.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        // The inner try is needed because a queued action runs later on the
                        // dispatcher thread, outside the outer try. Without it, an exception would
                        // escape to the dispatcher instead of being logged.
                        try
                        {
                            aAction();
                        }
                        catch (Exception ex)
                        {
                            ExceptionMth(ex, lInvokeName, aMethodName);
                        }
                    }), aPriority); }
                    else { aAction(); }
                }
                else { aAction(); }
            }
            catch (Exception ex)
            {
                // Catches exceptions from an action that ran inline and from the dispatcher call
                // itself, so the caller never receives an exception.
                ExceptionMth(ex, lInvokeName, aMethodName);
            }
        }

        /// <summary>
        /// 调用 UI 线程执行方
        /// </summary>
        public static void BeginInvoke(DispatcherObject aControl, Action aAction
            , DispatcherPriority aPriority = DispatcherPriority.Normal
            , [CallerMemberName] string aMethodName = "")
        {
            // There is no CheckAccess test here, so even a call from the UI thread queues the
            // action. It then runs only after the current dispatcher work returns, and its effects
            // are not visible on the caller's next line.
            string lInvokeName = "BeginInvoke";
            try
            {
                if (aControl == null) { aControl = Application.Current; }
                if (aControl != null)
                {
                    aControl.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        try
                        {
                            aAction();
                        }
                        catch (Exception ex)
                        {
                            ExceptionMth(ex, lInvokeName, aMethodName);
                        }
                    }), aPriority);
                }
                else { aAction(); }
            }
            catch (Exception ex)
            {
                ExceptionMth(ex, lInvokeName, aMethodName);
            }
        }

        /// <summary>
        /// 调用 UI 线程执行方
        /// </summary>
        public static void BeginInvokeOnCheck(DispatcherObject aControl, Action aAction
            , [CallerMemberName] string aMethodName = "")
        {
            // Same flow as the overload that takes a priority, but the queued action gets
            // Dispatcher.BeginInvoke's default priority. A call passing only a control and an
            // action binds here, because the other overload has no default for aPriority.
            string lInvokeName = "BeginInvokeOnCheck";
            try
            {
                if (aControl == null) { aControl = Application.Current; }
                if (aControl != null)
                {
                    if (!aControl.Dispatcher.CheckAccess()) { aControl.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        try
                        {
                            aAction();
                        }
                        catch (Exception ex)
                        {
                            ExceptionMth(ex, lInvokeName, aMethodName);
                        }
                    })); }
                    else { aAction(); }
                }
                else { aAction(); }
            }
            catch (Exception ex)
            {
                ExceptionMth(ex, lInvokeName, aMethodName);
            }
        }

        /// <summary>
        /// 调用 UI 线程执行方
        /// </summary>
        /// <param name="aTimeOut">超时时间, 毫秒</param>
        public static void InvokeOnCheck(DispatcherObject aControl, Action aAction, DispatcherPriority aPriority
            , [CallerMemberName] string aMethodName = "", int aTimeOut = 0)
        {
            // Synchronous counterpart of BeginInvokeOnCheck: from another thread the caller blocks
            // until the dispatcher has run the action, and on the owning thread the action runs
            // inline.
            string lInvokeName = "InvokeOnCheck";
            try
            {
                if (aControl == null) { aControl = Application.Current; }
                if (aControl != null)
                {
                    if (!aControl.Dispatcher.CheckAccess()) {
                        // aTimeOut is in milliseconds, and zero means no limit. For example, 500
                        // becomes TimeSpan.FromMilliseconds(500), half a second, which is passed
                        // with aPriority to the timed Invoke overload. Any nonzero value,
                        // including a negative one, takes this branch.
                        if (aTimeOut != 0)
                        {
                            aControl.Dispatcher.Invoke(new Action(() =>
                            {
                                try
                                {
                                    aAction();
                                }
                                catch (Exception ex)
                                {
                                    // Exceptions thrown by the action are logged here on the
                                    // dispatcher thread, so the blocked caller returns normally
                                    // and cannot tell that the action failed.
                                    ExceptionMth(ex, lInvokeName, aMethodName);
                                }
                            }), TimeSpan.FromMilliseconds(aTimeOut), aPriority);
                        }
                        else
                        {
                            aControl.Dispatcher.Invoke(new Action(() =>
                            {
                                try
                                {
                                    aAction();
                                }
                                catch (Exception ex)
                                {
                                    ExceptionMth(ex, lInvokeName, aMethodName);
                                }
                            }), aPriority);
                        }
                    }
                    else { aAction(); }
                }
                else { aAction(); }
            }
            catch (Exception ex)
            {
                ExceptionMth(ex, lInvokeName, aMethodName);
            }
        }

        public static void Invoke(DispatcherObject aControl, Action aAction, DispatcherPriority aPriority
            , [CallerMemberName] string aMethodName = "", int aTimeOut = 0)
        {
            // No CheckAccess test is made. Every call is handed to Dispatcher.Invoke, which also
            // handles being called from the dispatcher's own thread, and the action runs directly
            // only when there is no dispatcher.
            string lInvokeName = "Invoke";
            try
            {
                if (aControl == null) { aControl = Application.Current; }
                if (aControl != null)
                {
                    if (aTimeOut != 0)
                    {
                        aControl.Dispatcher.Invoke(new Action(() =>
                        {
                            try
                            {
                                aAction();
                            }
                            catch (Exception ex)
                            {
                                ExceptionMth(ex, lInvokeName, aMethodName);
                            }
                        }), TimeSpan.FromMilliseconds(aTimeOut), aPriority);
                    }
                    else
                    {
                        aControl.Dispatcher.Invoke(new Action(() =>
                        {
                            try
                            {
                                aAction();
                            }
                            catch (Exception ex)
                            {
                                ExceptionMth(ex, lInvokeName, aMethodName);
                            }
                        }), aPriority);
                    }
                }
                else { aAction(); }
            }
            catch (Exception ex)
            {
                ExceptionMth(ex, lInvokeName, aMethodName);
            }
        }

        /// <summary>
        /// Without a priority argument, the Dispatcher.Invoke overloads below use their own default
        /// priority.
        /// </summary>
        public static void InvokeOnCheck(DispatcherObject aControl, Action aAction
            , [CallerMemberName]string aMethodName = ""
            , int aTimeOut = 0)
        {
            string lInvokeName = "InvokeOnCheck";
            try
            {
                if (aControl == null) { aControl = Application.Current; }
                if (aControl != null)
                {
                    if (!aControl.Dispatcher.CheckAccess())
                    {
                        if (aTimeOut != 0)
                        {
                            aControl.Dispatcher.Invoke(new Action(() =>
                            {
                                try
                                {
                                    aAction();
                                }
                                catch (Exception ex)
                                {
                                    ExceptionMth(ex, lInvokeName, aMethodName);
                                }
                            }), TimeSpan.FromMilliseconds(aTimeOut));
                        }
                        else
                        {
                            aControl.Dispatcher.Invoke(new Action(() =>
                            {
                                try
                                {
                                    aAction();
                                }
                                catch (Exception ex)
                                {
                                    ExceptionMth(ex, lInvokeName, aMethodName);
                                }
                            }));
                        }
                    }
                    else
                    { aAction(); }
                }
                else { aAction(); }
            }
            catch (Exception ex)
            {
                ExceptionMth(ex, lInvokeName, aMethodName);
            }
        }

        /// <summary>
        /// A call of Invoke(control, action) binds to this overload, because the other Invoke has
        /// no default for aPriority.
        /// </summary>
        public static void Invoke(DispatcherObject aControl, Action aAction, 
            [CallerMemberName]string aMethodName = ""
            ,int aTimeOut = 0)
        {
            string lInvokeName = "Invoke";
            try
            {
                if (aControl == null) { aControl = Application.Current; }
                if (aControl != null)
                {
                    if (aTimeOut != 0)
                    {
                        aControl.Dispatcher.Invoke(new Action(() =>
                        {
                            try
                            {
                                aAction();
                            }
                            catch (Exception ex)
                            {
                                ExceptionMth(ex, lInvokeName, aMethodName);
                            }
                        }), TimeSpan.FromMilliseconds(aTimeOut));
                    }
                    else
                    {
                        aControl.Dispatcher.Invoke(new Action(() =>
                        {
                            try
                            {
                                aAction();
                            }
                            catch (Exception ex)
                            {
                                ExceptionMth(ex, lInvokeName, aMethodName);
                            }
                        }));
                    }
                }
                else { aAction(); }
            }
            catch (Exception ex)
            {
                ExceptionMth(ex, lInvokeName, aMethodName);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ExceptionMth(Exception ex, string invokeName, string methodName)
        {
            // For example, invokeName "BeginInvoke" with methodName "OnLoaded" logs "BeginInvoke -
            // error:OnLoaded". An empty name, as when a caller passes "", logs just "BeginInvoke".
            if (!string.IsNullOrEmpty(methodName))
            {
                BidShenmaClientLog.Client.Print.Error(invokeName + " - error:" + methodName, ex);
            }
            else
            {
                BidShenmaClientLog.Client.Print.Error(invokeName, ex);
            }
        }
    }
}
