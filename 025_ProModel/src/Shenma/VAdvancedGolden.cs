/*
 * Turns the raw values of an advanced creative into display-ready members for a WPF view. Each
 * V-prefixed property stores a formatted string, image or cell object and raises PropertyChanged
 * through the inherited NotifyPropertyChanged, so a bound view refreshes whenever a setter runs.
 * The Set methods derive these members from the underlying state: enum states become text through
 * GetAttachBinderData, report metrics become formatted numbers, and the image comes from a web
 * address, a local file or Base64 data. CustomDisplay runs all of them in one pass. Copy transfers
 * both the base data and the already-formatted display members from another instance.
 */
using System;
using System.Windows.Media;
using MelriRio.Data;
using Pro.Log;
using Pro.Common.Extensions;
using Pro.Model.Enum;
using Pro.Error.ShenmaError;
using System.Windows;
using System.Windows.Media.Imaging;
using System.IO;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Pro.Common;

namespace Pro.Model.Shenma
{
    /// <summary>
    /// 万象轻享
    /// </summary>
    public class VAdvancedGolden : MAdvancedGolden
    {
        /// <summary>
        /// 显示点击
        /// </summary> 
        private string _VRClick;
        /// <summary>  
        /// 显示点击
        /// </summary>  
        public string VRClick
        {
            get { return _VRClick; }
            set
            {
                // The setter always raises the notification, even when the new string equals the
                // old one; the other display properties behave the same way.
                _VRClick = value;
                NotifyPropertyChanged("VRClick");
            }
        }
        /// <summary>
        /// 显示消费
        /// </summary> 
        private string _VRCost;
        /// <summary>  
        /// 显示消费
        /// </summary>  
        public string VRCost
        {
            get { return _VRCost; }
            set
            {
                _VRCost = value;
                NotifyPropertyChanged("VRCost");
            }
        }
        /// <summary>
        /// 显示单次点击成本
        /// </summary> 
        private string _VRCpc;
        /// <summary>  
        /// 显示单次点击成本
        /// </summary>  
        public string VRCpc
        {
            get { return _VRCpc; }
            set
            {
                _VRCpc = value;
                NotifyPropertyChanged("VRCpc");
            }
        }
        /// <summary>
        /// 显示点击率
        /// </summary> 
        private string _VRCtr;
        /// <summary>  
        /// 显示点击率
        /// </summary>  
        public string VRCtr
        {
            get { return _VRCtr; }
            set
            {
                _VRCtr = value;
                NotifyPropertyChanged("VRCtr");
            }
        }
        /// <summary>
        /// 显示展现
        /// </summary> 
        private string _VRImpression;
        /// <summary>  
        /// 显示展现
        /// </summary>  
        public string VRImpression
        {
            get { return _VRImpression; }
            set
            {
                _VRImpression = value;
                NotifyPropertyChanged("VRImpression");
            }
        }
        /// <summary>
        /// 设置显示点击
        /// </summary>
        public void SetVRClick()
        {
            // Reads RClick at the moment of the call; VRClick does not follow later changes to
            // RClick until this runs again.
            VRClick = RClick.ToString();
        }

        /// <summary>
        /// 设置显示消费
        /// </summary>
        public void SetVRCost()
        {
            // Format "F" gives fixed-point text with the culture's default number of decimals; for
            // instance, 12.5 becomes 12.50 when that default is two.
            VRCost = RCost.ToString("F");
        }
        /// <summary>
        /// 设置显示单次点击成本
        /// </summary>
        public void SetVRCpc()
        {
            // Uses the same fixed-point formatting as the cost, applied to the cost per click.
            VRCpc = RCpc.ToString("F");
        }
        /// <summary>
        /// 设置显示点击率
        /// </summary>
        public void SetVRCtr()
        {
            // Zero is shown as a bare 0 without a percent sign, and the division is skipped.
            if (RCtr == 0)
            {
                VRCtr = "0";
                return;
            }
            // RCtr is stored scaled by MyTools.CtrMultiples, so dividing by it and multiplying by
            // 100 gives a percentage. For example, if RCtr is one fortieth of CtrMultiples, ctr is
            // 2.5.
            double ctr = (double)RCtr / (double)MyTools.CtrMultiples * 100;
            // Any positive value below one hundredth of a percent, and any negative RCtr, lands
            // here and is shown as <0.01% instead of being rounded.
            if (ctr < 0.01)
            {
                VRCtr = "<0.01%";
                return;
            }
           // The two-decimal text is converted back to a number before display, so the shown value
           // carries at most two decimals; for example, 33.3333 becomes "33.33" and is shown as
           // 33.33%.
           string rctr = ctr.ToString("F2");
            //创意个数越多，平台数据越难分解处理准确，偶尔会出现部分数据异常的情况。

            ctr = MyConvert.ToDouble(rctr);
            // Values above 100 are clamped, so the display never exceeds 100%; a computed 104.17
            // shows as 100%.
            if (ctr>100)
            {
                ctr = 100;
            }
            VRCtr = ctr+ "%";
        }

        /// <summary>
        /// 设置显示展现
        /// </summary>
        public void SetVRImpression()
        {
            VRImpression = RImpression.ToString();
        }

        /// <summary>
        /// 图片
        /// </summary> 
        private ImageSource _VGoldenLogoUrl;
        /// <summary>  
        /// 图片
        /// </summary>  
        public ImageSource VGoldenLogoUrl
        {
            get { return _VGoldenLogoUrl; }
            set
            {
                _VGoldenLogoUrl = value;
                NotifyPropertyChanged("VGoldenLogoUrl");
            }
        }

        /// <summary>
        /// 分组本身是否暂停
        /// </summary>
        public ShenmaEnum.Status GroupPause { get; set; }

        /// <summary>
        /// 计划本身是否暂停
        /// </summary>
        public ShenmaEnum.Status PlanPause { get; set; }

        /// <summary>
        /// 是否选择
        /// </summary>
        private bool _ProSelected;
        /// <summary>
        /// 是否选择
        /// </summary>
        public bool ProSelected
        {
            // The selection flag is only stored and announced here; nothing in this class reads
            // it.
            get { return _ProSelected; }
            set
            {
                _ProSelected = value;
                NotifyPropertyChanged("ProSelected");
            }
        }

        /// <summary>
        /// 分组名称
        /// </summary> 
        private string _VGroupName;
        /// <summary>  
        /// 分组名称
        /// </summary>  
        public string VGroupName
        {
            get { return _VGroupName; }
            set
            {
                _VGroupName = value;
                NotifyPropertyChanged("VGroupName");
            }
        }

        /// <summary>
        /// 分组状态
        /// </summary> 
        private String _VGroupPause;
        /// <summary>  
        /// 分组状态
        /// </summary>  
        public String VGroupPause
        {
            get { return _VGroupPause; }
            set
            {
                _VGroupPause = value;
                NotifyPropertyChanged("VGroupPause");
            }
        }

        /// <summary>
        /// 在线状态
        /// </summary> 
        private string _VOnlineStatus;
        /// <summary>  
        /// 在线状态
        /// </summary>  
        public string VOnlineStatus
        {
            get { return _VOnlineStatus; }
            set
            {
                _VOnlineStatus = value;
                NotifyPropertyChanged("VOnlineStatus");
            }
        }

        /// <summary>
        /// 设置状态
        /// </summary> 
        private string _VPause;
        /// <summary>  
        /// 设置状态
        /// </summary>  
        public string VPause
        {
            get { return _VPause; }
            set
            {
                _VPause = value;
                NotifyPropertyChanged("VPause");
            }
        }

        /// <summary>
        /// 计划名称
        /// </summary> 
        private string _VPlanName;
        /// <summary>  
        /// 计划名称
        /// </summary>  
        public string VPlanName
        {
            get { return _VPlanName; }
            set
            {
                _VPlanName = value;
                NotifyPropertyChanged("VPlanName");
            }
        }

        /// <summary>
        /// 计划状态
        /// </summary> 
        private string _VPlanPause;
        /// <summary>  
        /// 计划状态
        /// </summary>  
        public string VPlanPause
        {
            get { return _VPlanPause; }
            set
            {
                _VPlanPause = value;
                NotifyPropertyChanged("VPlanPause");
            }
        }
        /// <summary>
        /// 转化时间
        /// </summary> 
        private string _VUpdateTime;
        /// <summary>  
        /// 转化时间
        /// </summary>  
        public string VUpdateTime
        {
            get { return _VUpdateTime; }
            set
            {
                _VUpdateTime = value;
                NotifyPropertyChanged("VUpdateTime");
            }
        }
        /// <summary>
        /// 浅拷贝
        /// </summary>
        public void Copy(VAdvancedGolden vmodel)
        {
            // A null source is ignored and leaves this instance unchanged. base.Copy transfers the
            // MAdvancedGolden data first, then CopyMember adds the display members declared in
            // this class.
            if (vmodel != null)
            {
                base.Copy((MAdvancedGolden)vmodel);
                CopyMember(vmodel);
            }
        }

        /// <summary>
        /// 展示样式
        /// </summary>
        public void CustomDisplay()
        {
            // Each setter raises its own PropertyChanged, so one call produces one notification
            // per display member. Tag, LocalState, the states and the R metrics must already hold
            // their final values, because every line reads them at this moment.
            SetVGoldenImgUrl();
            SetVPause();
            SetVPlanPause();
            SetVGroupPause();
            SetVErrorImage();
            SetVTagImage();
            SetVOnlineStatus();
            SetVUpdateTime();
            //数据显示
            SetVRCost();
            SetVRCpc();
            SetVRClick();
            SetVRImpression();
            SetVRCtr();

        }

        /// <summary>
        /// 分组状态
        /// </summary>
        public void SetVGroupPause()
        {
            // GetAttachBinderData turns the enum value into its display text; the plan, creative
            // and online states below use the same conversion.
            VGroupPause = GroupPause.GetAttachBinderData();
        }

        /// <summary>
        /// 设置显示在线状态
        /// </summary>
        public void SetVOnlineStatus()
        {
            VOnlineStatus = OnlineStatus.GetAttachBinderData();
        }

        /// <summary>
        /// 图片转换
        /// </summary>
        public void SetVGoldenImgUrl()
        {
            // ImgUrl takes priority over Img. When ImgUrl is non-empty, Img is never consulted,
            // even if the address or file cannot be used.
            if (!string.IsNullOrEmpty(ImgUrl))
            {
                if (ImgUrl.StartsWith("http://") || ImgUrl.StartsWith("https://"))
                {
                    // Both http and https addresses are passed straight to BitmapImage as absolute
                    // URIs.
                    BitmapImage bi = new BitmapImage(new Uri(ImgUrl, UriKind.Absolute));
                    VGoldenLogoUrl = bi;
                    return;
                }
                else
                {
                    // Anything else is treated as a local file path and used only if the file
                    // exists. A missing file clears the image rather than falling back to Img.
                    if (File.Exists(ImgUrl))
                    {
                        BitmapImage bi = new BitmapImage(new Uri(ImgUrl, UriKind.Absolute));
                        VGoldenLogoUrl = bi;
                        return;
                    }
                    VGoldenLogoUrl = null;
                    return;
                }
            }
            // Img holds the picture as Base64 text. Convert.FromBase64String throws
            // FormatException if that text is not valid Base64.
            if (!string.IsNullOrEmpty(Img))
            {
                byte[] bytes = Convert.FromBase64String(Img);
                BitmapImage bit3 = new BitmapImage();
                // WPF requires StreamSource to be assigned between BeginInit and EndInit. EndInit
                // applies the in-memory bytes as the image source.
                bit3.BeginInit();
                bit3.StreamSource = new MemoryStream(bytes);
                bit3.EndInit();
                VGoldenLogoUrl = bit3;
                return;
            }
            // Neither ImgUrl nor Img has content, so any previous image is cleared.
            VGoldenLogoUrl = null;
        }

        /// <summary>
        /// 状态
        /// </summary>
        public void SetVPause()
        {
            VPause = Pause.GetAttachBinderData();
        }

        /// <summary>
        /// 设置计划状态
        /// </summary>
        public void SetVPlanPause()
        {
            VPlanPause = PlanPause.GetAttachBinderData();
        }

        /// <summary>
        /// 设置转化时间
        /// </summary>
        public void SetVUpdateTime()
        {
            // UpdateTime is formatted with the shared pattern in MyTools.UpdateTimeFormat.
            VUpdateTime = UpdateTime.ToString(MyTools.UpdateTimeFormat);
        }

        /// <summary>
        /// Assigns the source's display members directly instead of recomputing them, so
        /// VGoldenLogoUrl ends up referring to the same image object as the source. GroupPause and
        /// PlanPause are copied along with their text, so the raw state and the shown state match.
        /// </summary>
        private void CopyMember(VAdvancedGolden o)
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
            this.VGoldenLogoUrl = o.VGoldenLogoUrl;

            //for report
            this.VRCost = o.VRCost;
            this.VRCpc = o.VRCpc;
            this.VRClick = o.VRClick;
            this.VRImpression = o.VRImpression;
            this.VRCtr = o.VRCtr;
        }

        //以下是自定义区域
        /// <summary>
        /// 错误提示视图
        /// </summary> 
        private ErrorImageCell _VErrorImage;
        /// <summary>  
        /// 错误提示视图
        /// </summary>  
        public ErrorImageCell VErrorImage
        {
            get { return _VErrorImage; }
            set
            {
                _VErrorImage = value;
                NotifyPropertyChanged("VErrorImage");
            }
        }

        /// <summary>
        /// 标签视图
        /// </summary> 
        private TagImageCell _VTagImage;
        /// <summary>  
        /// 标签视图 
        /// </summary>  
        public TagImageCell VTagImage
        {
            get { return _VTagImage; }
            set
            {
                _VTagImage = value;
                NotifyPropertyChanged("VTagImage");
            }
        }

        /// <summary>
        /// 增加错误提示信息
        /// </summary>
        public void SetVErrorImage()
        {
            // The message is looked up from LocalState through ShenmaHeaderError, with null passed
            // as the second argument.
            string msg = ShenmaHeaderError.GetValidationResult(LocalState, null).Message;
            int state = 0;
            // Any non-zero LocalState gives state 1 and zero gives state 0; the looked-up message
            // is attached in both cases.
            if (LocalState != 0)
            {
                state = 1;
            }
            VErrorImage = new ErrorImageCell(state, msg);
        }

        /// <summary>
        /// 增加标签视图(标签,文本)
        /// </summary>
        public void SetVTagImage()
        {
            // The label text is computed once before the switch and is used by every branch.
            string content = Tag.GetAttachBinderData();
            switch (Tag)
            {
                // Add and CutAdd share one case body because the empty label falls through; Delete
                // and CutDelete pair up the same way.
                case ShenmaEnum.OnlineType.Add:   //利用break特点
                case ShenmaEnum.OnlineType.CutAdd:
                    VTagImage = new TagImageCell(TagType.Add, content);
                    break;
                case ShenmaEnum.OnlineType.Delete:
                case ShenmaEnum.OnlineType.CutDelete:
                    VTagImage = new TagImageCell(TagType.Delete, content);
                    break;
                case ShenmaEnum.OnlineType.Update:
                    VTagImage = new TagImageCell(TagType.Update, content);
                    break;
                // Every other Tag value gets TagType.None but still shows its text.
                default:
                    VTagImage = new TagImageCell(TagType.None, content);
                    break;
            }
        }

    }
}
