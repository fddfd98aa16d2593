using System.Windows;

namespace Pro.BidQH360.Client.ExControls.Windows
{
    /// <summary>
    /// The 360 bid client's dialog window: no taskbar button, sized to its content, shown over the
    /// window that opens it.
    /// </summary>
    public class PopupWindow : Window
    {
        public PopupWindow()
        {
            ShowInTaskbar = false;
            ResizeMode = ResizeMode.NoResize;
            SizeToContent = SizeToContent.WidthAndHeight;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
        }
    }
}
