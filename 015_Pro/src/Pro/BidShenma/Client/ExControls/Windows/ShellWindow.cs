using Pro.Common.ExControls.Windows;
namespace Pro.BidShenma.Client.ExControls.Windows
{
    using Pro.BidShenma.Client.Common;
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    /// <summary>
    /// 公共类 自定义window
    /// </summary>
    public class ShellWindow : CommonWindow
    {
        /// <summary>
        ///  主体图层.
        /// </summary>
        private Grid gridMain;

        /// <summary>
        /// Initializes a new instance of the <see cref="ShellWindow" /> class.
        /// 构造函数
        /// </summary>
        public ShellWindow()
        {
        }

        /// <summary>
        /// Initializes static members of the <see cref="ShellWindow" /> class.
        /// </summary>
        static ShellWindow()
        {
            // 桥接样式
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ShellWindow), new FrameworkPropertyMetadata(typeof(ShellWindow)));
        }

        /// <summary>
        /// 为窗口注册一个命令绑定
        /// </summary>
        public void RegeditCommond()
        {
            // The title-bar SystemCommands do nothing until this runs, so the owner must call it.
            // Restore reuses MaxBtnCanExecuteHander, so maximize and restore are enabled or
            // disabled together.
            this.CommandBindings.Add(new CommandBinding(SystemCommands.CloseWindowCommand, this.CloseWindowCommandHander));
            this.CommandBindings.Add(new CommandBinding(SystemCommands.MaximizeWindowCommand, this.MaximizeWindowCommandHander, this.MaxBtnCanExecuteHander));
            this.CommandBindings.Add(new CommandBinding(SystemCommands.MinimizeWindowCommand, this.MinimizeWindowCommandHander, this.MinBtnCanExecuteHander));
            this.CommandBindings.Add(new CommandBinding(SystemCommands.RestoreWindowCommand, this.RestoreWindowCommandHander, this.MaxBtnCanExecuteHander));
        }

        /// <summary>
        /// Determines whether [is show resize grip can execute] [the specified sender].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="CanExecuteRoutedEventArgs" /> instance containing the event data.</param>
        private void MinBtnCanExecuteHander(object sender, CanExecuteRoutedEventArgs e)
        {
            // Minimize stays available in every mode except NoResize, including CanMinimize.
            e.CanExecute = this.ResizeMode != System.Windows.ResizeMode.NoResize;
        }

        /// <summary>
        /// Closes the window handler.
        /// </summary>
        /// <param name="s">The s.</param>
        /// <param name="e">The e.</param>
        private void CloseWindowCommandHander(object s, ExecutedRoutedEventArgs e)
        {
            // This goes through the system close command rather than calling Close directly.
            SystemCommands.CloseWindow(this);
        }

        /// <summary>
        /// Maximizes the window handler.
        /// </summary>
        /// <param name="s">The s.</param>
        /// <param name="e">The e.</param>
        private void MaximizeWindowCommandHander(object s, ExecutedRoutedEventArgs e)
        {
            SystemCommands.MaximizeWindow(this);
        }
        /// <summary>
        /// Minimizes the window handler.
        /// </summary>
        /// <param name="s">The s.</param>
        /// <param name="e">The e.</param>
        private void MinimizeWindowCommandHander(object s, ExecutedRoutedEventArgs e)
        {
            SystemCommands.MinimizeWindow(this);
        }
        /// <summary>
        /// Restores the window handler.
        /// </summary>
        /// <param name="s">The s.</param>
        /// <param name="e">The e.</param>
        private void RestoreWindowCommandHander(object s, ExecutedRoutedEventArgs e)
        {
            SystemCommands.RestoreWindow(this);
        }

        /// <summary>
        /// 设置iscanexcute
        /// Sets the is can execute.
        /// </summary>
        /// <param name="s">The s.</param>
        /// <param name="e">The <see cref="CanExecuteRoutedEventArgs" /> instance containing the event data.</param>
        private void MaxBtnCanExecuteHander(object s, CanExecuteRoutedEventArgs e)
        {
            // Only the two resizable modes allow maximize or restore. CanMinimize and NoResize
            // disable both.
            e.CanExecute = this.ResizeMode == System.Windows.ResizeMode.CanResize || this.ResizeMode == System.Windows.ResizeMode.CanResizeWithGrip;
        }

        /// <summary>
        /// Null until OnApplyTemplate has run. Also null when the template has no part named
        /// "gridMain".
        /// </summary>
        public override Grid WindowLayer
        {
            get
            {
                return gridMain;
            }
        }

        /// <summary>
        /// When overridden in a derived class, is invoked whenever application code or internal processes (such as a rebuilding layout pass) call <see cref="M:System.Windows.Controls.Control.ApplyTemplate" />. In simplest terms, this means the method is called just before a UI element displays in an application. For more information, see Remarks.
        /// </summary>
        public override void OnApplyTemplate()
        {
            // The base class processes the template before the grid part is looked up.
            base.OnApplyTemplate();

            try
            {
                // A missing part gives null, and the cast of null succeeds. A part of another type
                // throws InvalidCastException.
                gridMain = (Grid)base.GetTemplateChild("gridMain");
            }
            catch (Exception ex)
            {
                // The error is logged and swallowed, so a bad template does not stop the window
                // from showing.
                BidShenmaClientLog.Controls.Print.Error(ex);
            }

        }

        /// <summary>
        /// Shows a popup's content in a popup window over the owner and waits until it closes.
        /// </summary>
        public static bool? PopupShowDialog(string title, Pro.BidShenma.Client.Controls.UserControlPopup content, Window owner)
        {
            var window = new Jw.Control.JwWindowPopup { Title = title, Content = content, Owner = owner };
            content.Initialize(window);
            return window.ShowDialog();
        }
    }
}
