/*
 * Adds display-ready text, image and cell properties to the MAdvancedImgLink model so a bound view
 * can show one creative row. CustomDisplay rebuilds every display field from the base data by
 * calling each Set method in turn, and each display setter raises NotifyPropertyChanged with a
 * ConfigDataName key so the view refreshes. Copy takes the base data first and then the already
 * formatted display values, so a copied row needs no new CustomDisplay call. GroupPause and
 * PlanPause hold raw status values without notification; their shown text comes from
 * SetVGroupPause and SetVPlanPause.
 */
using System;
using static Pro.Model.Enum.ShenmaEnum;
using Pro.Common.Extensions;
using Pro.Common;
using Pro.Error.ShenmaError;
using System.Windows.Media.Imaging;
using System.Windows.Media;
using System.IO;
using MelriRio.Data;

namespace Pro.Model.Shenma
{
    public class VAdvancedImgLink : MAdvancedImgLink
    {
        #region 基本数据
        private string _rClick;
        private string _rCost;
        private string _rCpc;
        private string _rCtr;
        private string _rimpression;
        /// <summary>
        /// Each metric setter notifies under the ConfigDataName key of the metric itself (Click,
        /// Cost, Cpc, Ctr, Impression), not under a name of its own, so bindings on that key
        /// refresh when the formatted text changes.
        /// </summary>
        public string VRClick { get { return this._rClick; } set { this._rClick = value; this.NotifyPropertyChanged(ConfigDataName.Click); } }
        public string VRCost { get { return this._rCost; } set { this._rCost = value; this.NotifyPropertyChanged(ConfigDataName.Cost); } }
        public string VRCpc { get { return this._rCpc; } set { this._rCpc = value; this.NotifyPropertyChanged(ConfigDataName.Cpc); } }
        public string VRCtr { get { return this._rCtr; } set { this._rCtr = value;this.NotifyPropertyChanged(ConfigDataName.Ctr); } }
        public string VRImpression { get { return this._rimpression; } set { this._rimpression = value; this.NotifyPropertyChanged(ConfigDataName.Impression); } }
        #endregion
        #region 设置VR数据
        public void SetVRClick()
        {
            VRClick = RClick.ToString();
        }
        public void SetVRCost()
        {
            // Cost and Cpc share MyTools.MoneyFormat, so both columns show money with the same
            // pattern.
            this.VRCost = this.RCost.ToString(MyTools.MoneyFormat);
        }
        public void SetVRCpc()
        {
            this.VRCpc = this.RCpc.ToString(MyTools.MoneyFormat);
        }
        /// <summary>
        /// RCtr holds the rate scaled by MyTools.CtrMultiples; dividing by that factor gives a
        /// fraction and multiplying by 100 gives a percent. For example, a raw value equal to half
        /// of CtrMultiples gives 50 and shows "50%".
        /// </summary>
        public void SetVRCtr()
        {
            if (this.RCtr == 0)
            {
                this.VRCtr = "0.00%";
            }
            else
            {
                // The cast to double makes the division floating point, so a raw value smaller
                // than CtrMultiples still gives a fraction.
                double ctrValue =  (double)(RCtr) / MyTools.CtrMultiples * 100 ;
                // Rates under 0.01 percent would round to zero at two decimals anyway, and
                // negative rates also land here, so both show "0.00%".
                if (ctrValue < 0.01)
                {
                    VRCtr = "0.00%";
                }
                else
                {
                    // Rounding to two decimals through a string and parsing back lets the
                    // concatenation below drop trailing zeros: 12.50 shows as "12.5%" and 3.00 as
                    // "3%", unlike the fixed "0.00%" of the zero cases.
                    string ctrValueStr = ctrValue.ToString("#0.00");
                    ctrValue = (MyConvert.ToDouble(ctrValueStr));
                    // Rates above 100 percent are clamped, so the column never shows more than
                    // "100%".
                    if (ctrValue > 100)
                    {
                        ctrValue = 100;
                    }
                    this.VRCtr = ctrValue + "%";
                }
            }
        }
        public void SetVRImpression()
        {
           VRImpression = RImpression.ToString();
        }
        #endregion
        #region 图片显示
        private ImageSource _imgLinkLogoUrl;
        public ImageSource VImgLinkLogoUrl { get { return this._imgLinkLogoUrl; } set { this._imgLinkLogoUrl = value; this.NotifyPropertyChanged(ConfigDataName.ImgLinkLogoUrl); } }
        #endregion
        #region 暂停状态
        /// <summary>
        /// The raw pause statuses raise no change notification; the view reads their text through
        /// VGroupPause and VPlanPause, which SetVGroupPause and SetVPlanPause fill.
        /// </summary>
        private Pro.Model.Enum.ShenmaEnum.Status _groupPause;
        public Pro.Model.Enum.ShenmaEnum.Status GroupPause { get { return this._groupPause; } set { this._groupPause = value; } }

        private Pro.Model.Enum.ShenmaEnum.Status _planPause;
        public Pro.Model.Enum.ShenmaEnum.Status PlanPause { get { return this._planPause; } set { this._planPause = value; } }
        #endregion

        private bool _proSelected;
        public bool ProSelected { get { return this._proSelected; } set { this._proSelected = value; this.NotifyPropertyChanged(ConfigDataName.ProSelected); } }
        #region 显示字段
        private string _groupName;
        private string _groupPause2;
        private string _onlineStatus;
        private string _pause;
        private string _planName;
        private string _planPause2;
        private string _updateTime;
        public string VGroupName { get { return this._groupName; } set { this._groupName = value; this.NotifyPropertyChanged(ConfigDataName.GroupName); } }
        public string VGroupPause { get { return this._groupPause2; } set { this._groupPause2 = value; this.NotifyPropertyChanged(ConfigDataName.GroupPause); } }
        public string VOnlineStatus { get { return this._onlineStatus; } set { this._onlineStatus = value; this.NotifyPropertyChanged(ConfigDataName.OnlineStatus); } }
        public string VPause { get { return this._pause; } set { this._pause = value; this.NotifyPropertyChanged(ConfigDataName.Pause); } }
        public string VPlanName { get { return this._planName; } set { this._planName = value; this.NotifyPropertyChanged(ConfigDataName.PlanName); } }
        public string VPlanPause { get { return this._planPause2; } set { this._planPause2 = value; this.NotifyPropertyChanged(ConfigDataName.PlanPause); } }
        public string VUpdateTime { get { return this._updateTime; } set {this._updateTime=value; this.NotifyPropertyChanged(ConfigDataName.UpdateTime); } }
        #endregion
        #region 复制 自制扩展
        /// <summary>
        /// A null source is ignored and leaves this row unchanged. The cast picks the base class
        /// Copy overload for the model data instead of calling this method again.
        /// </summary>
        public void Copy(VAdvancedImgLink vmodel)
        {
            if (vmodel != null)
            {
                this.Copy((MAdvancedImgLink)vmodel);
                this.AddExtensionAboutCopy(vmodel);
            }
        }
        /// <summary>
        /// Display values are taken as they are rather than derived again, so this row shows
        /// exactly what the source showed, even if the source was never refreshed after its data
        /// changed.
        /// </summary>
        private void AddExtensionAboutCopy(VAdvancedImgLink o)
        {
            this.VUpdateTime = o.VUpdateTime;
            this.VPlanName = o.VPlanName;
            this.PlanPause = o.PlanPause;
            this.VPlanPause = o.VPlanPause;
            this.VGroupName = o.VGroupName;
            this.GroupPause = o.GroupPause;
            this.VGroupPause = o.VGroupPause;
            this.VPause = o.VPause;
            this.VErrorImage = o.VErrorImage;
            this.VTagImage = o.VTagImage;
            this.VOnlineStatus = o.VOnlineStatus;
            this.VImgLinkLogoUrl = o.VImgLinkLogoUrl;
            this.VRCost = o.VRCost;
            this.VRCpc = o.VRCpc;
            this.VRClick = o.VRClick;
            this.VRImpression = o.VRImpression;
            this.VRCtr = o.VRCtr;
        }

        /// <summary>
        /// The tag that marks creatives with the same texts: the hash of all of them.
        /// </summary>
        public long GetRepeatTag()
        {
            // Only content fields go into the hash; status, statistics and update time do not, so
            // creatives differing only in those get the same tag.
            return MyTools.GetRepeatTag(Title, Img, ImgUrl, Description, DisplayUrl, DestinationUrl, SubDescription1, SubDescriptionUrl1, SubDescription2, SubDescriptionUrl2);
        }
        #endregion
        #region 自动生成
        /// <summary>
        /// Call after the base fields are loaded or changed; every display field is derived from
        /// base data, and no step here reads another step's output.
        /// </summary>
        public void CustomDisplay()
        {
            this.SetVImgLinkImgUrl();
            this.SetVPause();
            this.SetVPlanPause();
            this.SetVGroupPause();
            this.SetVErrorImage();
            this.SetVTagImage();
            this.SetVOnlineStatus();
            this.SetVUpdateTime();
            this.SetVRCost();
            this.SetVRCpc();
            this.SetVRClick();
            this.SetVRImpression();
            this.SetVRCtr();
        }
        public void SetVGroupPause()
        {
            this.VGroupPause = this.GroupPause.GetAttachBinderData();
        }
        public void SetVOnlineStatus()
        {
            this.VOnlineStatus = this.OnlineStatus.GetAttachBinderData();
        }
        /// <summary>
        /// ImgUrl takes priority over the inline Img data. A web address is loaded from its URI, a
        /// local path only when the file exists, and any other case clears the image.
        /// </summary>
        public void SetVImgLinkImgUrl()
        {
            #region 控制图片
            if (!string.IsNullOrEmpty(this.ImgUrl))
            {
                if (this.ImgUrl.StartsWith("http://") || this.ImgUrl.StartsWith("https://"))
                {
                    // WPF fetches web images for BitmapImage in the background, so the picture may
                    // appear after this call returns.
                    BitmapImage tempIcon = new BitmapImage(new Uri(this.ImgUrl, UriKind.Absolute));
                    this.VImgLinkLogoUrl = tempIcon;
                }
                else
                {
                    if (File.Exists(this.ImgUrl))
                    {
                        BitmapImage tempIcon = new BitmapImage(new Uri(this.ImgUrl, UriKind.Absolute));
                        VImgLinkLogoUrl = tempIcon;
                    }
                    else
                    {
                        this.VImgLinkLogoUrl = null;
                    }
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(this.Img))
                {
                    // Img holds the picture as Base64 text; FromBase64String throws
                    // FormatException when the text is not valid Base64.
                    byte[] imgBytes = System.Convert.FromBase64String(Img);
                    BitmapImage tempImg = new BitmapImage();
                    // StreamSource may only be set between BeginInit and EndInit; EndInit starts
                    // the decoding from the in-memory stream.
                    tempImg.BeginInit();
                    tempImg.StreamSource = new MemoryStream(imgBytes);
                    tempImg.EndInit();
                    this.VImgLinkLogoUrl = tempImg;
                }
                else
                {
                    this.VImgLinkLogoUrl = null;
                }
            }
            #endregion
        }
        public void SetVPause()
        {
            this.VPause = this.Pause.GetAttachBinderData();
        }
        public void SetVPlanPause()
        {
            this.VPlanPause = this.PlanPause.GetAttachBinderData();
        }
        public void SetVUpdateTime()
        {
            // UpdateTime is shown with the shared MyTools.UpdateTimeFormat pattern.
            this.VUpdateTime = this.UpdateTime.ToString(MyTools.UpdateTimeFormat);
        }
        #endregion
        #region 显示提示列
        private ErrorImageCell _errorImage;
        private TagImageCell _tagImage;
        public ErrorImageCell VErrorImage { get { return this._errorImage; } set { this._errorImage = value; this.NotifyPropertyChanged(ConfigDataName.ErrorImage); } }
        public TagImageCell VTagImage { get { return this._tagImage; } set { this._tagImage = value; this.NotifyPropertyChanged(ConfigDataName.TagImage); } }
        #endregion
        #region 自动生成 错误信息列 标记信息列
        public void SetVErrorImage()
        {
            // The message comes from validating LocalState; the level is 1 for any nonzero state
            // and 0 otherwise, so the cell marks the row only when its state is nonzero.
            string strMessage = ShenmaHeaderError.GetValidationResult(LocalState, null).Message;
            int level = 0;
            if (LocalState != 0)
            {
                level = 1;
            }
            VErrorImage = new ErrorImageCell(level, strMessage);
        }

        /// <summary>
        /// The tag text always comes from the attached binder data of Tag, while the switch picks
        /// the icon kind: Add and CutAdd show as New, Delete and CutDelete as Delete, Update as
        /// Modify, and every other value as Normal.
        /// </summary>
        public void SetVTagImage()
        {
            var data = Tag.GetAttachBinderData();
            switch (Tag)
            {
                #region 新
                case Pro.Model.Enum.ShenmaEnum.OnlineType.Add:
                case Pro.Model.Enum.ShenmaEnum.OnlineType.CutAdd:
                    {
                        VTagImage = new TagImageCell(TagType.New, data);
                        break;
                    }
                #endregion
                #region 删除
                case Pro.Model.Enum.ShenmaEnum.OnlineType.Delete:
                case Pro.Model.Enum.ShenmaEnum.OnlineType.CutDelete:
                    {
                        VTagImage = new TagImageCell(TagType.Delete, data);
                        break;
                    }
                #endregion
                #region 修改
                case Pro.Model.Enum.ShenmaEnum.OnlineType.Update:
                    {
                        VTagImage = new TagImageCell(TagType.Modify, data);
                        break;
                    }
                #endregion
                default:
                    {
                        VTagImage = new TagImageCell(TagType.Normal, data);
                        break;
                    }
            }
        }
        #endregion
    }
}
