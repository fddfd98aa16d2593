/*
 * Shows a four-page newcomer guide in a popup, where each page has a title, body text and an
 * animated GIF, and the user pages through it. The Loaded handler builds the page table and the
 * step-button table. Every navigation handler changes _curStep and then calls DrawSteps, which
 * redraws the page and the button states from that index alone. While the popup is open the main
 * form is flagged as background, and the class's own Close clears that flag again.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media.Imaging;
using Pro.BidQH360.BidManager.Model;
using Pro.BidQH360.Client.BidKeyword;
using Pro.BidQH360.Client.ExControls.Windows;
using Pro.BidQH360.Client.Common;
using System.Diagnostics;
using Pro.BidQH360.Common;
using Pro.Common.ExAttachedProperty;

namespace Pro.BidQH360.Client.BidSystem
{
    /// <summary>
    /// 新手引导界面
    /// </summary>
    public partial class NewbieGuide : PopupWindow
    {
        public NewbieGuide()
        {
            InitializeComponent();
            // The guide content is built in the Loaded handler, not here, so the steps and
            // btnSteps dictionaries stay null until the window has loaded.
            this.Loaded += NewbieGuide_Loaded;
            this.Button_Close.Click += Button_Close_Click;
            this.Button_PreStep.Click += Button_PreStep_Click;
            this.Button_NextStep.Click += Button_NextStep_Click;
            // Each arrow pair shares one handler, so the large and small previous buttons act the
            // same, and so do the next buttons.
            this.Button_Pre.Click += Button_PreStep_Click;
            this.Button_Next.Click += Button_NextStep_Click;
            this.Button_Step1.Click += Button_Step_Click;
            this.Button_Step2.Click += Button_Step_Click;
            this.Button_Step3.Click += Button_Step_Click;
            this.Button_Step4.Click += Button_Step_Click;
            this.Hyperlink_Details.Click += Hyperlink_Click;
        }

        /// <summary>
        /// 引导页数
        /// </summary>
        private int _curStep = 0;
        //引导页面内容集合
        private Dictionary<int, NewbieGuideContent> steps;
        //步骤页切换按钮集合
        private Dictionary<int, Button> btnSteps;

        /// <summary>
        /// 用来启动这个Window的Loaded事件处理函数
        /// </summary>
        private void NewbieGuide_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                steps = new Dictionary<int, NewbieGuideContent>();
                // Keys 0 to 3 are the same indexes that _curStep holds and that btnSteps uses, so
                // all three must stay in step.
                steps[0] = new NewbieGuideContent()
                {
                    title = ResourceKey.NewbieGuide_ContentTitle_1,
                    content = ResourceKey.NewbieGuide_Content_1,
                    ImgSource = new BitmapImage(new Uri("../Images/NewbieGuide_Step_1.gif", UriKind.Relative))
                };
                steps[1] = new NewbieGuideContent()
                {
                    title = ResourceKey.NewbieGuide_ContentTitle_2,
                    content = ResourceKey.NewbieGuide_Content_2,
                    ImgSource = new BitmapImage(new Uri("../Images/NewbieGuide_Step_2.gif", UriKind.Relative))
                };
                steps[2] = new NewbieGuideContent()
                {
                    title = ResourceKey.NewbieGuide_ContentTitle_3,
                    content = ResourceKey.NewbieGuide_Content_3,
                    ImgSource = new BitmapImage(new Uri("../Images/NewbieGuide_Step_3.gif", UriKind.Relative))
                };
                steps[3] = new NewbieGuideContent()
                {
                    title = ResourceKey.NewbieGuide_ContentTitle_4,
                    content = ResourceKey.NewbieGuide_Content_4,
                    ImgSource = new BitmapImage(new Uri("../Images/NewbieGuide_Step_4.gif", UriKind.Relative))
                };
                this.Hyperlink_Details.NavigateUri = new Uri(ResourceKey.NewbieGuide_Hyperlink_Details);
                btnSteps = new Dictionary<int, Button>();
                btnSteps[0] = Button_Step1;
                btnSteps[1] = Button_Step2;
                btnSteps[2] = Button_Step3;
                btnSteps[3] = Button_Step4;
                // The first page is drawn explicitly because _curStep starts at 0 and no click has
                // happened yet.
                DrawSteps(steps[0]);
                Button_Step1.Focus();//让步骤页一进入就获取焦点
                this.Button_Pre.Visibility = Visibility.Hidden;
                this.Button_PreStep.Visibility = Visibility.Hidden;
                // Marks the main form as background while the guide is shown; the Close method
                // below undoes this.
                ExWindow.SetIsBackground(SetMainManager.MainForm, true);
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.Client.Print.Error($"{ ResourceKey.NewbieGuide_NewbieGuide_Loaded_Error}", ex);
            }
        }

        #region Button Event
        /// <summary>
        /// 上一步
        /// </summary>
        private void Button_PreStep_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The previous buttons are hidden on page 0, so normal use never decrements below
                // 0.
                --_curStep;
                DrawSteps(steps[_curStep]);
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.Client.Print.Error($"{ ResourceKey.NewbieGuide_Button_PreStep_Click_Error}", ex);
            }
        }
        /// <summary>
        /// 下一步
        /// </summary>
        private void Button_NextStep_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The sender's caption decides the action, because DrawSteps swaps Button_Next's
                // caption to the Complete text on the last page; that button then closes the
                // window instead of advancing.
                string txt = (sender as Button).Content == null ? "" : (sender as Button).Content.ToString();
                if (string.Equals(txt, ResourceKey.NewbieGuide_Complete))
                {
                    // Calls the class's own Close, so the main form's background flag is also
                    // cleared.
                    Close();
                }
                else
                {
                    ++_curStep;
                    DrawSteps(steps[_curStep]);
                }
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.Client.Print.Error($"{ ResourceKey.NewbieGuide_Button_NextStep_Click_Error}", ex);
            }
        }
        /// <summary>
        /// 步骤切换按钮切换步骤
        /// </summary>
        private void Button_Step_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The Tag must be the string "0" to "3"; any other tag leaves _curStep unchanged
                // and the current page is simply redrawn.
                string tag = (sender as Button).Tag as string;
                switch (tag)
                {
                    case "0": _curStep = 0; break;
                    case "1": _curStep = 1; break;
                    case "2": _curStep = 2; break;
                    case "3": _curStep = 3; break;
                }
                DrawSteps(steps[_curStep]);
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.Client.Print.Error($"{ ResourceKey.NewbieGuide_Button_Step_Click_Error}", ex);
            }
        }
        /// <summary>
        /// 点击"帮助中心"超链接
        /// </summary>
        private void Hyperlink_Click(object sender, RoutedEventArgs e)
        {
            Hyperlink link = sender as Hyperlink;
            // UseShellExecute lets the shell open the help URL in the default handler. The URL
            // comes from NavigateUri, which was set in the Loaded handler.
            Process.Start(new ProcessStartInfo(link.NavigateUri.AbsoluteUri) { UseShellExecute = true });
        }
        /// <summary>
        /// 点击关闭按钮关闭界面
        /// </summary>
        private void Button_Close_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The tracking code is built from the 1-based page number. For example, closing on
                // _curStep 1 gives "30020", which parses to 30020, with the label naming step 2.
                TrackBiddingManager.ClickV2Async(EBiddingModuleCodeV2.E_Click_NewbieGuide, long.Parse($"300{(_curStep + 1)}0"), $"关闭新手引导弹窗-第{(_curStep + 1)}步", "");
                Close();
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.Client.Print.Error($"{ ResourceKey.NewbieGuide_Button_Close_Click_Error}", ex);
            }
        }
        #endregion

        /// <summary>
        /// 绘制步骤页(步骤页内容与步骤页切换按钮集合steps有关)
        /// </summary>
        /// <param name="step">步骤页内容</param>
        private void DrawSteps(NewbieGuideContent step)
        {
            try
            {
                // Only the page content is passed in; the focus and button state below read
                // this._curStep, so callers must update _curStep before drawing.
                this.TextBlock_Title.Text = step.title;
                this.TextBlock_Content.Text = step.content;
                // Uses WpfAnimatedGif so the GIF animates; a plain Source assignment would show
                // only a still frame.
                WpfAnimatedGif.ImageBehavior.SetAnimatedSource(this.Image_Show, step.ImgSource);
                // Focusing the matching step button marks which page is active in the step bar.
                this.btnSteps[this._curStep].Focus();
                //第一页按钮"上一页"、“上一步”不可见，其他页可见
                if (this._curStep > 0)
                {
                    this.Button_Pre.Visibility = Visibility.Visible;
                    this.Button_PreStep.Visibility = Visibility.Visible;
                }
                else
                {
                    this.Button_Pre.Visibility = Visibility.Hidden;
                    this.Button_PreStep.Visibility = Visibility.Hidden;
                }
                //第四页按钮“下一步”变为“完成”，“下一步”按钮不可见
                if (this._curStep < 3)
                {
                    this.Button_Next.Content = ResourceKey.NewbieGuide_NextStep;
                    this.Button_NextStep.Visibility = Visibility.Visible;
                }
                else
                {
                    this.Button_Next.Content = ResourceKey.NewbieGuide_Complete;
                    this.Button_NextStep.Visibility = Visibility.Hidden;
                }
            }
            catch (Exception ex)
            {
                BidQH360ClientLog.Client.Print.Error($"{ ResourceKey.NewbieGuide_DrawSteps_Error}", ex);
            }
        }
        /// <summary>
        /// Hides Window.Close with new, so the background flag is cleared only when Close is called
        /// through this class, as every handler here does. The base window closes first, and then
        /// the main form returns to the foreground state.
        /// </summary>
        private new void Close()
        {
            base.Close();
            ExWindow.SetIsBackground(SetMainManager.MainForm, false);
        }
    }
}
