/*
 * Holds one account's row for display: identifiers, platform, object counts, and yesterday,
 * last-week and week-before figures for cost, impressions, clicks, click-through rate, cost per
 * click, conversions and conversion rate. Every property setter stores the value and raises
 * PropertyChanged with the property's own name through NotifyPropertyChanged, so bound views
 * re-read it. No figure is derived from another; callers set each one separately. Setting PlatType
 * is the only path that picks the platform icon: its setter calls SetCustom, which calls
 * SetPlatTypeImage, which assigns VPlatTypeImage for three known platforms.
 */
using System;
using System.ComponentModel;
using System.Windows.Media.Imaging;
using Pro.RoutedProtocol;

namespace Pro.DeskTopVip.Model
{
    /// <summary>
    /// 用户展现实体
    /// </summary>
    public class UserItemViewModel : INotifyPropertyChanged
    {

        /// <summary>
        /// Free-form identifier string; null and empty are stored as given, with no format check.
        /// </summary>
        private String accountuuid;

        public String Accountuuid
        {
            get { return accountuuid; }
            // The setter has no equality check, so assigning the same value still raises
            // PropertyChanged and bound views re-read it; the same holds for every setter in this
            // class.
            set 
            { 
                accountuuid = value;
                // The string passed must match the property name exactly, because a binding on
                // Accountuuid refreshes only on an event carrying that name.
                NotifyPropertyChanged("Accountuuid");
            }
        }        
        /// <summary>
        /// 平台
        /// </summary>
        private PlatformType _PlatType;
        /// <summary>
        /// 平台
        /// </summary>
        public PlatformType PlatType
        {
            // Setting the enum also recomputes VPlatTypeImage for the known platforms; other
            // values keep whatever image was last assigned.
            get { return _PlatType; }
            // _PlatType must be written before SetCustom runs, because SetPlatTypeImage switches
            // on the field, not on value.
            set 
            {
                _PlatType = value;
                NotifyPropertyChanged("PlatType");
                // The icon is recomputed from the platform, and views bound to it are told to
                // re-read it when the platform changes.
                SetCustom();
                // For a known platform, VPlatTypeImage's own setter has already raised this event,
                // so listeners get it twice. For any other platform this is the only raise, and
                // the image is the one left from before.
                NotifyPropertyChanged("VPlatTypeImage");
            }
        }

        /// <summary>
        /// 64-bit, so ids beyond the Int32 range fit; 0 until assigned.
        /// </summary>
        private Int64 accountid;
        /// <summary>
        /// 百度账户ID
        /// </summary>
        public Int64 Accountid
        {
            get { return accountid; }
            set
            {
                accountid = value;
                NotifyPropertyChanged("Accountid");
            }
        }

        /// <summary>
        /// Display name, stored as given; null is accepted.
        /// </summary>
        private String accountName;
        /// <summary>
        /// 百度账户名称
        /// </summary>
        public String AccountName
        {
            get { return accountName; }
            set
            {
                accountName = value;
                NotifyPropertyChanged("AccountName");
            }
        }

        /// <summary>
        /// The *Start counts and the plain counts further down are independent fields: nothing
        /// keeps PlanCountStart at or below PlanCount, and setting one never updates the other.
        /// </summary>
        private Int32 planCountStart;
        /// <summary>
        /// 有效计划数量
        /// </summary>
        public int PlanCountStart
        {
            get { return planCountStart; }
            set 
            {
                
                planCountStart = value;
                NotifyPropertyChanged("PlanCountStart");
            }
        }

        /// <summary>
        /// Field and property keep the spelling Gruop, and the name passed to NotifyPropertyChanged
        /// keeps it too, so bindings must use GruopCountStart to refresh.
        /// </summary>
        private Int32 gruopCountStart;
        /// <summary>
        /// 有效单元数量
        /// </summary>
        public int GruopCountStart
        {
            get { return gruopCountStart; }
            set 
            {
                
                gruopCountStart = value;
                NotifyPropertyChanged("GruopCountStart");
            }
        }

        private Int32 keywordCountStart;
        /// <summary>
        /// 有效关键词数量
        /// </summary>
        public int KeywordCountStart
        {
            get { return keywordCountStart; }
            set 
            {
                
                keywordCountStart = value;
                NotifyPropertyChanged("KeywordCountStart");
            }
        }

        private Int32 ideaCountStart;
        /// <summary>
        /// 有效创意数量
        /// </summary>
        public int IdeaCountStart
        {
            get { return ideaCountStart; }
            set 
            {
                
                ideaCountStart = value;
                NotifyPropertyChanged("IdeaCountStart");
            }
        }

        /// <summary>
        /// Total count, set on its own; PlanCountStart is not touched when this changes.
        /// </summary>
        private Int32 planCount;
        /// <summary>
        /// 计划数量
        /// </summary>
        public int PlanCount
        {
            get { return planCount; }
            set 
            {
                
                planCount = value;
                NotifyPropertyChanged("PlanCount");
            }
        }

        private Int32 groupCount;
        /// <summary>
        /// 单元数量
        /// </summary>
        public int GroupCount
        {
            get { return groupCount; }
            set 
            {
                
                groupCount = value;
                NotifyPropertyChanged("GroupCount");
            }
        }

        private Int32 keywordCount;
        /// <summary>
        /// 关键词数量
        /// </summary>
        public int KeywordCount
        {
            get { return keywordCount; }
            set 
            {
                
                keywordCount = value;
                NotifyPropertyChanged("KeywordCount");
            }
        }

        private Int32 ideaCount;
        /// <summary>
        /// 创意数量
        /// </summary>
        public int IdeaCount
        {
            get { return ideaCount; }
            set 
            {
                
                ideaCount = value;
                NotifyPropertyChanged("IdeaCount");
            }
        }

        /// <summary>
        /// Cost figures are doubles stored unrounded; any currency formatting is left to whoever
        /// displays them.
        /// </summary>
        private Double cost;
        /// <summary>
        /// 昨日消费
        /// </summary>
        public double Cost
        {
            get { return cost; }
            set 
            {
                
                cost = value;
                NotifyPropertyChanged("Cost");
            }
        }

        private Double costLastWeek;
        /// <summary>
        /// 上周消费
        /// </summary>
        public double CostLastWeek
        {
            get { return costLastWeek; }
            set 
            {
                
                costLastWeek = value;
                NotifyPropertyChanged("CostLastWeek");
            }
        }

        private Double costLastLastWeek;
        /// <summary>
        /// 上上周消费
        /// </summary>
        public double CostLastLastWeek
        {
            get { return costLastLastWeek; }
            set 
            {
                
                costLastLastWeek = value;
                NotifyPropertyChanged("CostLastLastWeek");
            }
        }

        /// <summary>
        /// Impression and click counts are Int32, while the conversion figures further down are
        /// doubles.
        /// </summary>
        private Int32 impression;
        /// <summary>
        /// 昨日展现
        /// </summary>
        public int Impression
        {
            get { return impression; }
            set 
            {
                
                impression = value;
                NotifyPropertyChanged("Impression");
            }
        }

        private Int32 impressionLastWeek;
        /// <summary>
        /// 上周展现
        /// </summary>
        public int ImpressionLastWeek
        {
            get { return impressionLastWeek; }
            set 
            {
                
                impressionLastWeek = value;
                NotifyPropertyChanged("ImpressionLastWeek");
            }
        }

        private Int32 impressionLastLastWeek;
        /// <summary>
        /// 上上周展现
        /// </summary>
        public int ImpressionLastLastWeek
        {
            get { return impressionLastLastWeek; }
            set 
            {
                
                impressionLastLastWeek = value;
                NotifyPropertyChanged("ImpressionLastLastWeek");
            }
        }

        /// <summary>
        /// Field, property and event name all use Chick for yesterday's clicks while the weekly
        /// ones use Click, so a binding must use Chick to reach this value.
        /// </summary>
        private Int32 chick;
        /// <summary>
        /// 昨日点击
        /// </summary>
        public int Chick
        {
            get { return chick; }
            set 
            {
                
                chick = value;
                NotifyPropertyChanged("Chick");
            }
        }

        private Int32 clickLastWeek;
        /// <summary>
        /// 上周点击
        /// </summary>
        public int ClickLastWeek
        {
            get { return clickLastWeek; }
            set 
            {
                
                clickLastWeek = value;
                NotifyPropertyChanged("ClickLastWeek");
            }
        }

        private Int32 clickLastLastWeek;
        /// <summary>
        /// 上上周点击
        /// </summary>
        public int ClickLastLastWeek
        {
            get { return clickLastLastWeek; }
            set 
            {
                
                clickLastLastWeek = value;
                NotifyPropertyChanged("ClickLastLastWeek");
            }
        }

        /// <summary>
        /// Rates are stored as given and not computed from Chick and Impression; setting those
        /// never changes this value, so the rate stays whatever was last assigned.
        /// </summary>
        private Double clickThroughRate;
        /// <summary>
        /// 昨日点击率
        /// </summary>
        public double ClickThroughRate
        {
            get { return clickThroughRate; }
            set 
            {
                
                clickThroughRate = value;
                NotifyPropertyChanged("ClickThroughRate");
            }
        }

        private Double clickThroughRateLastWeek;
        /// <summary>
        /// 上周点击率
        /// </summary>
        public double ClickThroughRateLastWeek
        {
            get { return clickThroughRateLastWeek; }
            set 
            {
                
                clickThroughRateLastWeek = value;
                NotifyPropertyChanged("ClickThroughRateLastWeek");
            }
        }

        private Double clickThroughRateLastLastWeek;
        /// <summary>
        /// 上上周点击率
        /// </summary>
        public double ClickThroughRateLastLastWeek
        {
            get { return clickThroughRateLastLastWeek; }
            set 
            {
                
                clickThroughRateLastLastWeek = value;
                NotifyPropertyChanged("ClickThroughRateLastLastWeek");
            }
        }

        /// <summary>
        /// Assigned directly, not derived from Cost divided by Chick, so a zero click count never
        /// reaches a division here.
        /// </summary>
        private Double costPerClick;
        /// <summary>
        /// 昨日点击价格
        /// </summary>
        public double CostPerClick
        {
            get { return costPerClick; }
            set 
            {
                
                costPerClick = value;
                NotifyPropertyChanged("CostPerClick");
            }
        }

        private Double costPerClickLastWeek;
        /// <summary>
        /// 上周点击价格
        /// </summary>
        public double CostPerClickLastWeek
        {
            get { return costPerClickLastWeek; }
            set 
            {
                
                costPerClickLastWeek = value;
                NotifyPropertyChanged("CostPerClickLastWeek");
            }
        }

        private Double costPerClickLastLastWeek;
        /// <summary>
        /// 上上周点击价格
        /// </summary>
        public double CostPerClickLastLastWeek
        {
            get { return costPerClickLastLastWeek; }
            set 
            {
                
                costPerClickLastLastWeek = value;
                NotifyPropertyChanged("CostPerClickLastLastWeek");
            }
        }

        /// <summary>
        /// A double, unlike the Int32 click and impression counts, so fractional conversion values
        /// are kept.
        /// </summary>
        private Double conversion;
        /// <summary>
        /// 昨日转化
        /// </summary>
        public double Conversion
        {
            get { return conversion; }
            set 
            {
                
                conversion = value;
                NotifyPropertyChanged("Conversion");
            }
        }

        private Double conversionLastWeek;
        /// <summary>
        /// 上周转化
        /// </summary>
        public double ConversionLastWeek
        {
            get { return conversionLastWeek; }
            set 
            {
                
                conversionLastWeek = value;
                NotifyPropertyChanged("ConversionLastWeek");
            }
        }

        private Double conversionLastLastWeek;
        /// <summary>
        /// 上上周转化
        /// </summary>
        public double ConversionLastLastWeek
        {
            get { return conversionLastLastWeek; }
            set 
            {
                
                conversionLastLastWeek = value;
                NotifyPropertyChanged("ConversionLastLastWeek");
            }
        }

        /// <summary>
        /// Stored as given, like the click-through rates; no link to Conversion or Chick is kept.
        /// </summary>
        private Double conversionRate;
        /// <summary>
        /// 昨日转化率
        /// </summary>
        public double ConversionRate
        {
            get { return conversionRate; }
            set 
            {
                
                conversionRate = value;
                NotifyPropertyChanged("ConversionRate");
            }
        }

        private Double conversionRateLastWeek;
        /// <summary>
        /// 上周转化率
        /// </summary>
        public double ConversionRateLastWeek
        {
            get { return conversionRateLastWeek; }
            set 
            {
                
                conversionRateLastWeek = value;
                NotifyPropertyChanged("ConversionRateLastWeek");
            }
        }

        private Double conversionRateLastLastWeek;
        /// <summary>
        /// 上上周转化率
        /// </summary>
        public double ConversionRateLastLastWeek
        {
            get { return conversionRateLastLastWeek; }
            set 
            {
                
                conversionRateLastLastWeek = value;
                NotifyPropertyChanged("ConversionRateLastLastWeek");
            }
        }


        /// <summary>
        /// Raised from every property setter, including from inside VPlatTypeImage's setter when
        /// PlatType changes to a known platform.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Protected, so derived classes can raise change events for their own properties through
        /// the same helper.
        /// </summary>
        protected void NotifyPropertyChanged(string info)
        {
            // With no subscriber attached the call does nothing, so setting properties before any
            // view binds raises no event.
            if (this.PropertyChanged != null)
            {
                // The sender is this item and the argument carries only the property name;
                // listeners read the new value back from the property.
                this.PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        /// <summary>
        /// 平台图标
        /// </summary>
        private BitmapImage _PlatTypeImage;
        /// <summary>
        /// 平台图标
        /// </summary>
        public BitmapImage VPlatTypeImage
        {
            // Null on a new instance until PlatType is set to a known platform, even if the enum's
            // default value is one of them, because only the PlatType setter loads an icon.
            get { return _PlatTypeImage; }
            set 
            {
                // Can also be assigned directly; a later PlatType set to a known platform replaces
                // it, while any other platform value keeps it.
                _PlatTypeImage = value;
                NotifyPropertyChanged("VPlatTypeImage");
            }
        }
        /// <summary>
        /// 自定义类型
        /// </summary>
        private void SetCustom()
        {
            // Only forwards to SetPlatTypeImage; PlatType's setter reaches the icon through this
            // call.
            SetPlatTypeImage();
        }
        /// <summary>
        /// 平台类型
        /// </summary>
        private void SetPlatTypeImage()
        {
            // Switches on the stored field, so it sees the value PlatType's setter has just
            // written.
            switch (_PlatType)
            {
                case PlatformType.BaiduSem:
                    // Each call builds a new BitmapImage, so setting the same platform twice
                    // yields a new object and a fresh change event; the path starts with a slash
                    // and is marked RelativeOrAbsolute, so it is kept as a relative URI.
                    VPlatTypeImage=new BitmapImage(new Uri("/Images/Platform/Baidu-15.png", UriKind.RelativeOrAbsolute));
                    break;
                case PlatformType.QH360:
                    VPlatTypeImage=new BitmapImage(new Uri("/Images/Platform/360-15.png", UriKind.RelativeOrAbsolute));
                    break;
                case PlatformType.Sogou:
                    VPlatTypeImage = new BitmapImage(new Uri("/Images/Platform/Sogou-15.png", UriKind.RelativeOrAbsolute));
                    break;
                // Any other platform value leaves VPlatTypeImage as it was, which may be null or
                // an earlier platform's icon.
                default: break;
            }
        }
    }
}
