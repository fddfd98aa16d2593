/*
 * Shows the result view after a successful trial application, and SetValue picks the mode. For any
 * value other than true, it shows the new-customer title and starts a one-second timer whose
 * handler counts down on the complete button and then closes the host window. For true, it shows
 * the returning-customer title and a plain complete label. Clicking the button closes the host
 * window at any time.
 */
using Jw.Login.V4.Interface;
using Jw.Common;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using Pro.Common;
using System.Timers;

namespace Pro.BidSogou.Client.Controls.ApplyForATrial
{
    /// <summary>
    /// ApplySuccess.xaml 的交互逻辑
    /// </summary>
    public partial class ApplySuccess : UserControl, IView<EApplyView>
    {
        Timer timerApplySuccessFresh = new Timer(1000);//申请成功后刷新页面

        string applysuccessFresh = "开始体验({0})";

        
        /// <summary>
        /// Countdown start value. Ticks one second apart show 2, then 1, then 0 on the button, and
        /// the window close is dispatched on the third tick, when the value has reached 0.
        /// </summary>
        int applysuccessnum = 2;
        
        public ApplySuccess()
        {
            InitializeComponent();
        }

        /// <summary>
        /// System.Timers.Timer raises this on a pool thread, so every UI change is marshalled
        /// through the Dispatcher.
        /// </summary>
        void timerApplySuccessFresh_Elapsed(object sender, ElapsedEventArgs e)
        {
            if (applysuccessnum <= 0)
            {
                this.timerApplySuccessFresh.Stop();
                this.timerApplySuccessFresh.Close();
                this.Dispatcher.Invoke(new Action(() =>
                {
                    Window.GetWindow(this).Close();
                }));
            }
            this.Dispatcher.Invoke(new Action(() =>
            {
                Button_Complete.Content = string.Format(applysuccessFresh, applysuccessnum);//申请成功统一倒计时

            }));
            applysuccessnum--;

        }

        private void Button_Complete_Click(object sender, RoutedEventArgs e)
        {

            this.Dispatcher.Invoke(new Action(() =>
            {
                Window.GetWindow(this).Close();

            }));
        }

        public event Action<EApplyView, object> MoveNextEvent;

        public bool CanBack { get; set; }
        public void SetValue(object data)
        {
            // A non-bool value and false are both treated as a new customer.
            if (!(data is bool) || !(bool)data)
            {
                TextBlock_AppState_Title.Text = "申请成功（新顾客）";
                timerApplySuccessFresh.Elapsed+=timerApplySuccessFresh_Elapsed;
                timerApplySuccessFresh.Start();
                
            }
            else
            {
                TextBlock_AppState_Title.Text = "申请成功（老顾客）";
                Button_Complete.Content = "完成";
            }
        }
    }
}
