/*
 * Code-behind for a trial-application view. The user either picks a product tab or gets a page
 * fixed to BidQH360, then enters a mobile number and a name, which are submitted through
 * UserTrial.Post. A tab click goes through Button_Product_Click, which first calls Restore to
 * reset the button recorded in terrEnum, then records the new terrEnum and the product id later
 * sent as AppId. Button_Trial_Click validates the inputs, posts the form and raises MoveNextEvent
 * with EApplyView.ApplySuccess, passing null for a new application and true when the server
 * returns code 901004. IsActionBusy blocks re-entry until that handler returns.
 */
using Jw.Common;
using Jw.Login.V4.Interface;
using Jw.SDK.Xiaolu.V4;
using Pro.BidQH360.Client.Common;
using Pro.BidQH360.Client.ExControls.AttachedProperty;
using ApplyButton = Pro.BidShenma.Client.ExControls.AttachedProperty.ApplyButton;
using Pro.BidQH360.Common;
using Pro.Common;
using System;
using Jwsem.MainSDK.V2.MyEnums;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Pro.BidQH360.Client.Controls.ApplyForATrial
{
    /// <summary>
    /// ApplyPage.xaml 的交互逻辑
    /// </summary>
    public partial class ApplyPage : UserControl, IView<EApplyView>
    {
        /// <summary>
        /// Each product has a pair of images: the ...1 image is applied to a button when it becomes
        /// selected, and the ...2 image when Restore deselects it. Both stay null until InitImages
        /// finds their keys.
        /// </summary>
        public ImageSource png_ApplyForATrial_baidu1;

        public ImageSource png_ApplyForATrial_baidu2;

        public ImageSource png_ApplyForATrial_dianjing1;

        public ImageSource png_ApplyForATrial_dianjing2;

        public ImageSource png_ApplyForATrial_sougou1;

        public ImageSource png_ApplyForATrial_sougou2;

        public ImageSource png_ApplyForATrial_shenma1;

        public ImageSource png_ApplyForATrial_shenma2;

        /// <summary>
        /// The currently selected product tab. Restore reads it to know which button to reset, so
        /// it must only be updated after Restore runs, as Button_Product_Click does.
        /// </summary>
        public TerrEnum terrEnum;

        /// <summary>
        /// Set at the start of Button_Trial_Click and cleared on every exit path, including the
        /// exception handler, so further clicks are ignored until the current attempt returns.
        /// </summary>
        public bool IsActionBusy { get; private set; }

        /// <summary>
        /// 是否可能返回动作
        /// </summary>
        public bool CanBack { get; set; }

        /// <summary>
        /// 执行指定动作事件
        /// </summary>
        public event Action<EApplyView, object> MoveNextEvent;

        /// <summary>
        /// Sent as SourceAppId. It becomes an editor variant when AppGlobal.IsEditorBid is set
        /// during construction or SetValue.
        /// </summary>
        private EProduct __SourceAppId = EProduct.DianBid;

        /// <summary>
        /// Sent as AppId: BidQH360 for the assistant trial, otherwise the product of the last
        /// clicked tab. Before any click it stays DianBid, even though terrEnum starts at BaiDu.
        /// </summary>
        private EProduct __AppId = EProduct.DianBid;

        /// <summary>
        /// 构造
        /// </summary>
        public ApplyPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 构造
        /// </summary>
        public ApplyPage(EProduct product)
        {
            InitializeComponent();

            // The BidQH360 trial shows the function tip and hides the product picker, so no images
            // are loaded and terrEnum keeps its default.
            if (product == EProduct.BidQH360)//助手试用
            {
                this.__AppId = product;
                Border_Function_Tip.Visibility = Visibility.Visible;
                StackPanel_Product_Tip.Visibility = Visibility.Collapsed;
            }
            else
            {
                // Images must be loaded before any tab click or Restore, otherwise SetTerrImg is
                // given null fields.
                InitImages();
                terrEnum = TerrEnum.BaiDu;
                if (AppGlobal.IsEditorBid)
                    this.__SourceAppId = EProduct.EditorBid;
            }
        }

        /// <summary>
        /// 图片资源初始化
        /// </summary>
        public void InitImages()
        {
            // Each key is read only if it is present in this control's Resources. A missing key,
            // or a resource that is not an ImageSource, leaves the field null.
            if (Resources.Contains(ResourceKey.png_ApplyForATrial_baidu1))
                png_ApplyForATrial_baidu1 = Resources[ResourceKey.png_ApplyForATrial_baidu1] as ImageSource;
            if (Resources.Contains(ResourceKey.png_ApplyForATrial_baidu2))
                png_ApplyForATrial_baidu2 = Resources[ResourceKey.png_ApplyForATrial_baidu2] as ImageSource;
            if (Resources.Contains(ResourceKey.png_ApplyForATrial_dianjing1))
                png_ApplyForATrial_dianjing1 = Resources[ResourceKey.png_ApplyForATrial_dianjing1] as ImageSource;
            if (Resources.Contains(ResourceKey.png_ApplyForATrial_dianjing2))
                png_ApplyForATrial_dianjing2 = Resources[ResourceKey.png_ApplyForATrial_dianjing2] as ImageSource;
            if (Resources.Contains(ResourceKey.png_ApplyForATrial_sougou1))
                png_ApplyForATrial_sougou1 = Resources[ResourceKey.png_ApplyForATrial_sougou1] as ImageSource;
            if (Resources.Contains(ResourceKey.png_ApplyForATrial_sougou2))
                png_ApplyForATrial_sougou2 = Resources[ResourceKey.png_ApplyForATrial_sougou2] as ImageSource;
            if (Resources.Contains(ResourceKey.png_ApplyForATrial_shenma1))
                png_ApplyForATrial_shenma1 = Resources[ResourceKey.png_ApplyForATrial_shenma1] as ImageSource;
            if (Resources.Contains(ResourceKey.png_ApplyForATrial_shenma2))
                png_ApplyForATrial_shenma2 = Resources[ResourceKey.png_ApplyForATrial_shenma2] as ImageSource;
        }

        /// <summary>
        /// 点击产品按钮事件
        /// </summary>
        private void Button_Product_Click(object a, RoutedEventArgs b)
        {
            if (a is Button bu)
            {
                // The attached TerrText value identifies which product button raised the click; it
                // is compared against the ResourceKey string constants.
                string t = ApplyButton.GetTerrText(bu);
                switch (t)
                {
                    case ResourceKey.string_ApplyForATrial_baidu:
                        {
                            // Restore runs before terrEnum changes, so it resets the previously
                            // selected button. For example, switching from Baidu to Sougou sets
                            // Button_BaiDu back to baidu2 with its line hidden.
                            Restore();
                            terrEnum = TerrEnum.BaiDu;
                            ApplyButton.SetTerrImg(bu, png_ApplyForATrial_baidu1);
                            // The Baidu tab submits the BiddingGod product id.
                            this.__AppId = EProduct.BiddingGod;
                            break;
                        }
                    case ResourceKey.string_ApplyForATrial_dianjing:
                        {
                            Restore();
                            terrEnum = TerrEnum.DianJing;
                            ApplyButton.SetTerrImg(bu, png_ApplyForATrial_dianjing1);
                            this.__AppId = EProduct.DianBid;
                            break;
                        }
                    case ResourceKey.string_ApplyForATrial_shenma:
                        {
                            Restore();
                            terrEnum = TerrEnum.ShenMa;
                            ApplyButton.SetTerrImg(bu, png_ApplyForATrial_shenma1);
                            this.__AppId = EProduct.ShenMaBid;
                            break;
                        }
                    case ResourceKey.string_ApplyForATrial_sougou:
                        {
                            Restore();
                            terrEnum = TerrEnum.SouGou;
                            ApplyButton.SetTerrImg(bu, png_ApplyForATrial_sougou1);
                            this.__AppId = EProduct.SoGouBid;
                            break;
                        }
                    default:
                        break;
                }
                // This runs for every button, so a text that matches no case still shows the
                // clicked button's line, without calling Restore or changing terrEnum.
                ApplyButton.SetTerrLineVisibility(bu, Visibility.Visible);
            }
        }

        /// <summary>
        /// 点击确认按钮事件
        /// </summary>
        private void Button_Trial_Click(object a, RoutedEventArgs b)
        {
            try
            {
                if (IsActionBusy) return;
                IsActionBusy = true;

                //点击【免费试用】按钮
                TrackBiddingManager.ClickV2Async(EBiddingModuleCodeV2.ApplyForATrial, 6002002, "点击【免费试用】按钮", "");
                //telephone
                string tel = TextBox_Mobile.Text.Trim();
                // The number must pass MyTools.IsNum, be exactly 11 characters long and start with
                // '1'; a 10-character value or one beginning with '2' goes to this branch. The
                // branch shows Label_Error without setting its text, so it displays whatever text
                // it last held.
                if (!MyTools.IsNum(tel) || tel.Length != 11 || tel[0] != '1')
                {
                    // 操作出错(填写手机号信息有误)
                    TrackBiddingManager.ClickV2Async(EBiddingModuleCodeV2.ApplyForATrial, 6002000, "操作出错(填写手机号信息有误)", "");
                    TextBox_Mobile.Focus();
                    this.Label_Error.Visibility = Visibility.Visible;
                    IsActionBusy = false;
                    return;
                }
                // The name is checked only after the phone number passes.
                if (TextBox_UserName.Text.Trim() != "")
                {
                    Label_Error.Visibility = Visibility.Hidden;
                    string name = TextBox_UserName.Text.Trim();
                    // The ids are cast from EProduct to long, and Source is fixed at 4.
                    UserTrial.PostModel model = new UserTrial.PostModel()
                    {
                        AppId = (long)this.__AppId,
                        SourceAppId = (long)this.__SourceAppId,
                        Tel = tel,
                        Name = name,
                        Source = 4
                    };
                    // UserTrial.Post is called synchronously inside the click handler, so the
                    // result is read straight from its return value.
                    var r = UserTrial.Post(model);
                    if (r.Status == ResutStatus.OK)
                    {
                        //操作成功（成功提交表单后）
                        TrackBiddingManager.ClickV2Async(EBiddingModuleCodeV2.ApplyForATrial, 6003000, "操作成功（成功提交表单后）", "");
                        // A null value tells ApplySuccess.SetValue to show the success title and
                        // start its countdown.
                        MoveNextEvent?.Invoke(EApplyView.ApplySuccess, null);
                    }
                    else
                    {
                        // Code 901004 is handled as a success, passing true so that ApplySuccess
                        // shows the already-exists title instead of the countdown. Any other
                        // failure logs the code and message, and the view stays on this page.
                        if (r.Header.Code == 901004)//服务端已经存在的情况下仍然显示试用成功
                            MoveNextEvent?.Invoke(EApplyView.ApplySuccess, true);
                        else
                        {
                            BidQH360ClientLog.Client.Print.Error($"免费试用异常返回，Code:{r.Header.Code},Msg:{r.Header.Msg}");
                            Label_Error.Text = "操作出错，请稍后再试";
                            Label_Error.Visibility = Visibility.Visible;
                        }

                    }

                    IsActionBusy = false;
                }
                else
                {
                    Label_Error.Text = "用户名不能为空";
                    Label_Error.Visibility = Visibility.Visible;
                    IsActionBusy = false;
                }
            }
            catch (Exception z)
            {
                // An exception from validation or the post is logged and resets the busy flag; no
                // error text is shown.
                IsActionBusy = false;
                BidQH360ClientLog.Controls.Print.Error("点击确认按钮异常", z);
            }
        }

        /// <summary>
        /// 还原产品状态
        /// </summary>
        private void Restore()
        {
            // Resets only the button recorded in terrEnum to its unselected ...2 image and hides
            // its line; the other buttons are left unchanged.
            switch (terrEnum)
            {
                case TerrEnum.BaiDu:
                    {
                        ApplyButton.SetTerrImg(Button_BaiDu, png_ApplyForATrial_baidu2);
                        ApplyButton.SetTerrLineVisibility(Button_BaiDu, Visibility.Hidden);
                        break;
                    }
                case TerrEnum.DianJing:
                    {
                        ApplyButton.SetTerrImg(Button_DianJing, png_ApplyForATrial_dianjing2);
                        ApplyButton.SetTerrLineVisibility(Button_DianJing, Visibility.Hidden);
                        break;
                    }
                case TerrEnum.ShenMa:
                    {
                        ApplyButton.SetTerrImg(Button_ShenMa, png_ApplyForATrial_shenma2);
                        ApplyButton.SetTerrLineVisibility(Button_ShenMa, Visibility.Hidden);
                        break;
                    }
                case TerrEnum.SouGou:
                    {
                        ApplyButton.SetTerrImg(Button_SouGou, png_ApplyForATrial_sougou2);
                        ApplyButton.SetTerrLineVisibility(Button_SouGou, Visibility.Hidden);
                        break;
                    }
            }
        }

        /// <summary>
        /// 设置关联值
        /// </summary>
        public void SetValue(object data)
        {
            // For BidQH360 this repeats the constructor's branch. Otherwise it resets terrEnum to
            // BaiDu and, when AppGlobal.IsEditorBid is set, uses EditorBidQH360 rather than the
            // EditorBid set by the constructor. It neither loads images nor changes __AppId.
            if (data is EProduct product && product == EProduct.BidQH360)
            {
                __AppId = product;
                Border_Function_Tip.Visibility = Visibility.Visible;
                StackPanel_Product_Tip.Visibility = Visibility.Collapsed;
            }
            else
            {
                terrEnum = TerrEnum.BaiDu;
                if (AppGlobal.IsEditorBid)
                    __SourceAppId = EProduct.EditorBidQH360;
            }
        }
    }
}
