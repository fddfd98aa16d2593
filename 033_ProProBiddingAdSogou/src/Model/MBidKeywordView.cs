/*
 * Holds one bidding keyword row for display and binding, and raises PropertyChanged so a bound
 * view refreshes when a value changes. Most setters store the value, skip equal values, and then
 * notify both the property and the display strings that are computed from it. The Show and Des
 * getters build text from the stored fields on each read. Price and MobilePrice work with
 * InitPrice and InitMobilePrice to keep the change values and their signed text up to date. Copy
 * fills one row from another and then notifies the computed properties, and equality follows
 * KeyWordID.
 */
using Pro.Common;
using Pro.Common.Extensions;
using Pro.Model.Bidding;
using Pro.Model.Enum;
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;

namespace Pro.ProBiddingAd.Sogou.Model
{
    /// <summary>
    /// 竞价关键字的展现对象
    /// </summary>
    public class MBidKeywordView : INotifyPropertyChanged
    {

        #region Field
        /// <summary>
        /// ProSelected has no equality check, so every assignment raises its change event, even
        /// when the value is the same.
        /// </summary>
        private bool _proSelected;
        private long _groupid;
        private long _planid;
        private string _groupname;
        private string _planname;
        private long _keywordid;
        private string _keyworduuid;

        private string _keyword;

        private double _price;
        private long _quality;
        private Pro.Model.Enum.SogouEnum.MatchType _matchtype;
        private Pro.Model.Enum.SogouEnum.StatusAll _onlinestatus;

        private EBiddingPause _biddingpause;
        private string _foldername;

        private string _biddinguuid;
        private double _groupprice;

        private int _currentrank;
        private int _priority;
        private ECompleteStatus _status;
        private DateTime _begintime;

        private DateTime _endtime;

        private string _rankchange;
        private string _mobilerankchange;
        private string _pcpricechange;
        private string _mobilepricechange;
        private double _priceChangrangeValue;
        private double _priceMobileChangeValue;

        /// <summary>
        /// Both fields start at -1 cast to the enum rather than at a named member, so the getters
        /// return that raw value until a real status or way is assigned.
        /// </summary>
        private EBiddingStatus _biddingstatus = (EBiddingStatus)(-1);
        private EBiddingWays _ways = (EBiddingWays)(-1);
        /// <summary>
        /// Starting at 查看中 makes ShowCurrentRank read "查看" and keeps IsLookRankEnabled true until a
        /// position arrives.
        /// </summary>
        private EPostionType _postiontype = EPostionType.查看中;
        /// <summary>
        /// This field is public, so code that writes to it directly changes the value without
        /// raising IsLookRankEnabled; only the property setter notifies.
        /// </summary>
        public bool _islookrankenabled = true;

        private double _minbid;

        private double _maxbid;
        private int _adrankbegin;

        private int _adrankend;

        private EBiddingRulesType _type;
        private string _accountname;

        private string _accountid;
        private string _snapshotpath;
        private string _mobilesnapshotpath;

        private double _initPrice;
        private double _initMobileprice;
        private double _priceRatio;

        private double _mobilePrice;

        private int _currentmobilerank;
        private EPostionType _mobilepostiontype = EPostionType.查看中;
        private long _mobileQuality;
        public bool _islookmobilerankenabled = true;
        #endregion
        #region property
        /// <summary>
        /// Has no equality check, so every assignment notifies, even when the value is unchanged.
        /// </summary>
        public bool ProSelected { get { return _proSelected; } set { _proSelected = value; NotifyPropertyChanged("ProSelected"); } }


        /// <summary>
        /// Starts as "-" and is normally replaced by the Ways setter with "0", "1" or "-",
        /// depending on the attach text of the chosen way.
        /// </summary>
        private string _BiddingDevice = "-";

        public string BiddingDevice
        {
            get { return _BiddingDevice; }
            set { _BiddingDevice = value; NotifyPropertyChanged("BiddingDevice"); }
        }

        /// <summary>
        /// The four change-text properties are plain strings set from outside; each notifies only
        /// when the new text differs by string equality.
        /// </summary>
        public string RankChange
        {
            get { return _rankchange; }
            set { if (_rankchange != value) { _rankchange = value; NotifyPropertyChanged("RankChange"); } }
        }
        public string MobileRankChange
        {
            get { return _mobilerankchange; }
            set { if (_mobilerankchange != value) { _mobilerankchange = value; NotifyPropertyChanged("MobileRankChange"); } }
        }

        public string PCPriceChange
        {
            get { return _pcpricechange; }
            set { if (_pcpricechange != value) { _pcpricechange = value; NotifyPropertyChanged("PCPriceChange"); } }
        }
        public string MobilePriceChange
        {
            get { return _mobilepricechange; }
            set { if (_mobilepricechange != value) { _mobilepricechange = value; NotifyPropertyChanged("MobilePriceChange"); } }
        }

        /// <summary>
        /// Written by the Price and InitPrice setters as Price minus InitPrice. Notifying
        /// ShowPriceChangeValue as well keeps the signed text in step with the number.
        /// </summary>
        public double PriceChangeValue
        {
            get
            {
                return _priceChangrangeValue;
            }
            set
            {
                if (value != _priceChangrangeValue) { _priceChangrangeValue = value; NotifyPropertyChanged("PriceChangeValue"); NotifyPropertyChanged("ShowPriceChangeValue"); }
            }
        }
        /// <summary>
        /// Formats the difference with a sign and two decimals in the current culture. For example,
        /// 0.35 gives "+0.35", -1.2 gives "-1.20", and exactly 0 gives an empty string, so an
        /// unchanged price shows nothing.
        /// </summary>
        public string ShowPriceChangeValue
        {
            get
            {
                if (PriceChangeValue == 0) { return string.Empty; }
                if (PriceChangeValue > 0) { return "+" + PriceChangeValue.ToString("f2"); }
                return "-" + Math.Abs(PriceChangeValue).ToString("f2");
            }
        }

        /// <summary>
        /// Mirrors PriceChangeValue for the mobile price; it is written by the MobilePrice and
        /// InitMobilePrice setters.
        /// </summary>
        public double MobilePriceChangeValue
        {
            get
            {
                return _priceMobileChangeValue;
            }
            set
            {
                if (value != _priceMobileChangeValue) { _priceMobileChangeValue = value; NotifyPropertyChanged("MobilePriceChangeValue"); NotifyPropertyChanged("ShowMobilePriceChangeValue"); }
            }
        }
        /// <summary>
        /// Uses the same signed two-decimal rule as ShowPriceChangeValue. For example, -0.5 gives
        /// "-0.50" and 0 gives an empty string.
        /// </summary>
        public string ShowMobilePriceChangeValue
        {
            get
            {
                if (MobilePriceChangeValue == 0) { return string.Empty; }
                if (MobilePriceChangeValue > 0) { return "+" + MobilePriceChangeValue.ToString("f2"); }
                return "-" + Math.Abs(MobilePriceChangeValue).ToString("f2");
            }
        }
        /// <summary>
        /// PreAdUrl, BidUrl and LastAdUrl each default to "-" and notify only when the new text
        /// differs.
        /// </summary>
        private string _PreAdUrl = "-";

        public string PreAdUrl
        {
            get { return _PreAdUrl; }
            set { if (_PreAdUrl != value) { _PreAdUrl = value; NotifyPropertyChanged("PreAdUrl"); } }
        }
        private string _BidUrl = "-";

        public string BidUrl
        {
            get { return _BidUrl; }
            set { if (_BidUrl != value) { _BidUrl = value; NotifyPropertyChanged("BidUrl"); } }
        }
        private string _LastAdUrl = "-";

        public string LastAdUrl
        {
            get { return _LastAdUrl; }
            set { if (_LastAdUrl != value) { _LastAdUrl = value; NotifyPropertyChanged("LastAdUrl"); } }
        }

        /// <summary>
        /// Auto-property with no notification, so a bound view does not see later changes to it.
        /// Copy does not carry it over.
        /// </summary>
        public string SnapShotRegion { get; set; }


        /// <summary>
        /// MinBid, MaxBid, AdRankBegin, AdRankEnd and Type raise no change events, yet
        /// DisplayBidRuleDetail reads them. After changing them, DisplayBidRuleDetail has to be
        /// notified separately, as Copy does.
        /// </summary>
        public double MinBid
        {
            get { return _minbid; }
            set { _minbid = value; }
        }

        public double MaxBid
        {
            get { return _maxbid; }
            set { _maxbid = value; }
        }

        public int AdRankBegin
        {
            get { return _adrankbegin; }
            set { _adrankbegin = value; }
        }

        public int AdRankEnd
        {
            get { return _adrankend; }
            set { _adrankend = value; }
        }

        public EBiddingRulesType Type
        {
            get { return _type; }
            set { _type = value; }
        }

        /// <summary>
        /// Builds a short rule summary from Ways, Type, the rank range and the bid range. The
        /// attach text of Ways is split on '-': the first part picks the search or mobile wording,
        /// and the first two characters of the second part close the entry. Each call allocates a
        /// new zh-cn culture.
        /// </summary>
        public string DisplayBidRuleDetail
        {
            get
            {
                string result = string.Empty;
                // Set BiddingPause to -1 to hide the rule text entirely; the same test empties
                // BiddingShowSetting.
                if ((int)BiddingPause == -1) { return string.Empty; }
                //移动设备认定为：移动post端
                string waysAttach = Ways.GetAttachBinderData();
                // The split must yield at least two parts, and the second part needs at least two
                // characters, or waysString[1].Substring(0, 2) throws when a matched Type is
                // formatted.
                string[] waysString = waysAttach.Split(new char[] { '-' });
                // The prefix is always written first, so a first part other than "搜索" or "移动", or
                // a Type outside the cases, leaves only the prefix and "[" in the result.
                result += waysString[0] + ":[";
                if (waysString[0] == "搜索")
                {
                    switch (Type)
                    {
                        case EBiddingRulesType.首页最低出价:
                            // MinBid uses the zh-cn currency format and MaxBid uses the current
                            // culture's default format. For example, MinBid 1.5 and MaxBid 4 give
                            // "¥1.50-4".
                            result += "首页," + MinBid.ToString("c", new CultureInfo("zh-cn")) + "-" + MaxBid.ToString() +","+ waysString[1].Substring(0,2)+ "]";
                            break;
                        // Example trace for this case: with AdRankBegin 3, MinBid 1.5 and MaxBid
                        // 4, this appends "左3,¥1.50-4," plus the first two characters of the
                        // second split part, and then "]".
                        case EBiddingRulesType.左侧第XX位最低出价:
                            result += "左" + AdRankBegin + "," + MinBid.ToString("c", new CultureInfo("zh-cn")) + "-" + MaxBid.ToString() + "," + waysString[1].Substring(0, 2) + "]";
                            break;
                        case EBiddingRulesType.左侧XX到YY间位置最低出价:
                            result += "左" + AdRankBegin + "-" + AdRankEnd + "," + MinBid.ToString("c", new CultureInfo("zh-cn")) + "-" + MaxBid.ToString() + "," + waysString[1].Substring(0, 2) + "]";
                            break;
                        case EBiddingRulesType.右侧第XX位最低出价:
                            result += "右" + AdRankBegin + "," + MinBid.ToString("c", new CultureInfo("zh-cn")) + "-" + MaxBid.ToString() +","+ waysString[1].Substring(0,2)+"]";
                            break;
                        case EBiddingRulesType.右侧XX到YY间位置最低出价:
                            result += "右" + AdRankBegin + "-" + AdRankEnd + "," + MinBid.ToString("c", new CultureInfo("zh-cn")) + "-" + MaxBid.ToString() + "," + waysString[1].Substring(0, 2) + "]";
                            break;
                        case EBiddingRulesType.锁一万一最低出价:
                            result += "锁一," + MinBid.ToString("c", new CultureInfo("zh-cn")) + "-" + MaxBid.ToString() + "," + waysString[1].Substring(0, 2) + "]";
                            break;
                        default:
                            break;
                    }
                }
                else if (waysString[0] == "移动")
                {
                    // The mobile branch reuses the same Type values but writes 头 for the left-side
                    // rules and 底 for the right-side rules, matching the 头部 and 底部 labels in
                    // ShowMobileRank.
                    switch (Type)
                    {
                        case EBiddingRulesType.首页最低出价:
                            result += "首页," + MinBid.ToString("c", new CultureInfo("zh-cn")) + "-" + MaxBid.ToString() + "," + waysString[1].Substring(0, 2) + "]";
                            break;
                        case EBiddingRulesType.左侧第XX位最低出价:
                            result += "头" + AdRankBegin + "," + MinBid.ToString("c", new CultureInfo("zh-cn")) + "-" + MaxBid.ToString() + "," + waysString[1].Substring(0, 2) + "]";
                            break;
                        case EBiddingRulesType.左侧XX到YY间位置最低出价:
                            result += "头" + AdRankBegin + "-" + AdRankEnd + "," + MinBid.ToString("c", new CultureInfo("zh-cn")) + "-" + MaxBid.ToString() + "," + waysString[1].Substring(0, 2) + "]";
                            break;
                        case EBiddingRulesType.右侧第XX位最低出价:
                            result += "底" + AdRankBegin + "," + MinBid.ToString("c", new CultureInfo("zh-cn")) + "-" + MaxBid.ToString() + "," + waysString[1].Substring(0, 2) + "]";
                            break;
                        case EBiddingRulesType.右侧XX到YY间位置最低出价:
                            result += "底" + AdRankBegin + "-" + AdRankEnd + "," + MinBid.ToString("c", new CultureInfo("zh-cn")) + "-" + MaxBid.ToString() + "," + waysString[1].Substring(0, 2) + "]";
                            break;
                        case EBiddingRulesType.锁一万一最低出价:
                            result += "锁一," + MinBid.ToString("c", new CultureInfo("zh-cn")) + "-" + MaxBid.ToString() + "," + waysString[1].Substring(0, 2) + "]";
                            break;
                        default:
                            break;
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// AccountName always notifies on assignment, but AccountId raises no event at all.
        /// </summary>
        public string AccountName
        {
            get { return _accountname; }
            set
            {
                _accountname = value;
                NotifyPropertyChanged("AccountName");
            }
        }

        public string AccountId
        {
            get { return _accountid; }
            set { _accountid = value; }
        }

        /// <summary>
        /// Looks up the enum member named by _status through reflection and returns the
        /// SogouDescription of its ExceptionInfoAttribute. This needs _status to be a named
        /// ECompleteStatus member that carries that attribute; otherwise indexing the empty array
        /// throws.
        /// </summary>
        public string ShowStatus
        {
            get
            {
                //获得字段类型 
                Type ec = typeof(ECompleteStatus);

                //获得字段信息
                System.Reflection.MemberInfo[] mInfo = ec.GetMember(_status.ToString());

                //获得字段的自定义属性
                object[] attributes = mInfo[0].GetCustomAttributes(typeof(ExceptionInfoAttribute), false);

                // Only the first matching attribute is read; inherited attributes are not
                // searched, because the call passes false.
                return ((ExceptionInfoAttribute)attributes[0]).SogouDescription;
            }
        }

        /// <summary>
        /// Both snapshot path setters store the value without notifying, so a bound view sees a new
        /// path only after some other refresh.
        /// </summary>
        public string SnapShotPath
        {
            get { return _snapshotpath; }
            set { _snapshotpath = value; }
        }
        public string MobileSnapShotPath
        {
            get { return _mobilesnapshotpath; }
            set { _mobilesnapshotpath = value; }
        }

        /// <summary>
        /// A start price of 0 counts as not recorded and shows empty; any other value shows with
        /// two decimals, so 2 gives "2.00".
        /// </summary>
        public string ShowInitPrice
        {
            get
            {
                if (InitPrice == 0)
                {
                    return string.Empty;
                }
                return InitPrice.ToString("f2");
            }
        }

        public string ShowInitMobilePrice
        {
            get
            {
                if (InitMobilePrice == 0)
                {
                    return string.Empty;
                }
                return InitMobilePrice.ToString("f2");
            }
        }

        public double InitPrice
        {
            get { return _initPrice; }
            set
            {
                // A new start price recomputes PriceChangeValue as the Price setter does.
                if (value != _initPrice)
                {
                    _initPrice = value;
                    PriceChangeValue = value == 0 ? 0 : Price - value;
                    NotifyPropertyChanged("InitPrice");
                    NotifyPropertyChanged("ShowInitPrice");
                }

            }
        }

        public double InitMobilePrice
        {
            get { return _initMobileprice; }
            set
            {
                // A new mobile start price recomputes MobilePriceChangeValue as the MobilePrice setter does.
                if (value != _initMobileprice)
                {
                    _initMobileprice = value;
                    MobilePriceChangeValue = value == 0 ? 0 : MobilePrice - value;
                    NotifyPropertyChanged("InitMobilePrice");
                    NotifyPropertyChanged("ShowInitMobilePrice");
                }

            }
        }

        /// <summary>
        /// Notifies both the number and its formatted text. ShowPriceRatio always uses two
        /// decimals, so 0 shows as "0.00" and not as empty.
        /// </summary>
        public double PriceRatio
        {
            get { return _priceRatio; }
            set
            {
                if (value != _priceRatio)
                {
                    _priceRatio = value;
                    NotifyPropertyChanged("PriceRatio");
                    NotifyPropertyChanged("ShowPriceRatio");
                }
            }
        }

        public string ShowPriceRatio
        {
            get
            {
                return PriceRatio.ToString("f2");
            }
        }

        /// <summary>
        /// The change value is recomputed after the equality check, on every assignment, so setting
        /// the same mobile price again still refreshes MobilePriceChangeValue against the current
        /// InitMobilePrice.
        /// </summary>
        public double MobilePrice
        {
            get
            {
                return _mobilePrice;
            }
            set
            {
                if (value != _mobilePrice)
                {
                    _mobilePrice = value;
                    NotifyPropertyChanged("MobilePrice");
                    NotifyPropertyChanged("ShowMobilePrice");

                    NotifyPropertyChanged("Price");
                    NotifyPropertyChanged("ShowPrice");
                }
                // Example: with InitMobilePrice 1.20, setting MobilePrice to 1.50 gives
                // MobilePriceChangeValue 0.30 and the text "+0.30". With InitMobilePrice 0 the
                // change value stays 0.
                if (InitMobilePrice == 0)
                {
                    MobilePriceChangeValue = 0;
                }
                else
                {
                    MobilePriceChangeValue = MobilePrice - InitMobilePrice;
                }
            }
        }

        /// <summary>
        /// Unlike ShowPrice, this has no fallback to GroupPrice, so a mobile price of 0 shows
        /// "0.00".
        /// </summary>
        public string ShowMobilePrice
        {
            get
            {
                return _mobilePrice.ToString("f2");
            }
        }

        /// <summary>
        /// Notifies only ShowMobileRank, because the raw rank is shown through that text.
        /// </summary>
        public int CurrentMobileRank
        {
            get
            {
                return _currentmobilerank;
            }
            set
            {
                if (value != _currentmobilerank)
                {
                    _currentmobilerank = value;
                    NotifyPropertyChanged("ShowMobileRank");
                }
            }
        }

        /// <summary>
        /// A change of mobile position only notifies ShowMobileRank, which in turn updates
        /// IsLookMobileRankEnabled on its next read.
        /// </summary>
        public EPostionType MobilePostionType
        {
            get
            {
                return _mobilepostiontype;
            }
            set
            {
                if (value != _mobilepostiontype)
                {
                    _mobilepostiontype = value;
                    NotifyPropertyChanged("ShowMobileRank");
                }
            }
        }


        public bool IsLookMobileRankEnabled
        {
            get
            {
                return _islookmobilerankenabled;
            }
            set
            {
                if (value != _islookmobilerankenabled)
                {
                    _islookmobilerankenabled = value;
                    NotifyPropertyChanged("IsLookMobileRankEnabled");
                }
            }
        }
        /// <summary>
        /// Reading this getter has a side effect: it sets IsLookMobileRankEnabled to true only
        /// while the mobile position is 查看中, and that can raise the IsLookMobileRankEnabled change
        /// event during a read.
        /// </summary>
        public string ShowMobileRank
        {
            get
            {
                if (_mobilepostiontype == EPostionType.查看中) { IsLookMobileRankEnabled = true; } else { IsLookMobileRankEnabled = false; }
                // For the 点击 and 花费 ways, a 无展现 position returns "无" before the switch runs.
                if (_ways.Equals(EBiddingWays.点击) || _ways.Equals(EBiddingWays.花费)) { if (_mobilepostiontype == EPostionType.无展现) { return "无"; } }
                switch (_mobilepostiontype)
                {
                    case EPostionType.查看中:
                        IsLookMobileRankEnabled = true;
                        return "查看";
                    case EPostionType.左侧:
                        // Ranks 0 and 999 both count as no rank and show "无". For example, a left
                        // position with rank 2 shows "头部:2".
                        if (_currentmobilerank != 0 && _currentmobilerank != 999)
                        {
                            return "头部:" + _currentmobilerank;
                        }
                        else
                        {
                            return "无";
                        }
                    case EPostionType.右侧:
                        if (_currentmobilerank != 0 && _currentmobilerank != 999)
                        {
                            return "底部:" + _currentmobilerank;
                        }
                        else
                        {
                            return "无";
                        }
                    // A 徘徊中 position shows "查看中" and leaves the look button disabled, because only
                    // 查看中 enables it.
                    case EPostionType.徘徊中:
                        return "查看中";
                    case EPostionType.无展现:
                        return "无";
                    default:
                        return "无";
                }
            }
        }

        public long MobileQuality
        {
            get
            {
                return _mobileQuality;
            }
            set
            {
                if (value != _mobileQuality)
                {
                    _mobileQuality = value;
                    NotifyPropertyChanged("MobileQuality");
                }
            }
        }

        /// <summary>
        /// Also notifies PriorityValue, which shows "1" only when the priority is exactly 1.
        /// </summary>
        public int Priority
        {
            get { return _priority; }
            set
            {
                if (value != _priority)
                {
                    _priority = value;
                    NotifyPropertyChanged("Priority");
                    NotifyPropertyChanged("PriorityValue");
                }
            }
        }
        public DateTime BeginTime
        {
            get { return _begintime; }
            set
            {
                if (value != _begintime)
                {
                    _begintime = value;
                    NotifyPropertyChanged("BeginTime");
                }
            }
        }
        public DateTime Endtime
        {
            get { return _endtime; }
            set
            {
                if (value != _endtime)
                {
                    _endtime = value;
                    NotifyPropertyChanged("Endtime");
                }
            }
        }

        /// <summary>
        /// Notifies only ShowStatus, not Status itself, so a binding to Status does not refresh
        /// through this setter.
        /// </summary>
        public ECompleteStatus Status
        {
            get { return _status; }
            set
            {
                if (value != _status)
                {
                    _status = value;
                    NotifyPropertyChanged("ShowStatus");
                }
            }

        }
        public double GroupPrice
        {
            get { return _groupprice; }
            set { _groupprice = value; }
        }

        /// <summary>
        /// KeyWordID drives ToString, GetHashCode and Equals, so changing it on a row kept in a
        /// hash-based collection moves the row to a different bucket.
        /// </summary>
        public long KeyWordID
        {
            get { return _keywordid; }
            set
            {
                if (value != _keywordid)
                {
                    _keywordid = value;
                    NotifyPropertyChanged("KeyWordID");
                }
            }
        }

        public string Keyworduuid
        {
            get { return _keyworduuid; }
            set
            {
                if (value != _keyworduuid)
                {
                    _keyworduuid = value;
                    NotifyPropertyChanged("Keyworduuid");
                }
            }
        }

        public string KeyWord
        {
            get { return _keyword; }
            set
            {
                if (value != _keyword)
                {
                    _keyword = value;
                    NotifyPropertyChanged("KeyWord");
                }
            }
        }

        /// <summary>
        /// Notifies Price and its display names. As in the MobilePrice setter, the change value is
        /// recomputed after the equality check, so it follows InitPrice on every assignment.
        /// </summary>
        public double Price
        {
            get { return _price; }
            set
            {
                if (value != _price)
                {
                    _price = value;
                    NotifyPropertyChanged("Price");
                    NotifyPropertyChanged("ShowPrice");
                    NotifyPropertyChanged("MobilePrice");
                    NotifyPropertyChanged("MobileShowPrice");

                }

                // Example: with InitPrice 2.00, setting Price to 2.35 gives PriceChangeValue 0.35
                // and the text "+0.35". With InitPrice 0 the value is forced to 0.
                if (InitPrice == 0)
                {
                    PriceChangeValue = 0;
                }
                else
                {
                    PriceChangeValue = Price - InitPrice;
                }
            }
        }

        /// <summary>
        /// A zero keyword price falls back to the group price in angle brackets. For example, Price
        /// 0 with GroupPrice 1.2 shows "&lt;1.20&gt;".
        /// </summary>
        public string ShowPrice
        {
            get
            {
                if (Price == 0)
                {
                    return "<" + GroupPrice.ToString("f2") + ">";
                }
                else
                {
                    return Price.ToString("f2");
                }
            }
        }
        public long Quality
        {
            get { return _quality; }
            set
            {
                if (value != _quality)
                {
                    _quality = value;
                    NotifyPropertyChanged("Quality");
                }
            }
        }



        public Pro.Model.Enum.SogouEnum.MatchType MatchType
        {
            get { return _matchtype; }
            set
            {
                if (value != _matchtype)
                {
                    _matchtype = value;
                    NotifyPropertyChanged("MatchType");
                }

            }
        }

        public Pro.Model.Enum.SogouEnum.StatusAll OnlineStatus
        {
            get { return _onlinestatus; }
            set
            {
                if (value != _onlinestatus)
                {
                    _onlinestatus = value;
                    NotifyPropertyChanged("OnlineStatus");
                    NotifyPropertyChanged("OnlineStatusString");
                }
            }
        }

        /// <summary>
        /// There is no equality check. Every assignment re-derives BiddingDevice from the attach
        /// text and notifies both properties.
        /// </summary>
        public EBiddingWays Ways
        {
            get { return _ways; }
            set
            {
                _ways = value;
                //移动设备认定为：移动post端
                string waysAttach = _ways.GetAttachBinderData();
                // Text containing "搜索" is checked first, so text that contains both words gives
                // "0".
                if (waysAttach.Contains("搜索"))
                {
                    BiddingDevice = "0";
                }
                else if (waysAttach.Contains("移动"))
                {
                    BiddingDevice = "1";
                }
                else { BiddingDevice = "-"; }
                NotifyPropertyChanged("Ways");
            }
        }

        /// <summary>
        /// OnlineStatusString and MatchTypeString read the enum's attach text on each call.
        /// OnlineStatus notifies the string form when it changes; MatchType does not, so
        /// MatchTypeString refreshes only through Copy.
        /// </summary>
        public string OnlineStatusString
        {
            get { return this.OnlineStatus.GetAttachBinderData(); }
        }
        public string MatchTypeString
        {
            get { return this.MatchType.GetAttachBinderData(); }
        }

        public long GroupID
        {
            get { return _groupid; }
            set
            {
                if (value != _groupid)
                {
                    _groupid = value;
                    NotifyPropertyChanged("GroupID");
                }
            }
        }
        public string GroupName
        {
            get { return _groupname; }
            set
            {
                if (value != _groupname)
                {
                    _groupname = value;
                    NotifyPropertyChanged("GroupName");
                }
            }
        }
        public long PlanId
        {
            get { return _planid; }
            set
            {
                if (value != _planid)
                {
                    _planid = value;
                    NotifyPropertyChanged("PlanId");
                }
            }
        }
        public string PlanName
        {
            get { return _planname; }
            set
            {
                if (value != _planname)
                {
                    _planname = value;
                    NotifyPropertyChanged("PlanName");
                }
            }
        }

        public string FolderName
        {
            get
            {
                return _foldername;
            }
            set
            {
                if (value != _foldername)
                {
                    _foldername = value;
                    NotifyPropertyChanged("FolderName");
                }
            }
        }


        /// <summary>
        /// Notifies the numeric and descriptive forms as well. BiddingShowSetting and
        /// DisplayBidRuleDetail also depend on BiddingPause but are not notified here.
        /// </summary>
        public EBiddingPause BiddingPause
        {
            get
            {
                return _biddingpause;
            }
            set
            {
                if (value != _biddingpause)
                {
                    _biddingpause = value;
                    NotifyPropertyChanged("BiddingPause");
                    NotifyPropertyChanged("BiddingPauseValue");
                    NotifyPropertyChanged("BiddingPauseDes");
                }
            }
        }

        /// <summary>
        /// StatusValue depends on both BiddingStatus and BiddingPause, yet only this setter
        /// notifies it; a change of BiddingPause alone does not refresh StatusValue.
        /// </summary>
        public EBiddingStatus BiddingStatus
        {
            get
            {
                return _biddingstatus;
            }
            set
            {
                if (value != _biddingstatus)
                {
                    _biddingstatus = value;
                    NotifyPropertyChanged("BiddingStatus");
                    NotifyPropertyChanged("StatusValue");
                    NotifyPropertyChanged("StatusDes");
                }
            }
        }
        public string Biddinguuid
        {
            get { return _biddinguuid; }
            set
            {
                if (value != _biddinguuid)
                {
                    _biddinguuid = value;
                    NotifyPropertyChanged("Biddinguuid");
                }
            }
        }

        public int CurrentRank
        {
            get
            {
                return _currentrank;
            }
            set
            {
                if (value != _currentrank)
                {
                    _currentrank = value;
                    NotifyPropertyChanged("ShowCurrentRank");
                }
            }
        }

        public EPostionType PostionType
        {
            get
            {
                return _postiontype;
            }
            set
            {
                if (value != _postiontype)
                {
                    _postiontype = value;
                    NotifyPropertyChanged("ShowCurrentRank");
                }
            }
        }


        /// <summary>
        /// Besides callers of this setter, the ShowCurrentRank getter sets this value, so its
        /// displayed state follows the last read of the rank text.
        /// </summary>
        public bool IsLookRankEnabled
        {
            get
            {
                return _islookrankenabled;
            }
            set
            {
                if (value != _islookrankenabled)
                {
                    _islookrankenabled = value;
                    NotifyPropertyChanged("IsLookRankEnabled");
                }
            }
        }

        /// <summary>
        /// Gives the enum's underlying integer as text. For example, a pause value of -1 gives
        /// "-1".
        /// </summary>
        public string BiddingPauseValue
        {
            get { return ((int)this.BiddingPause).ToString(); }
        }
        public string StatusValue
        {
            get
            {
                // Reports "-1" when status is 关闭通道 and BiddingPause is anything other than 正在启动;
                // otherwise it reports the numeric status, so 关闭通道 with 正在启动 shows its own number.
                if (BiddingPause != EBiddingPause.正在启动 && BiddingStatus == EBiddingStatus.关闭通道) { return "-1"; } else return ((int)this.BiddingStatus).ToString();
            }
        }
        public string StatusDes
        {
            get { return this.BiddingStatus.GetAttachBinderData(); }
        }
        /// <summary>
        /// Collapses every priority other than 1 to "-1", so 0 and 2 read the same.
        /// </summary>
        public string PriorityValue
        {
            get { return Priority.Equals(1) ? Priority.ToString() : "-1"; }
        }
        /// <summary>
        /// Only 正在启动 and 正在暂停 have text; any other pause value, including -1, gives an empty
        /// string.
        /// </summary>
        public string BiddingPauseDes
        {
            get
            {
                switch (BiddingPause)
                {
                    case EBiddingPause.正在启动:
                        return "调价正处于启动状态";
                    case EBiddingPause.正在暂停:
                        return "调价正处于暂停状态";
                    default:
                        return string.Empty;
                }
            }
        }

        /// <summary>
        /// Returns the attach text of Ways unless BiddingPause is -1. The Ways setter does not
        /// notify this property, so Copy raises it explicitly.
        /// </summary>
        public string BiddingShowSetting
        {
            get
            {
                if ((int)BiddingPause == -1)
                {
                    return string.Empty;
                }
                return Ways.GetAttachBinderData();
            }
        }

        /// <summary>
        /// Gives the same position-to-text mapping as ShowMobileRank but with 左 and 右 labels, and
        /// without the early return for the 点击 or 花费 ways.
        /// </summary>
        public string ShowCurrentRank
        {
            get
            {
                // Reading the rank text sets IsLookRankEnabled, enabling it only for 查看中, so the
                // getter can raise a change event while the view is binding.
                if (_postiontype == EPostionType.查看中) { IsLookRankEnabled = true; } else { IsLookRankEnabled = false; }
                switch (_postiontype)
                {
                    case EPostionType.查看中:
                        IsLookRankEnabled = true;
                        return "查看";
                    case EPostionType.左侧:
                        // Ranks 0 and 999 show "无". For example, a right position with rank 4
                        // shows "右:4".
                        if (_currentrank != 0 && _currentrank != 999)
                        {
                            return "左:" + _currentrank;
                        }
                        else
                        {
                            return "无";
                        }
                    case EPostionType.右侧:
                        if (_currentrank != 0 && _currentrank != 999)
                        {
                            return "右:" + _currentrank;
                        }
                        else
                        {
                            return "无";
                        }

                    
                    case EPostionType.徘徊中:
                        return "查看中";
                    case EPostionType.无展现:
                        return "无";

                    default:
                        return "无";
                }
            }
        }
        #endregion
        #region notify

        /// <summary>
        /// PropertyChanged is raised for both stored and computed property names, and the names are
        /// plain strings that must match the property names exactly for bindings to react.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Does nothing when no handler is attached; otherwise it raises the event synchronously on
        /// the calling thread with this row as sender.
        /// </summary>
        protected void NotifyPropertyChanged(string info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }

        }


        #endregion




        #region 函数


        /// <summary>
        /// Returns only the keyword ID, so rows with the same ID produce the same text.
        /// </summary>
        public override string ToString()
        {

            return KeyWordID.ToString();
        }

        /// <summary>
        /// Hashes the ID's string form, so two rows with equal KeyWordID get equal hash codes
        /// whatever their other fields hold.
        /// </summary>
        public override int GetHashCode()
        {
            return this.ToString().GetHashCode();
        }

        /// <summary>
        /// Compares hash codes rather than fields, so two rows whose KeyWordID values are equal
        /// compare as equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            // The exact-type check means instances of a subclass are never equal to an
            // MBidKeywordView, even with the same KeyWordID.
            if (obj == null || typeof(MBidKeywordView) != obj.GetType()) return false;
            return this.GetHashCode() == obj.GetHashCode();
        }

        /// <summary>
        /// 把传入的竞价关键字展现对象属性中的值复制到该展现对象
        /// </summary>
        /// <param name="vmodel"></param>
        public void Copy(MBidKeywordView vmodel)
        {
            // Copies through the property setters, so each one notifies as it normally would.
            // Setters with equality checks stay silent when the value already matches. A null
            // vmodel throws on this first read. ProSelected, SnapShotRegion and IsLookRankEnabled
            // are not copied, so the target keeps its own values for them.
            this.AccountId = vmodel.AccountId;
            this.AccountName = vmodel.AccountName;
            this.AdRankBegin = vmodel.AdRankBegin;
            this.AdRankEnd = vmodel.AdRankEnd;
            this.BeginTime = vmodel.BeginTime;
            this.BiddingPause = vmodel.BiddingPause;
            this.BiddingStatus = vmodel.BiddingStatus;
            this.Biddinguuid = vmodel.Biddinguuid;
            this.CurrentRank = vmodel.CurrentRank;
            this.Endtime = vmodel.Endtime;
            this.FolderName = vmodel.FolderName;
            this.GroupID = vmodel.GroupID;
            this.GroupName = vmodel.GroupName;
            this.GroupPrice = vmodel.GroupPrice;
            this.KeyWord = vmodel.KeyWord;
            this.KeyWordID = vmodel.KeyWordID;
            this.Keyworduuid = vmodel.Keyworduuid;
            this.MatchType = vmodel.MatchType;
            this.MaxBid = vmodel.MaxBid;
            this.MinBid = vmodel.MinBid;
            this.MobileSnapShotPath = vmodel.MobileSnapShotPath;
            this.OnlineStatus = vmodel.OnlineStatus;
            this.PlanId = vmodel.PlanId;
            this.PlanName = vmodel.PlanName;
            this.PostionType = vmodel.PostionType;
            // Price and MobilePrice, and InitPrice and InitMobilePrice after them, each recompute
            // PriceChangeValue and MobilePriceChangeValue, so the copied row shows its own changes.
            this.Price = vmodel.Price;
            this.Priority = vmodel.Priority;
            this.Quality = vmodel.Quality;
            this.SnapShotPath = vmodel.SnapShotPath;
            this.Status = vmodel.Status;
            this.Type = vmodel.Type;
            // Assigning Ways derives a BiddingDevice value, but BiddingDevice is copied explicitly
            // further down, so the source row's device text is what remains.
            this.Ways = vmodel.Ways;
            this.MobilePostionType = vmodel.MobilePostionType;
            this.MobilePrice = vmodel.MobilePrice;
            this.MobileQuality = vmodel.MobileQuality;
            this.CurrentMobileRank = vmodel.CurrentMobileRank;
            this.InitMobilePrice = vmodel.InitMobilePrice;
            this.IsLookMobileRankEnabled = vmodel.IsLookMobileRankEnabled;
            this.PriceRatio = vmodel.PriceRatio;
            // Placed after Ways so that the copied device text overwrites the value the Ways
            // setter derived.
            this.BiddingDevice = vmodel.BiddingDevice;
            this.RankChange = vmodel.RankChange;
            this.MobileRankChange = vmodel.MobileRankChange;
            this.PCPriceChange = vmodel.PCPriceChange;
            this.MobilePriceChange = vmodel.MobilePriceChange;
            this.PreAdUrl = vmodel.PreAdUrl;
            this.BidUrl = vmodel.BidUrl;
            this.LastAdUrl = vmodel.LastAdUrl;
            // Placed last so the final PriceChangeValue is computed from the already copied Price,
            // with an InitPrice of 0 forcing it to 0.
            this.InitPrice = vmodel.InitPrice;
            #region 通知重新加载
            // These names are raised unconditionally, because several of their inputs (MinBid,
            // MaxBid, Type, GroupPrice, MatchType) have setters that notify nothing, and setters
            // with equality checks skip notifying unchanged values.
            NotifyPropertyChanged("BiddingPauseDes");
            NotifyPropertyChanged("BiddingPauseValue");
            NotifyPropertyChanged("BiddingShowSetting");
            NotifyPropertyChanged("DisplayBidRuleDetail");

            NotifyPropertyChanged("MatchTypeString");
            NotifyPropertyChanged("OnlineStatusString");
            NotifyPropertyChanged("PriorityValue");
            NotifyPropertyChanged("ShowCurrentRank");
            NotifyPropertyChanged("ShowPrice");
            NotifyPropertyChanged("ShowStatus");
            NotifyPropertyChanged("StatusDes");
            NotifyPropertyChanged("StatusValue");

            NotifyPropertyChanged("ShowInitPrice");
            NotifyPropertyChanged("ShowInitMobilePrice");
            NotifyPropertyChanged("ShowMobilePrice");
            NotifyPropertyChanged("ShowMobileRank");
            NotifyPropertyChanged("ShowPriceRatio");

            #endregion
        }
        #endregion

    }
}
