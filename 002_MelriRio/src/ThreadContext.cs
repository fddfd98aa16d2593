using System;
using System.Windows;
using System.Windows.Threading;

namespace MelriRio
{
    /// <summary>
    /// Runs an action on the thread that owns a UI object (the context). A null context means the
    /// application's dispatcher; with no application at all the action runs on the calling thread.
    /// </summary>
    public static class ThreadContext
    {
        /// <summary>
        /// Runs the action on the context's thread and waits for it.
        /// </summary>
        public static void Invoke(Action action, DispatcherObject context = null)
        {
            Dispatcher dispatcher = GetDispatcher(context);
            if (dispatcher == null)
            {
                action();
                return;
            }
            dispatcher.Invoke(action);
        }

        /// <summary>
        /// Queues the action on the context's thread and returns at once.
        /// </summary>
        public static void BeginInvoke(Action action, DispatcherObject context = null)
        {
            Dispatcher dispatcher = GetDispatcher(context);
            if (dispatcher == null)
            {
                action();
                return;
            }
            dispatcher.BeginInvoke(action);
        }

        /// <summary>
        /// Runs the action at once when the caller is already on the context's thread, else waits
        /// for it there.
        /// </summary>
        public static void InvokeOnCheck(this Action action, DispatcherObject context = null)
        {
            Dispatcher dispatcher = GetDispatcher(context);
            if (dispatcher == null || dispatcher.CheckAccess())
            {
                action();
                return;
            }
            dispatcher.Invoke(action);
        }

        /// <summary>
        /// Runs the action at once when the caller is already on the context's thread, else queues
        /// it there without waiting.
        /// </summary>
        public static void BeginInvokeOnCheck(Action action, DispatcherObject context = null)
        {
            Dispatcher dispatcher = GetDispatcher(context);
            if (dispatcher == null || dispatcher.CheckAccess())
            {
                action();
                return;
            }
            dispatcher.BeginInvoke(action);
        }

        private static Dispatcher GetDispatcher(DispatcherObject context)
        {
            if (context != null && context.Dispatcher != null)
            {
                return context.Dispatcher;
            }
            Application app = Application.Current;
            return app != null ? app.Dispatcher : null;
        }
    }
}
