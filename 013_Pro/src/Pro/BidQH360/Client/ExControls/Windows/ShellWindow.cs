/*
 * A WPF window on top of CommonWindow that uses its own default style and exposes the
 * PART_WindowLayer grid from its template. RegeditCommond wires the system close, maximize,
 * minimize and restore commands to SystemCommands calls. Their can-execute checks follow
 * ResizeMode, and the commands stay unbound until RegeditCommond is called.
 */
namespace Pro.BidQH360.Client.ExControls.Windows {
    using Pro.BidQH360.Client.Common;
    using Pro.BidQH360.Common;
    using Pro.Common.ExControls;
    using Pro.Common.ExControls.Windows;
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    public class ShellWindow : CommonWindow {
        private Grid windowLayer;

        /// <summary>
        /// Makes template lookup use ShellWindow's own style key instead of the base type's, so the
        /// theme must supply a style for ShellWindow.
        /// </summary>
        static ShellWindow() {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ShellWindow), new FrameworkPropertyMetadata(typeof(ShellWindow)));
        }

        public void RegeditCommond() {
            base.CommandBindings.Add(new CommandBinding(SystemCommands.CloseWindowCommand, new ExecutedRoutedEventHandler(this.OnCloseWindow)));
            base.CommandBindings.Add(new CommandBinding(SystemCommands.MaximizeWindowCommand, new ExecutedRoutedEventHandler(this.OnMaximizeWindow), new CanExecuteRoutedEventHandler(this.CanResizeWindow)));
            base.CommandBindings.Add(new CommandBinding(SystemCommands.MinimizeWindowCommand, new ExecutedRoutedEventHandler(this.OnMinimizeWindow), new CanExecuteRoutedEventHandler(this.CanMinimizeWindow)));
            base.CommandBindings.Add(new CommandBinding(SystemCommands.RestoreWindowCommand, new ExecutedRoutedEventHandler(this.OnRestoreWindow), new CanExecuteRoutedEventHandler(this.CanResizeWindow)));
        }

        /// <summary>
        /// Minimizing is allowed in every mode except NoResize, so a CanMinimize window can still
        /// minimize.
        /// </summary>
        private void CanMinimizeWindow(object sender, CanExecuteRoutedEventArgs e) {
            e.CanExecute = ((base.ResizeMode != ResizeMode.NoResize));
        }

        private void OnCloseWindow(object sender, ExecutedRoutedEventArgs e) {
            SystemCommands.CloseWindow(this);
        }

        private void OnMaximizeWindow(object sender, ExecutedRoutedEventArgs e) {
            SystemCommands.MaximizeWindow(this);
        }

        private void OnMinimizeWindow(object sender, ExecutedRoutedEventArgs e) {
            SystemCommands.MinimizeWindow(this);
        }

        private void OnRestoreWindow(object sender, ExecutedRoutedEventArgs e) {
            SystemCommands.RestoreWindow(this);
        }

        /// <summary>
        /// Maximize and restore are enabled only for CanResize and CanResizeWithGrip. CanMinimize
        /// and NoResize disable both.
        /// </summary>
        private void CanResizeWindow(object sender, CanExecuteRoutedEventArgs e) {
            e.CanExecute = ((base.ResizeMode == ResizeMode.CanResize) || (base.ResizeMode == ResizeMode.CanResizeWithGrip));
        }

        public override Grid WindowLayer {
            get {
                return this.windowLayer;
            }
        }

        /// <summary>
        /// A missing part makes GetTemplateChild return null, and the cast passes that null
        /// through, so WindowLayer returns null. A part that is not a Grid throws
        /// InvalidCastException, which is logged while windowLayer stays unchanged.
        /// </summary>
        public override void OnApplyTemplate() {
            base.OnApplyTemplate();
            try {
                this.windowLayer = (Grid) base.GetTemplateChild("PART_WindowLayer");
            }
            catch (Exception exception) {
                Pro.BidQH360.Client.Common.BidQH360ClientLog.Controls.Print.Error(exception);
            }
        }
    }
}
