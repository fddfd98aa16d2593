using System.Windows;

namespace Pro.BidShenma.Client.ExControls.Windows
{
    /// <summary>
    /// 神马竞价客户端的对话窗口：不占任务栏，大小随内容，显示在打开它的窗口之上。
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
