using System.Windows;

namespace Pro.PlatformSogou.Windows
{
    /// <summary>
    /// 登录用的弹出窗口：无任务栏按钮，按需居中于所有者窗口。
    /// </summary>
    public class PopupWindow : Window
    {
        public PopupWindow()
        {
            ShowInTaskbar = false;
            ResizeMode = ResizeMode.NoResize;
            SizeToContent = SizeToContent.WidthAndHeight;
        }

        /// <summary>
        /// 模态显示；centerOwner 为真时居中于所有者窗口（没有所有者时居中于屏幕）。
        /// </summary>
        public bool? ShowDialog(bool centerOwner)
        {
            if (centerOwner)
                WindowStartupLocation = Owner != null && Owner != this ? WindowStartupLocation.CenterOwner : WindowStartupLocation.CenterScreen;
            return ShowDialog();
        }
    }
}
