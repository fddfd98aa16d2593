using System;
using System.Threading;
using System.Windows;
using System.Windows.Threading;

namespace MelriRio.Progress.ProgressHandler
{
    /// <summary>
    /// Progress for work that reports none: Progress runs the action on a background thread behind
    /// a modal dialog whose bar creeps towards the end while the action runs, and returns when it
    /// has finished. It may be called from any thread.
    /// </summary>
    public class UnRealProgress
    {
        private readonly string title;
        private readonly Action action;

        public UnRealProgress(string title, Action action)
        {
            this.title = title;
            this.action = action;
        }

        public void Progress()
        {
            Application app = Application.Current;
            if (app != null && !app.CheckAccess())
            {
                app.Dispatcher.Invoke(new Action(Progress));
                return;
            }
            UnRealWindow window = new UnRealWindow(title, action);
            window.Run();
        }

        /// <summary>
        /// Each tick covers a twentieth of what is left below 99, so the bar slows down and never
        /// reaches the end before the action does.
        /// </summary>
        internal static long NextValue(long value)
        {
            return value + Math.Max(0, (99 - value) / 20 + (value < 99 ? 1 : 0));
        }

        private class UnRealWindow : ProgressWindow
        {
            private readonly Action action;
            private DispatcherTimer timer;

            public UnRealWindow(string title, Action action)
                : base(title, 0, 100, 0)
            {
                this.action = action;
            }

            public void Run()
            {
                MessageDialog.SetOwner(this, null);
                ShowDialog();
            }

            protected override void OnShown()
            {
                timer = new DispatcherTimer(TimeSpan.FromMilliseconds(200), DispatcherPriority.Background,
                    (s, e) => Current = NextValue(Current), Dispatcher);
                timer.Start();
                Thread worker = new Thread(() =>
                {
                    try
                    {
                        if (action != null)
                        {
                            action();
                        }
                    }
                    catch (Exception ex)
                    {
                        System.Diagnostics.Trace.WriteLine("UnRealProgress " + Title + ": " + ex);
                    }
                    finally
                    {
                        Dispatcher.BeginInvoke(new Action(() =>
                        {
                            timer.Stop();
                            Current = 100;
                            CloseWindow();
                        }));
                    }
                }) { IsBackground = true };
                worker.SetApartmentState(ApartmentState.STA);
                worker.Start();
            }
        }
    }
}
