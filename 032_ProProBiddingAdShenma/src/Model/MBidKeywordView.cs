using System;
using System.ComponentModel;
using Pro.Common;
using Pro.Model.Bidding;
using Pro.Model.Enum;

namespace Pro.ProBiddingAd.Shenma.Model
{
    /// <summary>
    /// A keyword under bidding as the bidding grid shows it: the keyword, its bid row, its rule and the last ranks found.
    /// </summary>
    public partial class MBidKeywordView : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string name)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(name));
        }

        private string _biddinguuid;
        public string Biddinguuid { get { return _biddinguuid; } set { _biddinguuid = value; OnPropertyChanged("Biddinguuid"); } }
        private long _keyWordID;
        public long KeyWordID { get { return _keyWordID; } set { _keyWordID = value; OnPropertyChanged("KeyWordID"); } }
        private string _keyworduuid;
        public string Keyworduuid { get { return _keyworduuid; } set { _keyworduuid = value; OnPropertyChanged("Keyworduuid"); } }
        private string _keyWord;
        public string KeyWord { get { return _keyWord; } set { _keyWord = value; OnPropertyChanged("KeyWord"); } }
        private string _accountId;
        public string AccountId { get { return _accountId; } set { _accountId = value; OnPropertyChanged("AccountId"); } }
        private string _accountName;
        public string AccountName { get { return _accountName; } set { _accountName = value; OnPropertyChanged("AccountName"); } }
        private long _planId;
        public long PlanId { get { return _planId; } set { _planId = value; OnPropertyChanged("PlanId"); } }
        private string _planName;
        public string PlanName { get { return _planName; } set { _planName = value; OnPropertyChanged("PlanName"); } }
        private long _groupID;
        public long GroupID { get { return _groupID; } set { _groupID = value; OnPropertyChanged("GroupID"); } }
        private string _groupName;
        public string GroupName { get { return _groupName; } set { _groupName = value; OnPropertyChanged("GroupName"); } }
        private ShenmaEnum.MatchType _matchType;
        public ShenmaEnum.MatchType MatchType { get { return _matchType; } set { _matchType = value; OnPropertyChanged("MatchType"); } }
        private long _quality;
        public long Quality { get { return _quality; } set { _quality = value; OnPropertyChanged("Quality"); } }
        private long _mobileQuality;
        public long MobileQuality { get { return _mobileQuality; } set { _mobileQuality = value; OnPropertyChanged("MobileQuality"); } }
        private ShenmaEnum.OnlineStatus _onlineStatus;
        public ShenmaEnum.OnlineStatus OnlineStatus { get { return _onlineStatus; } set { _onlineStatus = value; OnPropertyChanged("OnlineStatus"); } }
        private ECompleteStatus _status;
        public ECompleteStatus Status { get { return _status; } set { _status = value; OnPropertyChanged("Status"); } }
        private double _price;
        public double Price { get { return _price; } set { _price = value; OnPropertyChanged("Price"); } }
        private double _mobilePrice;
        public double MobilePrice { get { return _mobilePrice; } set { _mobilePrice = value; OnPropertyChanged("MobilePrice"); } }
        private double _initPrice;
        public double InitPrice { get { return _initPrice; } set { _initPrice = value; OnPropertyChanged("InitPrice"); } }
        private double _initMobilePrice;
        public double InitMobilePrice { get { return _initMobilePrice; } set { _initMobilePrice = value; OnPropertyChanged("InitMobilePrice"); } }
        private double _groupPrice;
        public double GroupPrice { get { return _groupPrice; } set { _groupPrice = value; OnPropertyChanged("GroupPrice"); } }
        private double _priceRatio;
        public double PriceRatio { get { return _priceRatio; } set { _priceRatio = value; OnPropertyChanged("PriceRatio"); } }
        private string _pCPriceChange;
        public string PCPriceChange { get { return _pCPriceChange; } set { _pCPriceChange = value; OnPropertyChanged("PCPriceChange"); } }
        private string _mobilePriceChange;
        public string MobilePriceChange { get { return _mobilePriceChange; } set { _mobilePriceChange = value; OnPropertyChanged("MobilePriceChange"); } }
        private EBiddingWays _ways;
        public EBiddingWays Ways { get { return _ways; } set { _ways = value; OnPropertyChanged("Ways"); OnPropertyChanged("BiddingShowSetting"); } }
        private EBiddingPause _biddingPause;
        public EBiddingPause BiddingPause { get { return _biddingPause; } set { _biddingPause = value; OnPropertyChanged("BiddingPause"); OnPropertyChanged("BiddingPauseShow"); OnPropertyChanged("BiddingStatusShow"); OnPropertyChanged("BiddingShowSetting"); } }
        private EBiddingStatus _biddingStatus;
        public EBiddingStatus BiddingStatus { get { return _biddingStatus; } set { _biddingStatus = value; OnPropertyChanged("BiddingStatus"); OnPropertyChanged("BiddingStatusShow"); } }
        private EBiddingRulesType _type;
        public EBiddingRulesType Type { get { return _type; } set { _type = value; OnPropertyChanged("Type"); } }
        private double _minBid;
        public double MinBid { get { return _minBid; } set { _minBid = value; OnPropertyChanged("MinBid"); } }
        private double _maxBid;
        public double MaxBid { get { return _maxBid; } set { _maxBid = value; OnPropertyChanged("MaxBid"); } }
        private int _adRankBegin;
        public int AdRankBegin { get { return _adRankBegin; } set { _adRankBegin = value; OnPropertyChanged("AdRankBegin"); } }
        private int _adRankEnd;
        public int AdRankEnd { get { return _adRankEnd; } set { _adRankEnd = value; OnPropertyChanged("AdRankEnd"); } }
        private string _folderName;
        public string FolderName { get { return _folderName; } set { _folderName = value; OnPropertyChanged("FolderName"); } }
        private string _brRegion;
        public string BrRegion { get { return _brRegion; } set { _brRegion = value; OnPropertyChanged("BrRegion"); } }
        private EPostionType _postionType;
        public EPostionType PostionType { get { return _postionType; } set { _postionType = value; OnPropertyChanged("PostionType"); } }
        private int _currentRank;
        public int CurrentRank { get { return _currentRank; } set { _currentRank = value; OnPropertyChanged("CurrentRank"); } }
        private string _rankChange;
        public string RankChange { get { return _rankChange; } set { _rankChange = value; OnPropertyChanged("RankChange"); } }
        private EPostionType _mobilePostionType;
        public EPostionType MobilePostionType { get { return _mobilePostionType; } set { _mobilePostionType = value; OnPropertyChanged("MobilePostionType"); } }
        private int _currentMobileRank;
        public int CurrentMobileRank { get { return _currentMobileRank; } set { _currentMobileRank = value; OnPropertyChanged("CurrentMobileRank"); } }
        private string _mobileRankChange;
        public string MobileRankChange { get { return _mobileRankChange; } set { _mobileRankChange = value; OnPropertyChanged("MobileRankChange"); } }
        private string _snapShotRegion;
        public string SnapShotRegion { get { return _snapShotRegion; } set { _snapShotRegion = value; OnPropertyChanged("SnapShotRegion"); } }
        private string _snapShotPath;
        public string SnapShotPath { get { return _snapShotPath; } set { _snapShotPath = value; OnPropertyChanged("SnapShotPath"); } }
        private string _mobileSnapShotPath;
        public string MobileSnapShotPath { get { return _mobileSnapShotPath; } set { _mobileSnapShotPath = value; OnPropertyChanged("MobileSnapShotPath"); } }
        private string _bidUrl;
        public string BidUrl { get { return _bidUrl; } set { _bidUrl = value; OnPropertyChanged("BidUrl"); } }
        private string _preAdUrl;
        public string PreAdUrl { get { return _preAdUrl; } set { _preAdUrl = value; OnPropertyChanged("PreAdUrl"); } }
        private string _lastAdUrl;
        public string LastAdUrl { get { return _lastAdUrl; } set { _lastAdUrl = value; OnPropertyChanged("LastAdUrl"); } }
        // The way's text ("搜索-…" or "移动-…"), as the Sogou page's view gives it; empty for a row with no rule (-1, Default).
        public string BiddingShowSetting { get { return (int)BiddingPause <= 0 ? string.Empty : Ways.GetAttachBinderData(); } }
        // The state's and the running/paused texts for the grid's 调价状态 and 启用/暂停 columns, as the way's above.
        public string BiddingStatusShow { get { return (int)BiddingPause <= 0 ? string.Empty : BiddingStatus.GetAttachBinderData(); } }
        public string BiddingPauseShow { get { return (int)BiddingPause <= 0 ? string.Empty : BiddingPause.GetAttachBinderData(); } }
        private string _displayBidRuleDetail;
        public string DisplayBidRuleDetail { get { return _displayBidRuleDetail; } set { _displayBidRuleDetail = value; OnPropertyChanged("DisplayBidRuleDetail"); } }
        private string _showMobileRank;
        public string ShowMobileRank { get { return _showMobileRank; } set { _showMobileRank = value; OnPropertyChanged("ShowMobileRank"); } }
        private bool _isLookRankEnabled;
        public bool IsLookRankEnabled { get { return _isLookRankEnabled; } set { _isLookRankEnabled = value; OnPropertyChanged("IsLookRankEnabled"); } }
        private bool _isLookMobileRankEnabled;
        public bool IsLookMobileRankEnabled { get { return _isLookMobileRankEnabled; } set { _isLookMobileRankEnabled = value; OnPropertyChanged("IsLookMobileRankEnabled"); } }
        private bool _proSelected;
        public bool ProSelected { get { return _proSelected; } set { _proSelected = value; OnPropertyChanged("ProSelected"); } }
    }
}
