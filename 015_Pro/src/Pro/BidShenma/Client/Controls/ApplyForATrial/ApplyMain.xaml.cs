/*
 * Drives the trial-application step of a multi-view flow and reports each outcome to the host
 * through MoveNextEvent. On the trial button, when AppGlobal.ValidGuestUser(true) returns true the
 * host moves to the apply page with the chosen product. Otherwise a trial request for the current
 * user goes to UserService.Trial, and success or head code 901004 moves to the success view, while
 * any other result shows the error label. SetValue is meant to run before the user clicks, since
 * it fixes which product and source product are sent. Both button handlers log a click with a
 * distinct code first.
 */
using Jw.Common;
using Jw.Login.V4.Interface;
using Pro.BidShenma.Client.Common;
using Pro.BidShenma.Common;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Pro.Bidding;
using Jw.Login.V4;
using Jwsem.MainSDK.V2.Api;
using Jwsem.MainSDK.V2;
using Jwsem.MainSDK.V2.MyModels.User;
using MyEnums = Jwsem.MainSDK.V2.MyEnums;

namespace Pro.BidShenma.Client.Controls.ApplyForATrial
{

    public partial class ApplyMain : UserControl, IView<EApplyView>
    {
        /// <summary>
        /// Sent as SourceProductId in the trial request, while product is sent as ProductId; both
        /// start as ShuiLianHuiChuan until SetValue changes them.
        /// </summary>
        private EProduct voucher;
        private EProduct product;

        public ApplyMain()
        {
            voucher = EProduct.ShuiLianHuiChuan;
            product = EProduct.ShuiLianHuiChuan;
            CanBack = false;
            InitializeComponent();
        }

        #region --> Event Response

        private void OnTrialClick(object sender, RoutedEventArgs e)
        {
            if (AppGlobal.ValidGuestUser(true))
            {
                TrackBiddingManager.ClickV2Async(
                    EBiddingModuleCodeV2.TryOnLineCCTV,
                    6001002,
                    "Null", "");
                // The product goes along as the event's data so the apply page knows which product
                // was picked.
                MoveNextEvent?.Invoke(EApplyView.ApplyPage, product);
            }
            else
            {
                TrackBiddingManager.ClickV2Async(
                    EBiddingModuleCodeV2.TryOnLineCCTV,
                    6001003,
                    "Null", "");
                var apply = new UserService();
                var mUserTrialReq = new MUserTrialReq()
                {
                    ProductId = product,
                    SourceProductId = voucher,
                    Tel = AppGlobal.CurrentUser.Mobile,
                    UserId = AppGlobal.CurrentUser.Uid,
                    Name = AppGlobal.CurrentUser.Mobile
                };
                // Trial returns its result directly, so the click handler waits on the UI thread
                // until the service answers.
                var result = apply.Trial(mUserTrialReq);
                if (result.status == MyEnums.ResutStatus.成功)
                {
                    TrackBiddingManager.ClickV2Async(
                    EBiddingModuleCodeV2.TryOnLineCCTV,
                    6003001,
                    "Null", "");
                    MoveNextEvent?.Invoke(EApplyView.ApplySuccess, null);
                }
                else
                {
                    // Code 901004 leads to the success view like a success, but without logging
                    // the 6003001 click.
                    if (result.head.s == 901004)
                    {
                        MoveNextEvent?.Invoke(EApplyView.ApplySuccess, null);
                    }
                    else
                    {
                        Client.Common.BidShenmaClientLog.Client.Print.Error("申请试用失败:" + result.head.s + "-" + result.head.des);
                        Label_Tip.Visibility = Visibility.Collapsed;
                        // Copies this control's own Visibility, so the error label shows only
                        // while the control itself is visible.
                        Label_Error.Visibility = this.Visibility;
                    }
                }
            }
        }

        private void OnContactClick(object sender, RoutedEventArgs e)
        {
            if (AppGlobal.ValidGuestUser(true))
                TrackBiddingManager.ClickV2Async(EBiddingModuleCodeV2.TryOnLineCCTV,
                    6001004,
                    "Null", "");
            else
                TrackBiddingManager.ClickV2Async(EBiddingModuleCodeV2.TryOnLineCCTV,
                    6001005,
                    "Null", "");
            // Opens QQ after logging, whichever click code was logged.
            ManagerFile.OpenQQ();
        }

        #endregion

        #region --> Events

        public event Action<EApplyView, object> MoveNextEvent;

        #endregion

        #region IView members

        /// <summary>
        /// Only EProduct.宝拓蜂 replaces product and swaps the help image and tip text. Any other
        /// value, including null, keeps the current product and, when IsEditorBid is set, sends
        /// B247Pro as the source product. Nothing is reset between calls.
        /// </summary>
        public void SetValue(object data)
        {
            if (data is EProduct selectedProduct && selectedProduct == EProduct.宝拓蜂)
            {
                product = selectedProduct;
                // Resolves to null if the "ImageHelp" resource is missing or is not an
                // ImageSource.
                Image_Help.Source = this.Resources["ImageHelp"] as ImageSource;
                Label_Tip.Text = "添加微信/企微扫码，\n立即申请宝拓蜂一周5折体验服！";
            }
            else
            {
                if (AppGlobal.IsEditorBid)
                {
                    voucher = EProduct.B247Pro;
                }
            }
        }

        public bool CanBack { get; set; }

        #endregion
    }
}
