using System;
using System.IO;
using System.Windows.Controls;
using Pro.BidQH360.Client.ExControls.Windows;

namespace Pro.BidQH360.Client.BidKeyword.Editor
{
    /// <summary>
    /// 排名快照：显示查看排名时保存在本地的搜索结果页（Htmlpath）。
    /// </summary>
    public class BidSnapShotPC : PopupWindow
    {
        private readonly WebBrowser browser = new WebBrowser();

        /// <summary>快照文件的路径。</summary>
        public string Htmlpath { get; set; }

        public BidSnapShotPC() : this(1024, 700)
        {
        }

        protected BidSnapShotPC(double width, double height)
        {
            SizeToContent = System.Windows.SizeToContent.Manual;
            ResizeMode = System.Windows.ResizeMode.CanResize;
            Width = width;
            Height = height;
            Content = browser;
            Loaded += (s, e) =>
            {
                if (!string.IsNullOrEmpty(Htmlpath) && File.Exists(Htmlpath))
                    browser.Navigate(new Uri(Path.GetFullPath(Htmlpath)));
            };
        }
    }

    /// <summary>移动端的排名快照（手机宽度）。</summary>
    public class BidSnapShotMobile : BidSnapShotPC
    {
        public BidSnapShotMobile() : base(420, 760)
        {
        }
    }
}
