/*
 * Runs a four-step popup guide in which each step shows a title, a line of text and an image
 * (animated for the first two), with previous/next buttons, numbered step buttons, a skip button
 * and a help link. page_Load builds the step content into Images under keys 0–3 and the matching
 * step buttons into ButtonImages. Every navigation handler first changes the shared index field
 * and then calls Onload, which fills the controls from Images[index] and updates button visibility
 * and labels. While the guide is open the main form is flagged as background, and the private
 * Close clears that flag.
 */
using log4net;
using Pro.BidShenma.Client.BidKeyword;
using Pro.BidShenma.Client.Common;
using Pro.BidShenma.Client.ExControls.Windows;
using Pro.BidShenma.Common;
using Pro.BidShenma.Common.Model;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media.Imaging;
using Pro.Common.ExAttachedProperty;
using WpfAnimatedGif;

namespace Pro.BidShenma.Client.BidSystem
{
    /// <summary>
    /// NewbieGuide.xaml 的交互逻辑
    /// </summary>
    public partial class NewbieGuide : PopupWindow
    {
        #region 字段
        //0,1,2,3
        int index;
        //所有图片的集合
        Dictionary<int, NewbieGuideContent> Images = new Dictionary<int, NewbieGuideContent>();
        //所有button的集合
        Dictionary<int, Button> ButtonImages = new Dictionary<int, Button>();
        #endregion 字段

        #region 构造方法
        /// <summary>
        /// 数据初始化
        /// </summary>
        public NewbieGuide()
        {
            // InitializeComponent has to run before page_Load, because page_Load writes to the
            // named controls it creates.
            InitializeComponent();
            page_Load();
            // The two "previous" buttons share one handler, and so do the two "next" buttons, so
            // each pair moves index in exactly the same way.
            Button_Close.Click += this.MenuItemClose_Click;
            Button_PreStep.Click += this.MenuItemPre_Click;
            Button_NextStep.Click += this.MenuItemNext_Click;
            Button_Pre.Click += this.MenuItemPre_Click;
            Button_Next.Click += this.MenuItemNext_Click;
            // All four step buttons share one handler, which tells them apart by their Tag.
            Button_Step1.Click += this.MenuItemStep_Click;
            Button_Step2.Click += this.MenuItemStep_Click;
            Button_Step3.Click += this.MenuItemStep_Click;
            Button_Step4.Click += this.MenuItemStep_Click;
            Hyperlink_Details.Click += this.hyperlink_Details_Click;//超链接
        }
        #endregion 构造方法

        #region page加载
        /// <summary>
        /// page加载
        /// </summary>
        private void page_Load()
        {
            try
            {
                NewbieGuideContent NewbieGuideContentObj1 = new NewbieGuideContent()
                {
                    title="设置竞价开关",
                    content="右上角设置竞价开关，保持开启状态",
                    ImgSource = new BitmapImage(new Uri("/Pro.BidShenma.Client;component/Images/NewbieGuide/NG_StepOne.gif", UriKind.Relative))
                };
                // Keys 0–3 match the values index takes, and every lookup uses Images[index]; a
                // key outside that range throws KeyNotFoundException, which the calling handler
                // catches and logs.
                Images[0] = NewbieGuideContentObj1;

                NewbieGuideContent NewbieGuideContentObj2 = new NewbieGuideContent()
                {
                    title = "监控关键词的排名",
                    content = "通过监控关键词，查看关键词的排名",
                    ImgSource = new BitmapImage(new Uri("/Pro.BidShenma.Client;component/Images/NewbieGuide/NG_StepTwo.gif", UriKind.Relative))
                };
                Images[1] = NewbieGuideContentObj2;

                NewbieGuideContent NewbieGuideContentObj3 = new NewbieGuideContent()
                {
                    title = "关键词优化",
                    content = "关键词优化",
                    ImgSource = new BitmapImage(new Uri("/Pro.BidShenma.Client;component/Images/NewbieGuide/NG_StepThree.jpg", UriKind.Relative))
                };
                Images[2] = NewbieGuideContentObj3;

                NewbieGuideContent NewbieGuideContentObj4 = new NewbieGuideContent()
                {
                    title = "设置非竞价关键词",
                    content = "非竞价关键词也可以进行段落划分优化",
                    ImgSource = new BitmapImage(new Uri("/Pro.BidShenma.Client;component/Images/NewbieGuide/NG_StepFour.jpg", UriKind.Relative))
                };
                Images[3] = NewbieGuideContentObj4;

                //-----------------------------

                Hyperlink_Details.NavigateUri = new Uri("http://help.example/static-seus.html/http://help.example/help-bid-intro.html");
                //----------------
                ButtonImages[0] = Button_Step1;
                // Entries are keyed the same way as Images, so Onload can focus the step button
                // for the current index.
                ButtonImages[1] = Button_Step2;
                ButtonImages[2] = Button_Step3;
                ButtonImages[3] = Button_Step4;
                //----------------
                Onload(NewbieGuideContentObj1);
                Button_Step1.Focus();
                Button_Pre.Visibility = Visibility.Collapsed;
                Button_PreStep.Visibility = Visibility.Collapsed;
                // Marks the main form as background while the guide is open; the private Close
                // resets this.
                ExWindow.SetIsBackground(SetMainManager.MainForm, true);
            }
            catch (System.Exception ex)
            {
                // If loading fails, the exception is only logged and the window stays as far as it
                // was filled.
                BidShenmaClientLog.Client.Print.Error("加载海豚助手失败:", ex);
            }
        }
        #endregion page加载

        #region button点击事件


        /// <summary>
        /// 点击上一页
        /// </summary>
        private void MenuItemPre_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // index is decremented before the lookup. At index 0 Onload collapses both
                // previous buttons, so this handler is normally not reachable on the first step.
                --index;
                Onload(Images[index]);
            }
            catch (System.Exception ex)
            {
                BidShenmaClientLog.Client.Print.Error("点击上一页失败:", ex);
            }
        }

        private void MenuItemNext_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The button's label decides what happens: on the last step Onload sets
                // Button_Next to "开始", and a click then closes the guide instead of advancing.
                string StrContent = (sender as Button).Content == null ? "" : (sender as Button).Content.ToString();
                if (string.Equals(StrContent, "开始"))
                {
                    Close();
                    return;
                }
                // For example, from index 2 this gives 3, and Onload then shows step four,
                // relabels Button_Next and collapses Button_NextStep.
                ++index;
                Onload(Images[index]);
            }
            catch (System.Exception ex)
            {
                BidShenmaClientLog.Client.Print.Error("点击下一页失败:", ex);
            }
        }


        /// <summary>
        /// 点击第几步
        /// </summary>
        private void MenuItemStep_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                //当前的button
                Button currentbutton = sender as Button;

                //参数
                switch (currentbutton.Tag)
                {
                    // Tag is matched against string constants, so a case applies only when Tag is
                    // a string with that value. An unmatched Tag leaves index unchanged, and the
                    // current step is simply shown again.
                    case "1":
                        index = 0;
                        break;
                    case "2":
                        index = 1;
                        break;
                    case "3":
                        index = 2;
                        break;
                    case "4":
                        index = 3;
                        break;
                }
                Onload(Images[index]);
            }
            catch (System.Exception ex)
            {
                BidShenmaClientLog.Client.Print.Error("点击第几步失败:", ex);
            }
        }

        /// <summary>
        /// 跳转到帮助
        /// </summary>
        private void hyperlink_Details_Click(object sender, RoutedEventArgs e)
        {
            Hyperlink hyperlink = sender as Hyperlink;
            // Opens the link's absolute URI through the shell, which hands it to the system's
            // default handler for that scheme.
            Process.Start(new ProcessStartInfo(hyperlink.NavigateUri.AbsoluteUri) { UseShellExecute = true });
        }

        /// <summary>
        /// 跳过
        /// </summary>
        private void MenuItemClose_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The tracking code encodes the step on which the user skipped. For example,
                // skipping at index 1 sends 3000000 + 1000 * 2 = 3002000 together with a message
                // naming step 2. The call is not awaited, so Close runs right after it starts.
                TrackBiddingManager.ClickV2Async(EBiddingModuleCodeV2.CodeNewbieGuide, 3000000 + 1000 * (index + 1), string.Format("点击新手引导第{0}步跳过", index + 1), "");

                Close();
            }
            catch (System.Exception ex)
            {
                BidShenmaClientLog.Client.Print.Error("点击跳过失败:", ex);
            }
        }
        #endregion button点击事件

        #region 给控件赋值
        /// <summary>
        /// 给控件赋值
        /// </summary>
        private void Onload(NewbieGuideContent NewbieGuideContentObj)
        {
            try
            {
                TextBlock_Title.Text = NewbieGuideContentObj.title;
                TextBlock_Content.Text = NewbieGuideContentObj.content;
                ImageBehavior.SetAnimatedSource(Image_Show, NewbieGuideContentObj.ImgSource);
                // Focusing the step button for the current index keeps the step buttons in sync
                // with whichever way the user navigated.
                ButtonImages[index].Focus();
                //上一页   上一步按钮
                if (index > 0)
                {
                    // Both previous buttons are shown for every step after the first.
                    Button_Pre.Visibility = Visibility.Visible;
                    Button_PreStep.Visibility = Visibility.Visible;
                }
                else
                {
                    Button_Pre.Visibility = Visibility.Collapsed;
                    Button_PreStep.Visibility = Visibility.Collapsed;
                }
                //下一页   下一步按钮
                if (index < 3)
                {
                    // This label text is what MenuItemNext_Click checks for. On steps 0–2 it reads
                    // "下一步", and only at index 3 does it become "开始", which turns the next click
                    // into a close.
                    Button_Next.Content = "下一步";
                    Button_NextStep.Visibility = Visibility.Visible;
                }
                else
                {
                    Button_Next.Content = "开始";
                    Button_NextStep.Visibility = Visibility.Collapsed;
                }
            }
            catch (System.Exception ex)
            {
                BidShenmaClientLog.Client.Print.Error("给控件赋值失败:", ex);
            }
        }
        #endregion 给控件赋值


        #region 私有方法
        /// <summary>
        /// Code that calls Close on this class reaches this method, which closes the window first
        /// and then clears the background flag set in page_Load.
        /// </summary>
        private void Close()
        {
            //关闭窗口
            base.Close();
            // Runs after base.Close, so the main form leaves the background state only once the
            // guide has closed.
            ExWindow.SetIsBackground(SetMainManager.MainForm, false);
        }
        #endregion 私有方法
    }
}
