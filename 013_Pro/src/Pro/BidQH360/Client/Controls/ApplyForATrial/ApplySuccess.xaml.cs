/*
 * Shows the outcome of a trial application and closes its hosting window, either when the user
 * clicks the button or after a countdown. SetValue picks the mode: true means the application
 * already existed and only a confirm button is shown. Any other value starts a one-second
 * System.Timers.Timer whose ticks update the button text and close the window once the counter
 * reaches zero.
 */
using Jw.Common;
using Jw.Login.V4.Interface;
using Pro.BidQH360.Client.Common;
using System;
using System.Timers;
using System.Windows;
using System.Windows.Controls;

namespace Pro.BidQH360.Client.Controls.ApplyForATrial
{
    /// <summary>
    /// ApplySuccess.xaml 的交互逻辑
    /// </summary>
    public partial class ApplySuccess : UserControl, IView<EApplyView>
    {
        /// <summary>
        /// 时间最大跳转
        /// </summary>
        private System.Timers.Timer timer = new Timer(1000);

        /// <summary>
        /// 重置格式
        /// </summary>
        private string REMRESETFORMAT = "完成({0}s)";

        /// <summary>
        /// 时间
        /// </summary>
        private int time = 2;

        public event Action<EApplyView, object> MoveNextEvent;

        /// <summary>
        /// 是否能返回
        /// </summary>
        public bool CanBack { get; set; }

        /// <summary>
        /// 构造
        /// </summary>
        public ApplySuccess()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 时间事件
        /// </summary>
        private void timer_Elapsed(object a, ElapsedEventArgs b)
        {
            // With time starting at 2, the button reads 完成(2s) after one second and 完成(1s) after
            // two seconds. On the third tick time is 0, so the timer stops and the window closes;
            // the code below still writes 完成(0s) and decrements time to -1.
            if (time <= 0)
            {
                timer.Stop();
                timer.Close();
                // Elapsed is raised off the UI thread, so all window and control access goes
                // through Dispatcher.Invoke.
                this.Dispatcher.Invoke(new Action(() =>
                {
                    Window.GetWindow(this).Close();
                }));
            }
            this.Dispatcher.Invoke(new Action(() =>
            {
                Button_Complete.Content = string.Format(REMRESETFORMAT, time);
            }));
            time--;
        }

        /// <summary>
        /// 完成按钮事件
        /// </summary>
        private void Button_Complete_Click(object a, RoutedEventArgs b)
        {
            // Closes the hosting window at once, whether or not the countdown is running.
            this.Dispatcher.Invoke(new Action(() =>
            {
                Window.GetWindow(this).Close();
            }));
        }

        /// <summary>
        /// 设置关联值
        /// </summary>
        public void SetValue(object data)
        {
            // A non-bool value or false starts the countdown. Only true, as sent by ApplyPage for
            // code 901004, shows the already-exists title without a timer.
            if (!(data is bool isExit) || !isExit)
            {
                TextBlock_AppState_Title.Text = "试用申请成功";
                timer.Elapsed += new ElapsedEventHandler(timer_Elapsed);
                timer.Start();
            }
            else
            {
                TextBlock_AppState_Title.Text = "试用申请已存在";
                Button_Complete.Content = "确认";
            }
        }
    }
}
