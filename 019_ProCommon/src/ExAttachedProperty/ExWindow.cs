using System.Windows;
using Pro.Common.ExControls.Windows;

namespace Pro.Common.ExAttachedProperty
{
    /// <summary>
    /// IsBackground marks a window as standing behind a dialog: a <see cref="CommonWindow"/> then shows its
    /// WindowLayer over its content, any other window is dimmed.
    /// </summary>
    public static class ExWindow
    {
        private const double BackgroundOpacity = 0.6;

        public static readonly DependencyProperty IsBackgroundProperty = DependencyProperty.RegisterAttached(
            "IsBackground", typeof(bool), typeof(ExWindow), new PropertyMetadata(false, OnIsBackgroundChanged));

        public static bool GetIsBackground(Window window)
        {
            return (bool)window.GetValue(IsBackgroundProperty);
        }

        public static void SetIsBackground(Window window, bool value)
        {
            window.SetValue(IsBackgroundProperty, value);
        }

        private static void OnIsBackgroundChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var isBackground = (bool)e.NewValue;
            if (d is CommonWindow { WindowLayer: { } layer })
            {
                layer.Visibility = isBackground ? Visibility.Visible : Visibility.Collapsed;
            }
            else if (d is Window window)
            {
                window.Opacity = isBackground ? BackgroundOpacity : 1;
            }
        }
    }
}
