/*
 * Runs a caller's Action on the WPF dispatcher that owns a given object, either queued (the
 * BeginInvoke methods) or waited on (the Invoke methods), and keeps the action's exceptions from
 * reaching the caller. Each public method follows the same path. A null target falls back to
 * Application.Current, and a target that is still null runs the action inline. Otherwise the
 * action is wrapped in its own try/catch and handed to that object's Dispatcher. The OnCheck
 * variants first ask the dispatcher whether the calling thread already owns it, and if so run the
 * action directly. Every failure, on either side of the dispatcher, goes to
 * _LogInvokeInnerException, tagged with the helper's name and the optional caller-supplied method
 * name.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows.Threading;

namespace Pro.BidQH360.Client.Common
{
    /// <summary>
    /// Has no fields, so each call depends only on its arguments, Application.Current and the
    /// dispatcher it resolves to.
    /// </summary>
    public class InvokeHelper
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void BeginInvokeOnCheck(DispatcherObject aControl, Action aAction, DispatcherPriority aPriority, string aMethodName = "")
        {
            // The tag is captured by the queued lambda so failures logged later on the dispatcher
            // thread still name this helper; with aMethodName "Refresh" it becomes
            // "BeginInvokeOnCheck_Refresh".
            var _InvokeName = "BeginInvokeOnCheck";
            try
            {
                // A null target stands for the application's UI dispatcher: Application derives
                // from DispatcherObject, so its Dispatcher is the one that owns the application.
                if (aControl == null)
                {
                    aControl = System.Windows.Application.Current;
                }
                if (aControl != null)
                {
                    // CheckAccess is true when the calling thread owns this dispatcher; the action
                    // then finishes before this method returns, whereas the queued branch returns
                    // before the action has run.
                    if (aControl.Dispatcher.CheckAccess())
                    {
                        aAction();
                    }
                    else
                    {
                        // Queued at aPriority and returns at once. The inner try/catch is needed
                        // because the lambda runs later on the dispatcher thread, where the outer
                        // catch no longer applies.
                        aControl.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            try
                            {
                                aAction();
                            }
                            catch (Exception ee)
                            {
                                _LogInvokeInnerException(ee, _InvokeName, aMethodName);
                            }
                        }), aPriority);
                    }
                }
                else
                {
                    // No Application object exists, so there is no dispatcher to marshal to and
                    // the action runs on the calling thread, ignoring aPriority.
                    aAction();
                }
            }
            catch (Exception ee)
            {
                // Catches exceptions from the inline paths and from the dispatch call itself; they
                // are logged and not rethrown, so the caller sees no sign of failure.
                _LogInvokeInnerException(ee, _InvokeName, aMethodName);
            }
        }

        /// <summary>
        /// Unlike BeginInvokeOnCheck, this always queues, even on the dispatcher thread, so the
        /// action runs in a later dispatcher work item rather than inside the current call; the
        /// priority defaults to Normal.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void BeginInvoke(DispatcherObject aControl, Action aAction, DispatcherPriority aPriority = DispatcherPriority.Normal, string aMethodName = "")
        {
            var _InvokeName = "BeginInvoke";
            try
            {
                if (aControl == null)
                {
                    aControl = System.Windows.Application.Current;
                }
                if (aControl != null)
                {
                    // The action always goes into the dispatcher queue here, including when the
                    // caller already owns this dispatcher.
                    aControl.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        try
                        {
                            aAction();
                        }
                        catch (Exception ee)
                        {
                            _LogInvokeInnerException(ee, _InvokeName, aMethodName);
                        }
                    }), aPriority);
                }
                else
                {
                    aAction();
                }
            }
            catch (Exception ee)
            {
                _LogInvokeInnerException(ee, _InvokeName, aMethodName);
            }
        }

        /// <summary>
        /// Same flow as the prioritized BeginInvokeOnCheck, except that the queued call passes no
        /// priority and so takes whatever the chosen Dispatcher.BeginInvoke overload uses by
        /// default.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void BeginInvokeOnCheck(DispatcherObject aControl, Action aAction, string aMethodName = "")
        {
            var _InvokeName = "BeginInvokeOnCheck";
            try
            {
                if (aControl == null)
                {
                    aControl = System.Windows.Application.Current;
                }
                if (aControl != null)
                {
                    if (aControl.Dispatcher.CheckAccess())
                    {
                        aAction();
                    }
                    else
                    {
                        aControl.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            try
                            {
                                aAction();
                            }
                            catch (Exception ee)
                            {
                                _LogInvokeInnerException(ee, _InvokeName, aMethodName);
                            }
                        }));
                    }
                }
                else
                {
                    aAction();
                }
            }
            catch (Exception ee)
            {
                _LogInvokeInnerException(ee, _InvokeName, aMethodName);
            }
        }

        /// <summary>
        /// Synchronous counterpart: the caller blocks inside Dispatcher.Invoke until the dispatcher
        /// has dealt with the action. On the owning thread the action is run directly instead of
        /// going through Dispatcher.Invoke.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void InvokeOnCheck(DispatcherObject aControl, Action aAction, DispatcherPriority aPriority, string aMethodName = "", int aTimeOut = 0)
        {
            var _InvokeName = "InvokeOnCheck";
            try
            {
                if (aControl == null)
                {
                    aControl = System.Windows.Application.Current;
                }
                if (aControl != null)
                {
                    if (aControl.Dispatcher.CheckAccess())
                    {
                        aAction();
                    }
                    else
                    {
                        // aTimeOut is in milliseconds, and 0 means Dispatcher.Invoke is called
                        // with no time limit. For example, 3000 becomes new TimeSpan(0, 0, 0, 0,
                        // 3000), that is 3 seconds, which bounds how long Dispatcher.Invoke waits.
                        if (aTimeOut != 0)
                        {
                            aControl.Dispatcher.Invoke(new Action(() =>
                            {
                                try
                                {
                                    aAction();
                                }
                                catch (Exception ee)
                                {
                                    // Dispatcher.Invoke rethrows a delegate's exception on the
                                    // calling thread; catching it here logs it under this helper's
                                    // tag, so the outer catch only sees failures of the dispatch
                                    // itself.
                                    _LogInvokeInnerException(ee, _InvokeName, aMethodName);
                                }
                            }), new TimeSpan(0, 0, 0, 0, aTimeOut), aPriority);
                        }
                        else
                        {
                            aControl.Dispatcher.Invoke(new Action(() =>
                            {
                                try
                                {
                                    aAction();
                                }
                                catch (Exception ee)
                                {
                                    _LogInvokeInnerException(ee, _InvokeName, aMethodName);
                                }
                            }), aPriority);
                        }
                    }
                }
                else
                {
                    aAction();
                }
            }
            catch (Exception ee)
            {
                _LogInvokeInnerException(ee, _InvokeName, aMethodName);
            }
        }

        /// <summary>
        /// Calls Dispatcher.Invoke without testing CheckAccess first; the timeout and null-target
        /// rules are the same as in InvokeOnCheck.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Invoke(DispatcherObject aControl, Action aAction, DispatcherPriority aPriority, string aMethodName = "", int aTimeOut = 0)
        {
            var _InvokeName = "Invoke";
            try
            {
                if (aControl == null)
                {
                    aControl = System.Windows.Application.Current;
                }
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
                            catch (Exception ee)
                            {
                                _LogInvokeInnerException(ee, _InvokeName, aMethodName);
                            }
                        }), new TimeSpan(0, 0, 0, 0, aTimeOut), aPriority);
                    }
                    else
                    {
                        aControl.Dispatcher.Invoke(new Action(() =>
                        {
                            try
                            {
                                aAction();
                            }
                            catch (Exception ee)
                            {
                                _LogInvokeInnerException(ee, _InvokeName, aMethodName);
                            }
                        }), aPriority);
                    }
                }
                else
                {
                    // No Application object exists, so the action runs inline and both aPriority
                    // and aTimeOut have no effect.
                    aAction();
                }
            }
            catch (Exception ee)
            {
                _LogInvokeInnerException(ee, _InvokeName, aMethodName);
            }
        }

        /// <summary>
        /// A version of InvokeOnCheck without a priority argument: each Dispatcher.Invoke call
        /// takes the default priority of the overload it resolves to.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void InvokeOnCheck(DispatcherObject aControl, Action aAction, string aMethodName = "", int aTimeOut = 0)
        {
            var _InvokeName = "InvokeOnCheck";
            try
            {
                if (aControl == null)
                {
                    aControl = System.Windows.Application.Current;
                }
                if (aControl != null)
                {
                    if (aControl.Dispatcher.CheckAccess())
                    {
                        aAction();
                    }
                    else
                    {
                        if (aTimeOut != 0)
                        {
                            aControl.Dispatcher.Invoke(new Action(() =>
                            {
                                try
                                {
                                    aAction();
                                }
                                catch (Exception ee)
                                {
                                    _LogInvokeInnerException(ee, _InvokeName, aMethodName);
                                }
                            }), new TimeSpan(0, 0, 0, 0, aTimeOut));
                        }
                        else
                        {
                            aControl.Dispatcher.Invoke(new Action(() =>
                            {
                                try
                                {
                                    aAction();
                                }
                                catch (Exception ee)
                                {
                                    _LogInvokeInnerException(ee, _InvokeName, aMethodName);
                                }
                            }));
                        }
                    }
                }
                else
                {
                    aAction();
                }
            }
            catch (Exception ee)
            {
                _LogInvokeInnerException(ee, _InvokeName, aMethodName);
            }
        }

        /// <summary>
        /// A version of Invoke without a priority argument, with the same null fallback, timeout
        /// rule and logging.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Invoke(DispatcherObject aControl, Action aAction, string aMethodName = "", int aTimeOut = 0)
        {
            var _InvokeName = "Invoke";
            try
            {
                if (aControl == null)
                {
                    aControl = System.Windows.Application.Current;
                }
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
                            catch (Exception ee)
                            {
                                _LogInvokeInnerException(ee, _InvokeName, aMethodName);
                            }
                        }), new TimeSpan(0, 0, 0, 0, aTimeOut));
                    }
                    else
                    {
                        aControl.Dispatcher.Invoke(new Action(() =>
                        {
                            try
                            {
                                aAction();
                            }
                            catch (Exception ee)
                            {
                                _LogInvokeInnerException(ee, _InvokeName, aMethodName);
                            }
                        }));
                    }
                }
                else
                {
                    aAction();
                }
            }
            catch (Exception ee)
            {
                _LogInvokeInnerException(ee, _InvokeName, aMethodName);
            }
        }
        /// <summary>
        /// Every helper reports failures here, with the exception attached to the error entry. The
        /// tag is "invokeType_methodName", or just invokeType when no method name was given, so
        /// ("Invoke", "") logs as "Invoke".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void _LogInvokeInnerException(Exception aEx, string aInvokeType, string aMethodName)
        {
            if (!string.IsNullOrEmpty(aMethodName))
            {
                BidQH360ClientLog.Client.Print.Error(aInvokeType + "_" + aMethodName, aEx);
            }
            else
            {
                BidQH360ClientLog.Client.Print.Error(aInvokeType, aEx);
            }
        }
    }
}
