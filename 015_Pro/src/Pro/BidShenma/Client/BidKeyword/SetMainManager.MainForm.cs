using System.Windows;

namespace Pro.BidShenma.Client.BidKeyword
{
    public static partial class SetMainManager
    {
        private static Window mainForm;

        /// <summary>
        /// 主窗体：承载关键词竞价页的窗口（页面载入时设置；未设置时为应用程序的主窗口）。弹出窗口以它为所有者。
        /// </summary>
        public static Window MainForm
        {
            get { return mainForm ?? Application.Current?.MainWindow; }
            set { mainForm = value; }
        }

        /// <summary>显示主窗体。</summary>
        public static void ShowPopupWindow()
        {
            Window w = MainForm;
            if (w == null) return;
            w.Dispatcher.Invoke(() =>
            {
                if (w.WindowState == WindowState.Minimized) w.WindowState = WindowState.Normal;
                w.Show();
                w.Activate();
            });
        }

        /// <summary>隐藏主窗体。</summary>
        public static void HidePopupWindow()
        {
            Window w = MainForm;
            w?.Dispatcher.Invoke(() => w.Hide());
        }
    }
}
