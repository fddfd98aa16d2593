using System;

namespace MelriRio.Progress.ProgressHandler
{
    /// <summary>
    /// A progress dialog moved from outside: the caller sets the range, shows it, feeds
    /// CurrentValue from its own work (any thread) and closes it with Colse.
    /// </summary>
    public class MyLoadProgressBar : ProgressWindow
    {
        public MyLoadProgressBar()
            : base(string.Empty, 0, 100, 0)
        {
        }

        public long MinValue
        {
            get { return Minimum; }
            set { Minimum = value; }
        }

        public long MaxValue
        {
            get { return Maximum; }
            set { Maximum = value; }
        }

        public long CurrentValue
        {
            get { return Current; }
            set { Current = value; }
        }

        public string ContextTitle
        {
            set
            {
                ThreadContext.BeginInvokeOnCheck(() => Title = value, this);
                Message = value;
            }
        }

        /// <summary>
        /// Modal on the UI thread; from another thread the dialog is opened there without waiting.
        /// </summary>
        public new void ShowDialog()
        {
            if (Dispatcher.CheckAccess())
            {
                MessageDialog.SetOwner(this, Owner);
                base.ShowDialog();
            }
            else
            {
                Dispatcher.BeginInvoke(new Action(ShowDialog));
            }
        }

        public void Colse()
        {
            CloseWindow();
        }
    }
}
