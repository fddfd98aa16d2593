using System;
using System.Diagnostics;
using System.Threading;

namespace MelriRio.Progress.ProgressHandler
{
    /// <summary>
    /// A modal progress dialog around one piece of work. ShowDialog runs workFun on a background
    /// thread with the arguments given to ShowDialog; the work (or its callbacks) moves the bar
    /// through Value and records its changes in ProgressArg. When workFun returns, completeFun gets
    /// ProgressArg on the UI thread and the dialog closes, so ShowDialog returns after both.
    /// </summary>
    public class MyProgressBar : ProgressWindow
    {
        private readonly Action<object[]> workFun;
        private readonly Action<ProgressArgs> completeFun;
        private readonly int delay;
        private object[] tags;
        private int finished;

        /// <param name="interval">Milliseconds between two repaints of the bar; not positive:
        /// repaint on every change.</param>
        /// <param name="delay">Milliseconds to wait for the work before the dialog appears, so
        /// that quick work shows no dialog at all.</param>
        public MyProgressBar(string title, long minValue, long maxValue, Action<object[]> workFun,
            Action<ProgressArgs> completeFun = null, long interval = 100, int delay = 0)
            : base(title, minValue, maxValue, interval)
        {
            this.workFun = workFun;
            this.completeFun = completeFun;
            this.delay = delay;
            ProgressArg = new ProgressArgs();
        }

        public ProgressArgs ProgressArg { get; set; }

        /// <summary>
        /// The result the caller's callbacks record for the run.
        /// </summary>
        public bool ReturnResult { get; set; }

        public long Value
        {
            get { return Current; }
            set { Current = value; }
        }

        public long MaxValue
        {
            get { return Maximum; }
        }

        /// <summary>
        /// Runs the work with these arguments and waits, showing the dialog, until it has ended.
        /// </summary>
        public new void ShowDialog(params object[] tags)
        {
            if (!Dispatcher.CheckAccess())
            {
                Dispatcher.Invoke(new Action(() => ShowDialog(tags)));
                return;
            }
            this.tags = tags;
            if (delay > 0)
            {
                Thread worker = StartWork();
                if (worker.Join(delay))
                {
                    Finish();
                    return;
                }
            }
            MessageDialog.SetOwner(this, Owner);
            base.ShowDialog();
        }

        /// <summary>
        /// Closes the dialog from any thread before the work has ended.
        /// </summary>
        public void Colse()
        {
            CloseWindow();
        }

        protected override void OnShown()
        {
            if (delay <= 0)
            {
                StartWork();
            }
        }

        private Thread StartWork()
        {
            Thread worker = new Thread(RunWork) { IsBackground = true, Name = Title };
            worker.SetApartmentState(ApartmentState.STA);
            worker.Start();
            return worker;
        }

        private void RunWork()
        {
            try
            {
                if (workFun != null)
                {
                    workFun(tags);
                }
            }
            catch (Exception ex)
            {
                ReturnResult = false;
                Trace.WriteLine("MyProgressBar " + Title + ": " + ex);
            }
            finally
            {
                Dispatcher.BeginInvoke(new Action(Finish));
            }
        }

        /// <summary>
        /// Runs once: the completion callback, then the close.
        /// </summary>
        private void Finish()
        {
            if (Interlocked.Exchange(ref finished, 1) == 1)
            {
                return;
            }
            try
            {
                if (completeFun != null)
                {
                    completeFun(ProgressArg);
                }
            }
            finally
            {
                CloseWindow();
            }
        }
    }
}
