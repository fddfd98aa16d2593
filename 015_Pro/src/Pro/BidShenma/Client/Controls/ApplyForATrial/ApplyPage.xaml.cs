/*
 * Trial-application form: the user picks a search-engine product from four tab buttons (BaiDu,
 * DianJing, ShenMa, SouGou), enters a name and an 11-digit mobile number, and the page posts a
 * UserTrial request. terrEnum tracks which tab looks selected, current_app_id is the product sent
 * as AppId, and source_app_id is sent as SourceAppId. The tab handlers call UpdateTerrTableButton
 * before changing terrEnum, so the old tab is dimmed before the new one is highlighted. A
 * successful post, or error code 901004, raises MoveNextEvent to the ApplySuccess view. For
 * guimiApp the product picker is hidden and the product is fixed.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Jwsem.MainSDK.V2.MyEnums;
using Pro.BidShenma.Client.ExControls.AttachedProperty;

namespace Pro.BidShenma.Client.Controls.ApplyForATrial
{
    using Jw.Common;
    using Jw.SDK.Xiaolu.V4;
    using Pro.BidShenma.Client.Common;
    using Pro.BidShenma.Common;
    using Pro.Common;

    public partial class ApplyPage : UserControl, Jw.Login.V4.Interface.IView<EApplyView>
    {
        #region
        /// <summary>
        /// Tab images: the "1" variant is set on the selected tab and the "2" variant on unselected
        /// tabs. They stay null until InitImages finds them in Resources, and the guimiApp
        /// constructor path never loads them.
        /// </summary>
        public ImageSource png_ApplyForATrial_baidu1 = default;
        public ImageSource png_ApplyForATrial_baidu2 = default;
        public ImageSource png_ApplyForATrial_dianjing1 = default;
        public ImageSource png_ApplyForATrial_dianjing2 = default;
        public ImageSource png_ApplyForATrial_sougou1 = default;
        public ImageSource png_ApplyForATrial_sougou2 = default;
        public ImageSource png_ApplyForATrial_shenma1 = default;
        public ImageSource png_ApplyForATrial_shenma2 = default;

        /// <summary>
        /// UpdateTerrTableButton reads this to know which button to reset, so it must be changed
        /// only after that call.
        /// </summary>
        public TerrEnum terrEnum;
        /// <summary>
        /// Guards Button_Trial_Click against repeated clicks while a request is running; every exit
        /// path of that handler sets it back to false.
        /// </summary>
        public bool IsActionBusy { get; private set; } = false;
        #endregion

        /// <summary>
        /// Switched to EProduct.Automatic when AppGlobal.IsEditorBid is set or when applying for
        /// guimiApp.
        /// </summary>
        private EProduct current_app_id = EProduct.shenma;
        private EProduct source_app_id = EProduct.shenma;
        /// <summary>
        /// The parameterless constructor loads no images and leaves terrEnum at its default value.
        /// </summary>
        public ApplyPage() => this.InitializeComponent();

        public ApplyPage(EProduct product)
        {
            this.InitializeComponent();
            // Any product other than guimiApp leaves current_app_id at shenma, because the passed
            // value is not stored.
            if (product == EProduct.guimiApp)
            {
                current_app_id = product;

                Border_Function_Tip.Visibility = Visibility.Visible;
                // Hidden keeps the picker's layout space, whereas SetValue uses Collapsed for the
                // same case.
                StackPanel_Product_Tip.Visibility = Visibility.Hidden;
            }
            else
            {
                this.InitImages();
                terrEnum = TerrEnum.ShenMa;//默认选中神马
                if (AppGlobal.IsEditorBid)
                    source_app_id = EProduct.Automatic;
            }
        }

        public void InitImages()
        {
            // Each lookup is guarded by Contains, so a missing key leaves the field null; "as"
            // also yields null if the resource is not an ImageSource.
            if (this.Resources.Contains(@"png_ApplyForATrial_baidu1")) png_ApplyForATrial_baidu1 = this.Resources[@"png_ApplyForATrial_baidu1"] as ImageSource;
            if (this.Resources.Contains(@"png_ApplyForATrial_baidu2")) png_ApplyForATrial_baidu2 = this.Resources[@"png_ApplyForATrial_baidu2"] as ImageSource;
            if (this.Resources.Contains(@"png_ApplyForATrial_dianjing1")) png_ApplyForATrial_dianjing1 = this.Resources[@"png_ApplyForATrial_dianjing1"] as ImageSource;
            if (this.Resources.Contains(@"png_ApplyForATrial_dianjing2")) png_ApplyForATrial_dianjing2 = this.Resources[@"png_ApplyForATrial_dianjing2"] as ImageSource;
            if (this.Resources.Contains(@"png_ApplyForATrial_sougou1")) png_ApplyForATrial_sougou1 = this.Resources[@"png_ApplyForATrial_sougou1"] as ImageSource;
            if (this.Resources.Contains(@"png_ApplyForATrial_sougou2")) png_ApplyForATrial_sougou2 = this.Resources[@"png_ApplyForATrial_sougou2"] as ImageSource;
            if (this.Resources.Contains(@"png_ApplyForATrial_shenma1")) png_ApplyForATrial_shenma1 = this.Resources[@"png_ApplyForATrial_shenma1"] as ImageSource;
            if (this.Resources.Contains(@"png_ApplyForATrial_shenma2")) png_ApplyForATrial_shenma2 = this.Resources[@"png_ApplyForATrial_shenma2"] as ImageSource;
        }

        #region
        /// <summary>
        /// 站点切换事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_OnClick(object sender, RoutedEventArgs e)
        {
            var button = sender as Button;
            if (button != null)
            {
                // The tag comes from the ApplyButton attached property; an unknown tag changes
                // nothing in the switch, but the underline below is still shown on the clicked
                // button.
                var button_tag = ApplyButton.GetTerrText(button);
                switch (button_tag)
                {
                    case @"BaiDu":
                        // This must run before terrEnum changes. For example, with ShenMa
                        // selected, clicking BaiDu first gives ShenMa its shenma2 image and hides
                        // its line, then sets terrEnum to BaiDu, gives BaiDu baidu1 and shows its
                        // line.
                        UpdateTerrTableButton();
                        terrEnum = TerrEnum.BaiDu;
                        ApplyButton.SetTerrImg(button, this.png_ApplyForATrial_baidu1);
                        current_app_id = EProduct.baidu;
                        break;
                    case @"DianJing":
                        UpdateTerrTableButton();
                        terrEnum = TerrEnum.DianJing;
                        ApplyButton.SetTerrImg(button, this.png_ApplyForATrial_dianjing1);
                        current_app_id = EProduct.diangjing;
                        break;
                    case @"ShenMa":
                        UpdateTerrTableButton();
                        terrEnum = TerrEnum.ShenMa;
                        ApplyButton.SetTerrImg(button, this.png_ApplyForATrial_shenma1);
                        current_app_id = EProduct.shenma;
                        break;
                    case @"SouGou":
                        UpdateTerrTableButton();
                        terrEnum = TerrEnum.SouGou;
                        ApplyButton.SetTerrImg(button, this.png_ApplyForATrial_sougou1);
                        current_app_id = EProduct.sougou;
                        break;
                    default:
                        break;
                }

                ApplyButton.SetTerrLineVisibility(button, Visibility.Visible);
            }
        }

        //申请按钮
        private void Button_Trial_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (IsActionBusy)
                    return;

                IsActionBusy = true;


                // Tracks the click before validation, so invalid submissions are counted too.
                TrackBiddingManager.ClickV2Async(EBiddingModuleCodeV2.ClientV3, 6002002, @"申请试用弹窗-申请试用按钮");
                var mobile = this.TextBox_Mobile.Text.Trim();
                // The trimmed text must be numeric per MyTools.IsNum, exactly 11 characters long
                // and start with '1'. For example, "13800000000" passes, while "23800000000" or a
                // 10-digit number fails.
                if (!MyTools.IsNum(mobile) || mobile.Length != 11 || mobile[0] != '1')
                {
                    TrackBiddingManager.ClickV2Async(EBiddingModuleCodeV2.ClientV3, 6002000, @"申请试用弹窗-手机号码格式错误");
                    TextBox_Mobile.Focus();
                    this.Label_Error.Visibility = Visibility.Visible;
                    IsActionBusy = false;
                    return;
                }

                // The name is checked only after the mobile number passes, and whitespace-only
                // input counts as empty.
                if (this.TextBox_UserName.Text.Trim() != "")
                {
                    Label_Error.Visibility = Visibility.Hidden;

                    //藏盘Bug 修复
                    if (current_app_id == EProduct.guimiApp)
                    {
                        // guimiApp requests always report Automatic as their source, whatever the
                        // editor-bid flag is.
                        this.source_app_id = EProduct.Automatic;
                    }

                    // Post returns its result directly, so the click handler waits on the UI
                    // thread until the request completes.
                    var result = UserTrial.Post(new UserTrial.PostModel() { AppId = (long)current_app_id, SourceAppId = (long)source_app_id, Tel = mobile, Name = this.TextBox_UserName.Text.Trim() });
                    if (result.Status == ResutStatus.Success)
                    {
                        TrackBiddingManager.ClickV2Async(EBiddingModuleCodeV2.ClientV3, 6003000, @"申请试用-申请成功");
                        this.MoveNextEvent?.Invoke(EApplyView.ApplySuccess, null);

                    }
                    else
                    {
                        // This code still moves on to ApplySuccess, but passes true, which that
                        // view shows as its existing-account state.
                        if (result.Header.Code == 901004L)
                            this.MoveNextEvent?.Invoke(EApplyView.ApplySuccess, true);
                        else
                        {
                            // All other failures are logged with their header code and message,
                            // and a generic failure text is shown.
                            BidShenmaClientLog.Client.Print.Error($@"{result.Header.Code}===={result.Header.Msg}");
                            this.Label_Error.Text = @"申请失败，请使用电话联系管理员";
                            this.Label_Error.Visibility = Visibility.Visible;
                        }
                    }
                    IsActionBusy = false;
                }
                else
                {
                    this.Label_Error.Text = @"请输入您的姓名";
                    this.Label_Error.Visibility = Visibility.Visible;
                    IsActionBusy = false;
                }

            }
            catch (Exception ex)
            {
                // The busy flag is reset so the form can be used again; the error is only logged
                // and Label_Error is not updated.
                IsActionBusy = false;
                BidShenmaClientLog.Controls.Print.Error(@"申请试用接口调用异常:", ex);
            }
        }
        #endregion


        #region
        /// <summary>
        /// 更改产品显示
        /// </summary>
        private void UpdateTerrTableButton()
        {
            // Dims only the button that terrEnum currently names. A terrEnum value outside the
            // four cases leaves every button unchanged.
            switch (terrEnum)
            {
                case TerrEnum.BaiDu:
                    ApplyButton.SetTerrImg(this.Button_BaiDu, this.png_ApplyForATrial_baidu2);
                    ApplyButton.SetTerrLineVisibility(this.Button_BaiDu, Visibility.Hidden);
                    break;
                case TerrEnum.DianJing:
                    ApplyButton.SetTerrImg(this.Button_DianJing, this.png_ApplyForATrial_dianjing2);
                    ApplyButton.SetTerrLineVisibility(this.Button_DianJing, Visibility.Hidden);
                    break;
                case TerrEnum.ShenMa:
                    ApplyButton.SetTerrImg(this.Button_ShenMa, this.png_ApplyForATrial_shenma2);
                    ApplyButton.SetTerrLineVisibility(this.Button_ShenMa, Visibility.Hidden);
                    break;
                case TerrEnum.SouGou:
                    ApplyButton.SetTerrImg(this.Button_SouGou, this.png_ApplyForATrial_sougou2);
                    ApplyButton.SetTerrLineVisibility(this.Button_SouGou, Visibility.Hidden);
                    break;
                default:
                    break;
            }
        }

        public void SetValue(object data)
        {
            // Null or any value other than a boxed guimiApp EProduct takes the reset branch.
            if (data is EProduct appId && appId == EProduct.guimiApp)
            {
                current_app_id = appId;
                Border_Function_Tip.Visibility = Visibility.Visible;
                StackPanel_Product_Tip.Visibility = Visibility.Collapsed;
            }
            else
            {
                // Resets the tracked selection, the requested product and the button visuals to
                // ShenMa, and shows the engine picker again.
                this.InitImages();
                // Runs before terrEnum is reset so that the previously selected tab, if any, is
                // dimmed.
                UpdateTerrTableButton();
                terrEnum = TerrEnum.ShenMa;
                current_app_id = EProduct.shenma;
                source_app_id = EProduct.shenma;
                ApplyButton.SetTerrImg(this.Button_ShenMa, this.png_ApplyForATrial_shenma1);
                ApplyButton.SetTerrLineVisibility(this.Button_ShenMa, Visibility.Visible);
                StackPanel_Product_Tip.Visibility = Visibility.Visible;
                //自动出价为id为138
                if (AppGlobal.IsEditorBid)
                    source_app_id = EProduct.Automatic;
            }
        }

        public bool CanBack { get; set; }

        /// <summary>
        /// Raised with the next view and its data; the null-conditional calls mean a page with no
        /// subscriber simply stays put.
        /// </summary>
        public event Action<EApplyView, object> MoveNextEvent;
        
        #endregion
    }
}
