using System.Windows;
using System.Windows.Controls;

namespace MelriRio.Component
{
    /// <summary>
    /// A progress bar for work of unknown length at first: Star runs it as busy until a value
    /// arrives, then it shows the value; Stop ends it full.
    /// </summary>
    public class PzProgressBar : ProgressBar
    {
        private bool running;

        public void Star()
        {
            running = true;
            Visibility = Visibility.Visible;
            IsIndeterminate = Value <= Minimum;
        }

        public void Stop()
        {
            running = false;
            IsIndeterminate = false;
            Value = Maximum;
        }

        protected override void OnValueChanged(double oldValue, double newValue)
        {
            base.OnValueChanged(oldValue, newValue);
            if (running && newValue > Minimum)
            {
                IsIndeterminate = false;
            }
        }
    }
}
