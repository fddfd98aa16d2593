/*
 * Main control of the check-up view: it forwards Start and Cancel clicks as Event_StartPhysical
 * and Event_StopPhysical, hosts a caller-supplied element in its central container, and shows
 * progress on one progress bar. PhysicalState switches the bar between indeterminate and still.
 * PhysicalLevel chooses the bar's background colour and only moves upward until
 * ClearPhysicalResult resets it to Default together with the header and description texts.
 * SetUIElement and the PhysicalTypeList setter marshal through the Dispatcher, while the other
 * setters touch controls directly and so need the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Microsoft.Win32;
using Pro.GallaLor.Common;
using Pro.ProjectInterfaces;
using Pro.GallaLor.MyEnum;

namespace Pro.GallaLor.Control.Manager
{
    /// <summary>
    /// 体检中心主控件
    /// </summary>
    public partial class Physical : UserControl
    {
        /// <summary>
        /// 控件是否能够可视区域
        /// </summary>
        private Visibility _cancelVisibility;


        public Physical()
        {
            // The half-transparent green set next is replaced by one of RefreshLevel's opaque
            // colours once a level is raised or cleared.
            InitializeComponent();

            //初始化进度条颜色
            ProgressBar_PhysicalMain.Background = new SolidColorBrush(Color.FromArgb(128, 66, 180, 73));

            //开始体检
            this.Button_Start.Click += new RoutedEventHandler(Button_Start_Click);
            //取消体检
            this.Button_CancelPhysical.Click += new RoutedEventHandler(Button_CancelPhysical_Click);
        }

        void Button_CancelPhysical_Click(object sender, RoutedEventArgs e)
        {
            // The check covers the case with no subscriber; the click's sender and args are passed
            // on unchanged.
            if (Event_StopPhysical != null)
            {
                Event_StopPhysical(sender, e);
            }
        }

        /// <summary>
        /// Setting also shows or hides the cancel button; the getter returns the stored value, not
        /// the button's current visibility.
        /// </summary>
        public Visibility CancelVisibility
        {
            get { return _cancelVisibility; }
            set
            {
                _cancelVisibility = value;
                this.Button_CancelPhysical.Visibility = value;
            }
        }

        void Button_Start_Click(object sender, RoutedEventArgs e)
        {
            if (Event_StartPhysical != null)
            {
                Event_StartPhysical(sender, e);
            }
        }

        /// <summary>
        /// 请求进行体检
        /// </summary>
        public event RoutedEventHandler Event_StartPhysical;

        /// <summary>
        /// 请求停止体检
        /// </summary>
        public event RoutedEventHandler Event_StopPhysical;

        /// <summary>
        /// 请求暂停体检
        /// </summary>
        public event RoutedEventHandler Event_PausePhysical;

        /// <summary>
        /// 设置中间内容框
        /// </summary>
        /// <param name="control"></param>
        public void SetUIElement(UIElement control)
        {
            // Queued on the UI thread so it can be called from any thread; the new element
            // replaces whatever Grid_Container held.
            this.Dispatcher.BeginInvoke(new Action(
                delegate
                {
                    Grid_Container.Content = control;
                }
                ));
        }

        #region 体检账户类型
        /// <summary>
        /// 设置体检类型
        /// </summary>
        public List<PhysicalType> PhysicalTypeList
        {
            get
            {
                return _physicalTypelist;
            }
            set
            {
                // Only the list is stored; the queued update sets the header to the default title
                // whatever the list contains.
                _physicalTypelist = value;

                //首次加载界面默认数据
                this.Dispatcher.BeginInvoke(new Action(
                  delegate
                  {
                      string newValue = "账户体检";
                      PhysicalHeaderText = newValue;
                  }
                  ));
            }
        }

        /// <summary>
        /// 设置账户体检的描述
        /// </summary>
        public string PhysicalDescText
        {
            get
            {
                return TextBlock_PhysicalDescText.Text;
            }
            set
            {
                TextBlock_PhysicalDescText.Text = value;
            }
        }
        #endregion

        #region 体检状态
        /// <summary>
        /// 设置体检状态
        /// </summary>
        public PhyState PhysicalState
        {
            get
            {
                return _physicalState;
            }
            set
            {
                // Every set, even to the same state, runs RefreshState again.
                _physicalState = value;

                //更新状态
                RefreshState();
            }
        }

        public PhyLevel PhysicalLevel
        {
            get
            {
                return _physicalLevel;
            }
            set
            {
                //只能向上变换颜色
                if ((int)_physicalLevel < (int)value)
                {
                    _physicalLevel = value;

                    RefreshLevel();
                }
            }
        }

        public void ClearPhysicalResult()
        {
            // Writes the field directly to get past the upward-only rule in the PhysicalLevel
            // setter, then repaints.
            _physicalLevel = PhyLevel.Default;
            RefreshLevel();

            this.PhysicalHeaderText = "账户体检";
            this.PhysicalDescText = "经常体检，有助于及时发现账户中存在的问题";
        }
        #endregion

        private List<PhysicalType> _physicalTypelist;
        private PhyState _physicalState;
        private PhyLevel _physicalLevel;

        /// <summary>
        /// 根据等级更新进度条背景
        /// </summary>
        private void RefreshLevel()
        {
            // A level outside these five cases leaves the current background unchanged.
            switch (this._physicalLevel)
            {
                case PhyLevel.Default:
                    //如果是默认颜色
                    ProgressBar_PhysicalMain.Background = new SolidColorBrush(Color.FromArgb(255, 145, 217, 164));
                    break;
                case PhyLevel.Right:
                    //如果是显示通过的颜色
                    ProgressBar_PhysicalMain.Background = new SolidColorBrush(Color.FromArgb(255, 66, 180, 73));
                    break;
                case PhyLevel.Tip:
                    //如果是提示的颜色
                    ProgressBar_PhysicalMain.Background = new SolidColorBrush(Color.FromArgb(255, 75, 193, 225));
                    break;

                case PhyLevel.Warning:
                    //如果是警告的颜色
                    ProgressBar_PhysicalMain.Background = new SolidColorBrush(Color.FromArgb(255, 255, 108, 0));
                    break;

                case PhyLevel.Error:
                    //如果是错误的颜色
                    ProgressBar_PhysicalMain.Background = new SolidColorBrush(Color.FromArgb(255, 232, 80, 62));
                    break;
            }
        }

        /// <summary>
        /// 根据状态更新进度条
        /// </summary>
        private void RefreshState()
        {
            // A state not listed here leaves the bar's mode as it is.
            switch (this._physicalState)
            {
                case PhyState.Complete:
                    //体检完毕状态
                    ProgressBar_PhysicalMain.IsIndeterminate = false;
                    break;
                case PhyState.Loading:
                case PhyState.PhyIng:
                    //如果是体检进行中或即将体检进行中的状态
                    ProgressBar_PhysicalMain.IsIndeterminate = true;
                    break;
                case PhyState.Hide:
                case PhyState.Ready:
                    ProgressBar_PhysicalMain.IsIndeterminate = false;
                    break;
            }
        }

        /// <summary>
        /// 设置标题文本
        /// </summary>
        public string PhysicalHeaderText
        {
            get
            {
                return TextBlock_PhysicalHeader.Text;

            }
            set
            {
                TextBlock_PhysicalHeader.Text = value;
            }
        }

        /// <summary>
        /// 设置标题背景
        /// </summary>
        public Brush PhysicalHeaderBackground
        {
            get
            {
                return ProgressBar_PhysicalMain.Background;
            }
            set
            {
                // Shares the progress bar's Background with RefreshLevel, so the next level change
                // or clear overwrites a brush set here.
                ProgressBar_PhysicalMain.Background = value;
            }
        }
    }
}
