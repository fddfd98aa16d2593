/*
 * Shows a rotating one-line ticker of MessageItem titles. SetMessages stores the list and makes
 * the control visible, Start advances a shared index and updates the label through DoAnimation,
 * and a DispatcherTimer calls Start again on each tick. The label's Tag holds the current item's
 * Url, which a mouse-down opens in a browser command read from the registry at construction, or
 * through the shell when none was found. In animated modes, DoAnimation runs a hiding storyboard
 * and applies the new text only in its Completed handler, while starting the showing storyboard,
 * so the text swaps out of view.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using System.Windows.Threading;
using System.Diagnostics;
using System.ComponentModel;
using System.Text.RegularExpressions;
using Microsoft.Win32;


namespace Pro.DeskTopVip.UControl
{
    /// <summary>
    /// Interaction logic for UAdvertisement.xaml
    /// </summary>
    public partial class UAdvertisement : UserControl
    {
        /// <summary>
        /// Only Title, Description and Url are read by this control; the other properties are
        /// carried for callers.
        /// </summary>
        public class MessageItem
        {
            /// <summary>
            /// 新闻类型
            /// </summary>
            public int Type { get; set; }
            /// <summary>
            /// 允许查看范围
            /// </summary>
            public int Level { get; set; }
            /// <summary>
            /// 状态
            /// </summary>
            public int State { get; set; }
            /// <summary>
            /// 标题
            /// </summary>
            public string Title { get; set; }
            /// <summary>
            /// 链接地址
            /// </summary>
            public string Url { get; set; }
            /// <summary>
            /// 新闻描述
            /// </summary>
            public string Description { get; set; }
            /// <summary>
            /// 专栏内容
            /// </summary>
            public string Content { get; set; }
        }

        private const int kAdIntervalMinSeconds = 20;
        private const int kAdIntervalMaxSeconds = 120;

        /// <summary>
        /// Selects the storyboard pair DoAnimation runs; values without their own case, such as
        /// AdAnimationRandom, fall to the default branch and swap content at once.
        /// </summary>
        public enum AdRotationAnimation
        {
            AdAnimationNone,
            AdAnimationRandom,
            AdAnimationFadeInOut,
            AdAnimationCurlUp,
            AdAnimationCurlDown,
            AdAnimationSlideFromLeft,
            AdAnimationSlideFromRight,
        }

        /// <summary>
        /// Stays stopped until SetMessages sees at least two items and a positive Interval; each
        /// tick calls Start.
        /// </summary>
        private DispatcherTimer iRotationTimer;

        /// <summary>
        /// Index of the shown item. Start increments it before reading, so the first item shown
        /// from a fresh control is index 1 when there are two or more items; e.g. with 3 items the
        /// sequence is 1, 2, 0, 1.
        /// </summary>
        private int number;
        private List<MessageItem> messageItems;

        /// <summary>
        /// Browser executable extracted from the registry, or empty so that links fall back to
        /// shell execution.
        /// </summary>
        private string browser;

        public UAdvertisement()
        {
            iRotationTimer = new DispatcherTimer();
            this.browser = string.Empty;

            InitializeComponent();
            // Hidden until SetMessages receives a non-null list.
            this.Visibility = Visibility.Collapsed;
            iRotationTimer.Tick += new EventHandler(RotationTimer_Tick);
            try
            {
                // Reads the default value of the command registered for opening HTML files; if the
                // key is missing, Regkey is null and the resulting exception is swallowed, leaving
                // browser empty.
                RegistryKey Regkey = Registry.ClassesRoot.OpenSubKey("htmlfile\\shell\\open\\command");
                this.browser = Regkey.GetValue("").ToString();
                if (!string.IsNullOrEmpty(this.browser) && this.browser.Length > 5)
                {
                    // Keeps the first match of a letter, "://", then anything up to the last dot
                    // followed by three lowercase letters, since .* is greedy; a value of five or
                    // fewer characters, or one with no match, leaves browser empty.
                    Regex R = new Regex("[a-zA-Z]://.*\\.[a-z]{3}");
                    Match M = R.Match(this.browser);
                    if (M.Success)
                    {
                        this.browser = M.Groups[0].ToString();
                    }
                    else
                    {
                        this.browser = string.Empty;
                    }
                }
                else
                {
                    this.browser = string.Empty;
                }
            }
            catch
            {

            }
        }
        /// <summary>
        /// 设置要播放的条目列表并显示控件：
        /// 1个：只显示该条目，不轮播。
        /// 2个或2个以上：按AdInterval设置的秒数自动切换标题。
        /// 切换时使用RotationAnimation指定的动画。
        /// </summary>
        /// <param name="items"></param>
        public void SetMessages(List<MessageItem> items)
        {
            // A null list changes nothing; an empty list makes the control visible but shows
            // nothing and starts no timer.
            if (items == null) return;
            
            this.Visibility = Visibility.Visible;
            this.messageItems = items;
            if (items.Count > 0)//数量>=1:
            {
                // Shows an item at once instead of waiting for the first tick.
                Start();
            }
            // AdInterval defaults to zero, so the timer stays off even with several items unless
            // an interval is set before this call.
            if (items.Count > 1 && iRotationTimer.Interval > TimeSpan.Zero)//数量>=2:
            {
                iRotationTimer.Start();
            }
        }
        [Description("animation to use when rotation the ads")]
        [Category("AD")]
        public AdRotationAnimation RotationAnimation
        {
            get;
            set;
        }

        [Description("the ad interval in seconds, 0 is default and means disabled")]
        [Category("AD")]
        public int AdInterval
        {
            // Returns the TimeSpan's Seconds component, which runs 0 to 59; e.g. setting 90 stores
            // one minute thirty seconds and reads back 30.
            get { return iRotationTimer.Interval.Seconds; }
            // new TimeSpan(0, 0, value) rolls seconds above 59 into minutes, so 90 becomes an
            // interval of 1:30.
            set { iRotationTimer.Interval = new TimeSpan(0, 0, value); }
        }
        [Description("the ad control text foreground")]
        [Category("AD")]
        public Brush ForegroundText
        {
            get { return this.Label_Text.Foreground; }
            set { this.Label_Text.Foreground = value; }
        }
   
        [Description("the ad control text horizontalalignment")]
        [Category("AD")]
        public System.Windows.HorizontalAlignment ADTextHorizontalAlignment
        {
            get { return this.MyStackPanel.HorizontalAlignment ; }
            set { this.MyStackPanel.HorizontalAlignment = value; }
        }
        void RotationTimer_Tick(object o, EventArgs e)
        {
            Start();
        }
        delegate void DoAnimationCall();

        /// <summary>
        /// Wraps number back to 0 once it reaches Count; with one item every call shows index 0.
        /// messageItems is set before any call, because only SetMessages calls Start directly or
        /// starts the timer.
        /// </summary>
        void Start()
        {
            MessageItem item;

            number++;
            if (number >= this.messageItems.Count)
            {
                number = 0;
            }
            item = this.messageItems[number];

            // The three label updates are deferred into this callback, so in animated modes they
            // take effect only when the hiding storyboard completes.
            DoAnimation(delegate()
            {
                this.Label_Text.Content = item.Title;
                this.Label_Text.ToolTip = item.Description;
                this.Label_Text.Tag = item.Url;
            });
        }

        /// <summary>
        /// 超链接a进入
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Label_Text_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Any failure, including a null Tag before an item has been shown, is swallowed, so a
            // click never throws.
            try
            {
                Uri uri;
                // Only absolute http or https URLs are opened; a relative path or a file: URI
                // returns without action.
                if (!Uri.TryCreate(Label_Text.Tag.ToString(), UriKind.Absolute, out uri)
                    || (uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps))
                {
                    return;
                }
                if (string.IsNullOrEmpty(this.browser))
                {
                    // With no registry browser, the URL goes to the shell, which opens the
                    // system's default handler.
                    Process.Start(new ProcessStartInfo(uri.AbsoluteUri) { UseShellExecute = true });
                }
                else
                {
                    // The URL is quoted so that it reaches the browser executable as a single
                    // argument.
                    Process.Start(this.browser, "\"" + uri.AbsoluteUri + "\"");
                }
            }
            catch
            {
            }
        }
     
        void DoAnimation(DoAnimationCall callevent)
        {
            // Each animated case looks up its storyboards by key in this control's Resources, so
            // those keys must exist in the XAML.
            switch (RotationAnimation)
            {
                case AdRotationAnimation.AdAnimationFadeInOut:
                    Storyboard sb = (Storyboard)this.Resources["sbFadeInOut"];
                    // The storyboards are shared resources, so each Completed handler removes
                    // itself when it runs and one completion runs only its own handler.
                    EventHandler fadeDone = null;
                    fadeDone = delegate(object fob, EventArgs args)
                    {
                        sb.Completed -= fadeDone;
                        Storyboard sbShow = this.Resources["sb"] as Storyboard;
                        sbShow.Begin();
                        if (callevent != null) callevent();
                    };
                    sb.Completed += fadeDone;
                    sb.Begin();
                    break;
                case AdRotationAnimation.AdAnimationCurlDown:
                    {
                        RectangleGeometry rect = new RectangleGeometry();

                        // The clip matches the current RenderSize so the curling content does not
                        // draw outside the control; it is rebuilt on every rotation and so follows
                        // the size at that moment.
                        rect.Rect = new Rect(new Point(0, 0), RenderSize);
                        this.Clip = rect;

                        string storyid = "sbDown";
                        string nextstoryid = "sbNext";

                        Storyboard story = (Storyboard)this.Resources[storyid];
                        EventHandler storyDone = null;
                        storyDone = delegate(object fob, EventArgs args)
                        {
                            story.Completed -= storyDone;
                            Storyboard storyNext = (Storyboard)this.Resources[nextstoryid];
                            storyNext.Begin();
                            if (callevent != null) callevent();
                        };
                        story.Completed += storyDone;
                        story.Begin();
                    }
                    break;
                case AdRotationAnimation.AdAnimationCurlUp:
                    {
                        RectangleGeometry rect = new RectangleGeometry();

                        rect.Rect = new Rect(new Point(0, 0), RenderSize);
                        this.Clip = rect;

                        string storyid = "sbUp";
                        string nextstoryid = "sbNext";

                        Storyboard story = (Storyboard)this.Resources[storyid];
                        EventHandler storyDone = null;
                        storyDone = delegate(object fob, EventArgs args)
                        {
                            story.Completed -= storyDone;
                            Storyboard storyNext = (Storyboard)this.Resources[nextstoryid];
                            storyNext.Begin();
                            if (callevent != null) callevent();
                        };
                        story.Completed += storyDone;
                        story.Begin();
                    }
                    break;
                case AdRotationAnimation.AdAnimationSlideFromRight:
                case AdRotationAnimation.AdAnimationSlideFromLeft:
                    {
                        RectangleGeometry rect = new RectangleGeometry();

                        rect.Rect = new Rect(new Point(0, 0), RenderSize);
                        this.Clip = rect;

                        // SlideFromLeft runs sbRight then sbNextLeft; SlideFromRight runs sbLeft
                        // then sbNextRight.
                        string storyid = (RotationAnimation == AdRotationAnimation.AdAnimationSlideFromLeft) ? "sbRight" : "sbLeft";
                        string nextstoryid = (RotationAnimation == AdRotationAnimation.AdAnimationSlideFromLeft) ? "sbNextLeft" : "sbNextRight";

                        Storyboard story = (Storyboard)this.Resources[storyid];
                        EventHandler storyDone = null;
                        storyDone = delegate(object fob, EventArgs args)
                        {
                            story.Completed -= storyDone;
                            Storyboard storyNext = (Storyboard)this.Resources[nextstoryid];
                            storyNext.Begin();
                            if (callevent != null) callevent();
                        };
                        story.Completed += storyDone;
                        story.Begin();
                    }
                    break;
                // None, Random and any unlisted value apply the content immediately, with no
                // storyboard.
                case AdRotationAnimation.AdAnimationNone:
                default:
                    if (callevent != null) callevent();
                    break;
            }
        }

    }
}
