/*
 * Turns clicks on its submit and return buttons into its own Event_Login and Event_Return events,
 * so a host page listens to this control rather than to its inner buttons. The constructor builds
 * the XAML tree and then attaches both button handlers. Each handler re-raises its event with this
 * control as sender and a fresh RoutedEventArgs, not the button's own arguments.
 */
using System.Windows;
using System.Windows.Controls;

namespace Pro.Launcher.Controls
{
    /// <summary>
    /// SelectIdentity.xaml 的交互逻辑
    /// </summary>
    public partial class SelectIdentity : UserControl
    {
        #region 定义事件
        /// <summary>
        /// 事件：登录事件
        /// </summary>
        public event RoutedEventHandler Event_Login;
        /// <summary>
        /// 事件：返回事件
        /// </summary>
        public event RoutedEventHandler Event_Return;
        #endregion

        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public SelectIdentity()
        {
            //初始化控件
            this.InitializeComponent();

            //添加事件的处理
            this.Button_Submit.Click += new RoutedEventHandler(Button_Submit_Click);
            // Wiring must come after InitializeComponent, because Button_Submit and Button_Return
            // are created by that call.
            this.Button_Return.Click += new RoutedEventHandler(Button_Return_Click);
        }
        #endregion

        #region 事件处理
        /// <summary>
        /// [事件]：返回事件处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void Button_Return_Click(object sender, RoutedEventArgs e)
        {
            //触发返回事件
            if (this.Event_Return != null)
            {
                // The null check means a click with no subscriber does nothing; subscribers
                // receive this control as sender, and the new RoutedEventArgs has no RoutedEvent
                // set.
                this.Event_Return(this, new RoutedEventArgs());
            }

            return;
        }

        /// <summary>
        /// [事件]：登录按钮的处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void Button_Submit_Click(object sender, RoutedEventArgs e)
        {
            //触发登录事件
            if (this.Event_Login != null)
            {
                // Same pattern as the return button: only an attached Event_Login handler sees the
                // submit click.
                this.Event_Login(this, new RoutedEventArgs());
            }

            return;
        }
        #endregion

    }
}
