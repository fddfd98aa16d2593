/*
 * A WPF window base that binds the system title-bar commands (close, maximize, minimize, restore)
 * to the SystemCommands helpers. The maximize, restore and minimize commands are enabled according
 * to ResizeMode. After the template is applied, the window exposes the template's element named
 * "WindowLayerGrid" through WindowLayer.
 */
#region

using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Pro.BidSogou.Client.ExControls.Log;
using Pro.Common.ExControls.Windows;

#endregion

namespace Pro.BidSogou.Client.ExControls.Windows
{
    /// <summary>
    /// ProWindow 的自定义
    /// </summary>
    public class ProWindow : CommonWindow
    {
        private Grid _windowLayerGrid;
        public ProWindow()
        {
            // Setting this makes WPF look up the theme style keyed on ProWindow, which supplies
            // the template that OnApplyTemplate searches.
            DefaultStyleKey = typeof (ProWindow);
            CommandBindings.Add(new CommandBinding(SystemCommands.CloseWindowCommand,
                                                   CloseWindow));
            CommandBindings.Add(new CommandBinding(SystemCommands.MaximizeWindowCommand,
                                                   MaxWindow, CanResize));
            CommandBindings.Add(new CommandBinding(SystemCommands.MinimizeWindowCommand,
                                                   MinWindow, CanMinimize));
            CommandBindings.Add(new CommandBinding(SystemCommands.RestoreWindowCommand,
                                                   RestoreWindow, CanResize));
        }

        /// <summary>
        /// Minimizing is blocked only for NoResize. CanMinimize, CanResize and CanResizeWithGrip
        /// all allow it.
        /// </summary>
        private void CanMinimize(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = ResizeMode != ResizeMode.NoResize;
        }

        private void CloseWindow(object target, ExecutedRoutedEventArgs e)
        {
            SystemCommands.CloseWindow(this);
        }

        private void MaxWindow(object target, ExecutedRoutedEventArgs e)
        {
            SystemCommands.MaximizeWindow(this);
        }

        private void MinWindow(object target, ExecutedRoutedEventArgs e)
        {
            SystemCommands.MinimizeWindow(this);
        }

        private void RestoreWindow(object target, ExecutedRoutedEventArgs e)
        {
            SystemCommands.RestoreWindow(this);
        }

        /// <summary>
        /// Under CanMinimize this returns false, so maximize and restore are disabled while
        /// minimize stays enabled.
        /// </summary>
        private void CanResize(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = ResizeMode == ResizeMode.CanResize || ResizeMode == ResizeMode.CanResizeWithGrip;
        }

        /// <summary>
        /// Returns null until OnApplyTemplate has run, or when the template has no element by that
        /// name.
        /// </summary>
        public override Grid WindowLayer
        {
            get { return _windowLayerGrid; }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            try
            {
                // GetTemplateChild returns null for a missing part, and casting that null
                // succeeds. Only an element that is not a Grid throws here, and it is logged,
                // leaving the field null.
                _windowLayerGrid = (Grid) GetTemplateChild("WindowLayerGrid");
            }
            catch (Exception ex)
            {
                ExLog.Log.Print.Error(ex);
            }
        }
    }
}
