/*
 * Shows a saved HTML snapshot in a WebBrowser once the window has loaded, with script error
 * dialogs turned off. Htmlpath must be set before Loaded fires, because the file is read then.
 * When the window title carries the marker text, script blocks and Pro elements are stripped from
 * the HTML before it is displayed.
 */
#pragma warning disable CS1591

namespace Pro.BidSogou.Client.BidKeyword.Editor
{
    using System.Windows;
    using System.Windows.Controls;
    using Pro.BidSogou.Client.ExControls.Windows;

    /// <summary>
    /// 快照窗体
    /// </summary>
    public partial class BidSnapShot : Window
    {
        private string path;
        /// <summary>
        /// 快照窗体初始化
        /// </summary>
        public BidSnapShot()
        {
            InitializeComponent();
            Loaded += BidSnapShot_Loaded;
        } 

        /// <summary>
        /// 快照路径
        /// </summary>
        public string Htmlpath
        {
            get => this.path;
            set => this.path = value;
        }

        private void BidSnapShot_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Turned off before navigating, so scripts in the snapshot cannot raise error
                // dialogs.
                this.SnapShot.SuppressScriptErrors(true);

                var strHtml = System.IO.File.ReadAllText(this.Htmlpath, System.Text.Encoding.UTF8);
                // Filtering runs only when the caller set a title containing this marker text.
                if (Title.Contains("移除有关域的弹出窗口菜单-开启"))
                {
                    if (!string.IsNullOrEmpty(strHtml))
                    {
                        // Removes only script elements whose attributes and body contain no angle
                        // brackets. Scripts with markup inside stay.
                        strHtml = System.Text.RegularExpressions.Regex.Replace(strHtml, @"<script([^<>]*)>([^<>]*)<\/script>", ""
                            , System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                        var matches = System.Text.RegularExpressions.Regex.Matches(strHtml, @"(<Pro\s[^<]+(/>|>[^<]*</Pro>))"
                            , System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                        foreach (System.Text.RegularExpressions.Match item in matches)
                        {
                            // Pro elements whose text includes "搜索昵称:" are kept. Every other match
                            // is removed from the whole string.
                            if (!item.Value.Contains("搜索昵称:"))
                            {
                                if (!string.IsNullOrEmpty(item.Value))
                                    strHtml = strHtml.Replace(item.Value, "");
                            }
                        }
                    }

                }

                this.SnapShot.NavigateToString(strHtml);
            }
            catch (System.Exception ex)
            {
                // Any failure, such as a missing file, is shown as the full exception text over
                // the main window.
                MessageDialog.Show(Application.Current.MainWindow, ex.ToString());
            }
        }
    }
}
