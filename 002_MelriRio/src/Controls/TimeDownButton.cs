using System;
using System.Windows.Controls;
using System.Windows.Threading;

namespace MelriRio.Controls
{
    /// <summary>
    /// A "send code" button: Start disables it for a countdown of Seconds, showing what is left;
    /// Suspend disables it while a request runs; Stop gives it back at once.
    /// </summary>
    public class TimeDownButton : Button
    {
        private readonly DispatcherTimer timer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(1) };
        private object text;
        private int left;

        public TimeDownButton()
        {
            Seconds = 60;
            timer.Tick += (s, e) =>
            {
                left--;
                if (left <= 0)
                {
                    Stop();
                    return;
                }
                Content = "重新获取(" + left + ")";
            };
        }

        public int Seconds { get; set; }

        public void Start()
        {
            Remember();
            left = Seconds;
            IsEnabled = false;
            Content = "重新获取(" + left + ")";
            timer.Start();
        }

        public void Suspend()
        {
            Remember();
            IsEnabled = false;
        }

        public void Stop()
        {
            timer.Stop();
            if (text != null)
            {
                Content = text;
                text = null;
            }
            IsEnabled = true;
        }

        private void Remember()
        {
            if (text == null)
            {
                text = Content;
            }
        }
    }
}
