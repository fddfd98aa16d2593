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
    }
}
