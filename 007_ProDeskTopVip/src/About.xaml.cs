/*
 * Shows the about dialog. The constructor wires four buttons to handlers, and each handler opens a
 * web page with the system's default handler. It also puts the executing assembly's version into
 * the window title. The online help address is built from a user setting, while the other three
 * pages are fixed or come from a shared config constant.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Windows;
namespace Pro.DeskTopVip
{
    /// <summary>
    /// 关于窗口
    /// </summary>
    public partial class About : Pro.ProjectInterfaces.FixedWindow
    {
        public About()
        {
            this.InitializeComponent();
            this.Button_Online.Click += new RoutedEventHandler(this.Button_Online_Click);
            this.Button_SinaBlog.Click += new RoutedEventHandler(this.Button_SinaBlog_Click);
            this.Button_TecentBlog.Click += new RoutedEventHandler(this.Button_TecentBlog_Click);
            this.Button_Web.Click += new RoutedEventHandler(this.Button_Web_Click);
            base.Title = string.Format("关于  v{0}", Assembly.GetExecutingAssembly().GetName().Version);
        }
        /// <summary>
        /// 访问官方网站
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_Web_Click(object sender, RoutedEventArgs e)
        {
            // UseShellExecute must be true for a URL to open in the default browser; with it
            // false, Process.Start would try to run the URL as an executable and fail.
            Process.Start(new ProcessStartInfo(Pro.Common.ProSystemConfig.MiredorWebUrl) { UseShellExecute = true });
        }
        /// <summary>
        /// 访问腾讯微博
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_TecentBlog_Click(object sender, RoutedEventArgs e)
        {
            Process.Start(new ProcessStartInfo("http://tencent-blog.example/company") { UseShellExecute = true });
        }
        /// <summary>
        /// 访问新浪微博
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_SinaBlog_Click(object sender, RoutedEventArgs e)
        {
            Process.Start(new ProcessStartInfo("http://sina-blog.example/company") { UseShellExecute = true });
        }
        /// <summary>
        /// 在线帮助
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_Online_Click(object sender, RoutedEventArgs e)
        {
            Process.Start(new ProcessStartInfo("http://"+DeskTopVip.Properties.Settings.Default.OnlineHelp+"/repo/Help/Help.html") { UseShellExecute = true });
        }
    }
}
