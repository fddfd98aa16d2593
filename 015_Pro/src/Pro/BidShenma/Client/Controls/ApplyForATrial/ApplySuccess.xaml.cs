/*
 * Final screen of the trial flow. SetValue either shows an existing-account title and waits for
 * the user to press the button, or shows success and starts a one-second countdown that writes the
 * remaining seconds onto the button and then closes the host window. The timer fires on a worker
 * thread, so every UI change is marshalled through Dispatcher.Invoke.
 */
using System;
using System.Timers;
using System.Windows;
using System.Windows.Controls;

namespace Pro.BidShenma.Client.Controls.ApplyForATrial
{
    using Jw.Common;

    public partial class ApplySuccess : UserControl, Jw.Login.V4.Interface.IView<EApplyView>
    {
        /// <summary>
        /// Fires every 1000 ms once SetValue starts it.
        /// </summary>
        Timer myTimer = new Timer(1000);
        String text;
        /// <summary>
        /// Starting from 2, ticks one and two show "(2)" and "(1)", and the third tick finds 0,
        /// stops the timer and closes the window, about three seconds after start.
        /// </summary>
        int showTime = 2;

        public ApplySuccess()
        {
            this.InitializeComponent();
            text = "关闭界面（{0}）";
        }

        private void myTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            if (showTime <= 0)
            {
                myTimer.Stop();
                myTimer.Close();
                this.Dispatcher.Invoke(CloseUI);
            }

            this.Dispatcher.Invoke(SetCountTime);
            showTime--;
        }

        /// <summary>
        /// Closes the window immediately, whether or not the countdown is running.
        /// </summary>
        private void Button_Complete_Click(object sender, RoutedEventArgs e) => this.Dispatcher.Invoke(CloseClick);

        public void SetValue(object data)
        {
            if (data is bool isHave && isHave)//表示账号已经存在
            {
                TextBlock_AppState_Title.Text = @"账号已存在";
                Button_Complete.Content = @"关闭弹出框";
                return;
            }
            TextBlock_AppState_Title.Text = @"申请成功";
            // The timer is started only on the success path; the existing-account path leaves
            // closing to the button.
            myTimer.Elapsed += new ElapsedEventHandler(myTimer_Elapsed);
            myTimer.Start();
        }

        public bool CanBack { get; set; }

        public event Action<EApplyView, object> MoveNextEvent;

        private void CloseUI() => Window.GetWindow(this).Close();

        /// <summary>
        /// text holds a {0} placeholder that string.Format fills with the seconds left.
        /// </summary>
        private void SetCountTime() => Button_Complete.Content = string.Format(text, showTime);

        private void CloseClick() => Window.GetWindow(this).Close();
    }
}
