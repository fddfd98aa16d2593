using System;
using Pro.Model.Enum;

namespace Pro.Model.Shenma
{
    /// <summary>
    /// One row of the local Shenma_KeyWord table. Every value setter raises its Is* flag and sends a change
    /// notice only when the value really changes; the flag stays up until a caller lowers it.
    /// </summary>
    public partial class MKeyWord : ShenmaModelBase
    {
        private string _keyWorduuid;
        public bool IsKeyWorduuid { get; set; }
        public string KeyWorduuid { get { return _keyWorduuid; } set { if (!Equals(value, _keyWorduuid)) { IsKeyWorduuid = true; _keyWorduuid = value; NotifyPropertyChanged("KeyWorduuid"); } } }
        public void SetKeyWorduuid(string value) { KeyWorduuid = value; }
        private long _keyWordID;
        public bool IsKeyWordID { get; set; }
        public long KeyWordID { get { return _keyWordID; } set { if (!Equals(value, _keyWordID)) { IsKeyWordID = true; _keyWordID = value; NotifyPropertyChanged("KeyWordID"); } } }
        public void SetKeyWordID(long value) { KeyWordID = value; }
        private string _planuuid;
        public bool IsPlanuuid { get; set; }
        public string Planuuid { get { return _planuuid; } set { if (!Equals(value, _planuuid)) { IsPlanuuid = true; _planuuid = value; NotifyPropertyChanged("Planuuid"); } } }
        public void SetPlanuuid(string value) { Planuuid = value; }
        private long _planID;
        public bool IsPlanID { get; set; }
        public long PlanID { get { return _planID; } set { if (!Equals(value, _planID)) { IsPlanID = true; _planID = value; NotifyPropertyChanged("PlanID"); } } }
        public void SetPlanID(long value) { PlanID = value; }
        private string _groupuuid;
        public bool IsGroupuuid { get; set; }
        public string Groupuuid { get { return _groupuuid; } set { if (!Equals(value, _groupuuid)) { IsGroupuuid = true; _groupuuid = value; NotifyPropertyChanged("Groupuuid"); } } }
        public void SetGroupuuid(string value) { Groupuuid = value; }
        private long _groupID;
        public bool IsGroupID { get; set; }
        public long GroupID { get { return _groupID; } set { if (!Equals(value, _groupID)) { IsGroupID = true; _groupID = value; NotifyPropertyChanged("GroupID"); } } }
        public void SetGroupID(long value) { GroupID = value; }
        private long _localState;
        public bool IsLocalState { get; set; }
        public long LocalState { get { return _localState; } set { if (!Equals(value, _localState)) { IsLocalState = true; _localState = value; NotifyPropertyChanged("LocalState"); } } }
        public void SetLocalState(long value) { LocalState = value; }
        private ShenmaEnum.OnlineType _tag;
        public bool IsTag { get; set; }
        public ShenmaEnum.OnlineType Tag { get { return _tag; } set { if (!Equals(value, _tag)) { IsTag = true; _tag = value; NotifyPropertyChanged("Tag"); } } }
        public void SetTag(ShenmaEnum.OnlineType value) { Tag = value; }
        private ShenmaEnum.OnlineType _tagBackup;
        public bool IsTagBackup { get; set; }
        public ShenmaEnum.OnlineType TagBackup { get { return _tagBackup; } set { if (!Equals(value, _tagBackup)) { IsTagBackup = true; _tagBackup = value; NotifyPropertyChanged("TagBackup"); } } }
        public void SetTagBackup(ShenmaEnum.OnlineType value) { TagBackup = value; }
        private long _repeatTag;
        public bool IsRepeatTag { get; set; }
        public long RepeatTag { get { return _repeatTag; } set { if (!Equals(value, _repeatTag)) { IsRepeatTag = true; _repeatTag = value; NotifyPropertyChanged("RepeatTag"); } } }
        public void SetRepeatTag(long value) { RepeatTag = value; }
        private ShenmaEnum.Status _pause;
        public bool IsPause { get; set; }
        public ShenmaEnum.Status Pause { get { return _pause; } set { if (!Equals(value, _pause)) { IsPause = true; _pause = value; NotifyPropertyChanged("Pause"); } } }
        public void SetPause(ShenmaEnum.Status value) { Pause = value; }
        private ShenmaEnum.Status _pauseBackup;
        public bool IsPauseBackup { get; set; }
        public ShenmaEnum.Status PauseBackup { get { return _pauseBackup; } set { if (!Equals(value, _pauseBackup)) { IsPauseBackup = true; _pauseBackup = value; NotifyPropertyChanged("PauseBackup"); } } }
        public void SetPauseBackup(ShenmaEnum.Status value) { PauseBackup = value; }
        private ShenmaEnum.ColumnState _pauseTag;
        public bool IsPauseTag { get; set; }
        public ShenmaEnum.ColumnState PauseTag { get { return _pauseTag; } set { if (!Equals(value, _pauseTag)) { IsPauseTag = true; _pauseTag = value; NotifyPropertyChanged("PauseTag"); } } }
        public void SetPauseTag(ShenmaEnum.ColumnState value) { PauseTag = value; }
        private ShenmaEnum.OnlineStatus _onlineStatus;
        public bool IsOnlineStatus { get; set; }
        public ShenmaEnum.OnlineStatus OnlineStatus { get { return _onlineStatus; } set { if (!Equals(value, _onlineStatus)) { IsOnlineStatus = true; _onlineStatus = value; NotifyPropertyChanged("OnlineStatus"); } } }
        public void SetOnlineStatus(ShenmaEnum.OnlineStatus value) { OnlineStatus = value; }
        private DateTime _createTime;
        public bool IsCreateTime { get; set; }
        public DateTime CreateTime { get { return _createTime; } set { if (!Equals(value, _createTime)) { IsCreateTime = true; _createTime = value; NotifyPropertyChanged("CreateTime"); } } }
        public void SetCreateTime(DateTime value) { CreateTime = value; }
        private DateTime _updateTime;
        public bool IsUpdateTime { get; set; }
        public DateTime UpdateTime { get { return _updateTime; } set { if (!Equals(value, _updateTime)) { IsUpdateTime = true; _updateTime = value; NotifyPropertyChanged("UpdateTime"); } } }
        public void SetUpdateTime(DateTime value) { UpdateTime = value; }
        private double _rCost;
        public bool IsRCost { get; set; }
        public double RCost { get { return _rCost; } set { if (!Equals(value, _rCost)) { IsRCost = true; _rCost = value; NotifyPropertyChanged("RCost"); } } }
        public void SetRCost(double value) { RCost = value; }
        private double _rCpc;
        public bool IsRCpc { get; set; }
        public double RCpc { get { return _rCpc; } set { if (!Equals(value, _rCpc)) { IsRCpc = true; _rCpc = value; NotifyPropertyChanged("RCpc"); } } }
        public void SetRCpc(double value) { RCpc = value; }
        private long _rClick;
        public bool IsRClick { get; set; }
        public long RClick { get { return _rClick; } set { if (!Equals(value, _rClick)) { IsRClick = true; _rClick = value; NotifyPropertyChanged("RClick"); } } }
        public void SetRClick(long value) { RClick = value; }
        private long _rImpression;
        public bool IsRImpression { get; set; }
        public long RImpression { get { return _rImpression; } set { if (!Equals(value, _rImpression)) { IsRImpression = true; _rImpression = value; NotifyPropertyChanged("RImpression"); } } }
        public void SetRImpression(long value) { RImpression = value; }
        private long _rCtr;
        public bool IsRCtr { get; set; }
        public long RCtr { get { return _rCtr; } set { if (!Equals(value, _rCtr)) { IsRCtr = true; _rCtr = value; NotifyPropertyChanged("RCtr"); } } }
        public void SetRCtr(long value) { RCtr = value; }
        private long _accountID;
        public bool IsAccountID { get; set; }
        public long AccountID { get { return _accountID; } set { if (!Equals(value, _accountID)) { IsAccountID = true; _accountID = value; NotifyPropertyChanged("AccountID"); } } }
        public void SetAccountID(long value) { AccountID = value; }
        private Pro.Model.Bidding.ECompleteStatus _biddingStatus;
        public bool IsBiddingStatus { get; set; }
        public Pro.Model.Bidding.ECompleteStatus BiddingStatus { get { return _biddingStatus; } set { if (!Equals(value, _biddingStatus)) { IsBiddingStatus = true; _biddingStatus = value; NotifyPropertyChanged("BiddingStatus"); } } }
        public void SetBiddingStatus(Pro.Model.Bidding.ECompleteStatus value) { BiddingStatus = value; }
        private double _groupPrice;
        public bool IsGroupPrice { get; set; }
        public double GroupPrice { get { return _groupPrice; } set { if (!Equals(value, _groupPrice)) { IsGroupPrice = true; _groupPrice = value; NotifyPropertyChanged("GroupPrice"); } } }
        public void SetGroupPrice(double value) { GroupPrice = value; }
        private string _keyWord;
        public bool IsKeyWord { get; set; }
        public string KeyWord { get { return _keyWord; } set { if (!Equals(value, _keyWord)) { IsKeyWord = true; _keyWord = value; NotifyPropertyChanged("KeyWord"); } } }
        public void SetKeyWord(string value) { KeyWord = value; }
        private ShenmaEnum.MatchType _matchType;
        public bool IsMatchType { get; set; }
        public ShenmaEnum.MatchType MatchType { get { return _matchType; } set { if (!Equals(value, _matchType)) { IsMatchType = true; _matchType = value; NotifyPropertyChanged("MatchType"); } } }
        public void SetMatchType(ShenmaEnum.MatchType value) { MatchType = value; }
        private ShenmaEnum.MatchType _matchTypeBackup;
        public bool IsMatchTypeBackup { get; set; }
        public ShenmaEnum.MatchType MatchTypeBackup { get { return _matchTypeBackup; } set { if (!Equals(value, _matchTypeBackup)) { IsMatchTypeBackup = true; _matchTypeBackup = value; NotifyPropertyChanged("MatchTypeBackup"); } } }
        public void SetMatchTypeBackup(ShenmaEnum.MatchType value) { MatchTypeBackup = value; }
        private long _mobileQuality;
        public bool IsMobileQuality { get; set; }
        public long MobileQuality { get { return _mobileQuality; } set { if (!Equals(value, _mobileQuality)) { IsMobileQuality = true; _mobileQuality = value; NotifyPropertyChanged("MobileQuality"); } } }
        public void SetMobileQuality(long value) { MobileQuality = value; }
        private string _mobileSnapShotPath;
        public bool IsMobileSnapShotPath { get; set; }
        public string MobileSnapShotPath { get { return _mobileSnapShotPath; } set { if (!Equals(value, _mobileSnapShotPath)) { IsMobileSnapShotPath = true; _mobileSnapShotPath = value; NotifyPropertyChanged("MobileSnapShotPath"); } } }
        public void SetMobileSnapShotPath(string value) { MobileSnapShotPath = value; }
        private double _price;
        public bool IsPrice { get; set; }
        public double Price { get { return _price; } set { if (!Equals(value, _price)) { IsPrice = true; _price = value; NotifyPropertyChanged("Price"); } } }
        public void SetPrice(double value) { Price = value; }
        private double _priceBackup;
        public bool IsPriceBackup { get; set; }
        public double PriceBackup { get { return _priceBackup; } set { if (!Equals(value, _priceBackup)) { IsPriceBackup = true; _priceBackup = value; NotifyPropertyChanged("PriceBackup"); } } }
        public void SetPriceBackup(double value) { PriceBackup = value; }
        private ShenmaEnum.ColumnState _priceTag;
        public bool IsPriceTag { get; set; }
        public ShenmaEnum.ColumnState PriceTag { get { return _priceTag; } set { if (!Equals(value, _priceTag)) { IsPriceTag = true; _priceTag = value; NotifyPropertyChanged("PriceTag"); } } }
        public void SetPriceTag(ShenmaEnum.ColumnState value) { PriceTag = value; }
        private long _quality;
        public bool IsQuality { get; set; }
        public long Quality { get { return _quality; } set { if (!Equals(value, _quality)) { IsQuality = true; _quality = value; NotifyPropertyChanged("Quality"); } } }
        public void SetQuality(long value) { Quality = value; }
        private string _regions;
        public bool IsRegions { get; set; }
        public string Regions { get { return _regions; } set { if (!Equals(value, _regions)) { IsRegions = true; _regions = value; NotifyPropertyChanged("Regions"); } } }
        public void SetRegions(string value) { Regions = value; }
        private string _snapShotPath;
        public bool IsSnapShotPath { get; set; }
        public string SnapShotPath { get { return _snapShotPath; } set { if (!Equals(value, _snapShotPath)) { IsSnapShotPath = true; _snapShotPath = value; NotifyPropertyChanged("SnapShotPath"); } } }
        public void SetSnapShotPath(string value) { SnapShotPath = value; }
        private string _url;
        public bool IsUrl { get; set; }
        public string Url { get { return _url; } set { if (!Equals(value, _url)) { IsUrl = true; _url = value; NotifyPropertyChanged("Url"); } } }
        public void SetUrl(string value) { Url = value; }
    }
}
