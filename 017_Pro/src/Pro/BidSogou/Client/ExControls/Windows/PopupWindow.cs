using System.Windows;

namespace Pro.BidSogou.Client.ExControls.Windows
{
    /// <summary>
    /// 搜狗竞价客户端的对话窗口：不占任务栏，大小随内容，显示在打开它的窗口之上。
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

    /// <summary>
    /// 客户端的消息框：交给 MelriRio 的消息框显示。
    /// </summary>
    public static class MessageDialog
    {
        public static MessageBoxResult Show(string text)
        {
            return MelriRio.MessageDialog.Show(text);
        }

        public static MessageBoxResult Show(string text, string caption)
        {
            return MelriRio.MessageDialog.Show(text, caption);
        }

        public static MessageBoxResult Show(string text, string caption, MessageBoxButton button)
        {
            return MelriRio.MessageDialog.Show(text, caption, button);
        }

        public static MessageBoxResult Show(Window owner, string text)
        {
            return MelriRio.MessageDialog.Show(owner, text);
        }

        public static MessageBoxResult Show(Window owner, string text, string caption, MessageBoxButton button)
        {
            return MelriRio.MessageDialog.Show(owner, text, caption, button);
        }
    }
}
