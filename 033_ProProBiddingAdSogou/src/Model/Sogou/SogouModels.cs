using System;
using System.ComponentModel;
using Pro.Model.Bidding;
using SogouEnum = Pro.Model.Enum.SogouEnum;

namespace Pro.Model.Sogou
{
    /// <summary>
    /// Base of the Sogou rows: a value setter raises the property's Is* flag (the columns an update writes) and a change notice
    /// when the value really changes.
    /// </summary>
    public abstract class SogouModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void NotifyPropertyChanged(string name)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(name));
        }
    }

    /// <summary>
    /// A Sogou account of the local Sogou database.
    /// </summary>
    public class MAccount : SogouModelBase
    {
        private string _accountuuid;
        public bool IsAccountuuid { get; set; }
        public string Accountuuid { get { return _accountuuid; } set { if (!Equals(value, _accountuuid)) { IsAccountuuid = true; _accountuuid = value; NotifyPropertyChanged("Accountuuid"); } } }
        private long _accountID;
        public bool IsAccountID { get; set; }
        public long AccountID { get { return _accountID; } set { if (!Equals(value, _accountID)) { IsAccountID = true; _accountID = value; NotifyPropertyChanged("AccountID"); } } }
        private string _accountName;
        public bool IsAccountName { get; set; }
        public string AccountName { get { return _accountName; } set { if (!Equals(value, _accountName)) { IsAccountName = true; _accountName = value; NotifyPropertyChanged("AccountName"); } } }
        private double _balance;
        public bool IsBalance { get; set; }
        public double Balance { get { return _balance; } set { if (!Equals(value, _balance)) { IsBalance = true; _balance = value; NotifyPropertyChanged("Balance"); } } }
        private double _budget;
        public bool IsBudget { get; set; }
        public double Budget { get { return _budget; } set { if (!Equals(value, _budget)) { IsBudget = true; _budget = value; NotifyPropertyChanged("Budget"); } } }
        private string _regions;
        public bool IsRegions { get; set; }
        public string Regions { get { return _regions; } set { if (!Equals(value, _regions)) { IsRegions = true; _regions = value; NotifyPropertyChanged("Regions"); } } }
        private string _regionsBackup;
        public bool IsRegionsBackup { get; set; }
        public string RegionsBackup { get { return _regionsBackup; } set { if (!Equals(value, _regionsBackup)) { IsRegionsBackup = true; _regionsBackup = value; NotifyPropertyChanged("RegionsBackup"); } } }
        private string _excludeIps;
        public bool IsExcludeIps { get; set; }
        public string ExcludeIps { get { return _excludeIps; } set { if (!Equals(value, _excludeIps)) { IsExcludeIps = true; _excludeIps = value; NotifyPropertyChanged("ExcludeIps"); } } }
        private string _excludeIpsBackup;
        public bool IsExcludeIpsBackup { get; set; }
        public string ExcludeIpsBackup { get { return _excludeIpsBackup; } set { if (!Equals(value, _excludeIpsBackup)) { IsExcludeIpsBackup = true; _excludeIpsBackup = value; NotifyPropertyChanged("ExcludeIpsBackup"); } } }
        private SogouEnum.ColumnState _excludeIpsTag;
        public bool IsExcludeIpsTag { get; set; }
        public SogouEnum.ColumnState ExcludeIpsTag { get { return _excludeIpsTag; } set { if (!Equals(value, _excludeIpsTag)) { IsExcludeIpsTag = true; _excludeIpsTag = value; NotifyPropertyChanged("ExcludeIpsTag"); } } }
        private DateTime _createTime;
        public bool IsCreateTime { get; set; }
        /// <summary>When the account's data was last written to the local database (the bidding page shows it as the update time).</summary>
        public DateTime CreateTime { get { return _createTime; } set { if (!Equals(value, _createTime)) { IsCreateTime = true; _createTime = value; NotifyPropertyChanged("CreateTime"); } } }
    }

    /// <summary>
    /// A Sogou plan (cpc plan) of the local Sogou database; *Backup holds the platform's value, *Tag whether the local one differs.
    /// </summary>
    public class MPlan : SogouModelBase
    {
        private string _planuuid;
        public bool IsPlanuuid { get; set; }
        public string Planuuid { get { return _planuuid; } set { if (!Equals(value, _planuuid)) { IsPlanuuid = true; _planuuid = value; NotifyPropertyChanged("Planuuid"); } } }
        private long _accountID;
        public bool IsAccountID { get; set; }
        public long AccountID { get { return _accountID; } set { if (!Equals(value, _accountID)) { IsAccountID = true; _accountID = value; NotifyPropertyChanged("AccountID"); } } }
        private long _planId;
        public bool IsPlanId { get; set; }
        public long PlanId { get { return _planId; } set { if (!Equals(value, _planId)) { IsPlanId = true; _planId = value; NotifyPropertyChanged("PlanId"); } } }
        private string _planName;
        public bool IsPlanName { get; set; }
        public string PlanName { get { return _planName; } set { if (!Equals(value, _planName)) { IsPlanName = true; _planName = value; NotifyPropertyChanged("PlanName"); } } }
        private double _budget;
        public bool IsBudget { get; set; }
        public double Budget { get { return _budget; } set { if (!Equals(value, _budget)) { IsBudget = true; _budget = value; NotifyPropertyChanged("Budget"); } } }
        private string _regions;
        public bool IsRegions { get; set; }
        public string Regions { get { return _regions; } set { if (!Equals(value, _regions)) { IsRegions = true; _regions = value; NotifyPropertyChanged("Regions"); } } }
        private string _regionsBackup;
        public bool IsRegionsBackup { get; set; }
        public string RegionsBackup { get { return _regionsBackup; } set { if (!Equals(value, _regionsBackup)) { IsRegionsBackup = true; _regionsBackup = value; NotifyPropertyChanged("RegionsBackup"); } } }
        /// <summary>The plan's mobile price ratio (PriceRate), as last read from the platform (PriceRatioBackup), and whether they differ.</summary>
        private double _priceRate;
        public bool IsPriceRate { get; set; }
        public double PriceRate { get { return _priceRate; } set { if (!Equals(value, _priceRate)) { IsPriceRate = true; _priceRate = value; NotifyPropertyChanged("PriceRate"); } } }
        private double _priceRatioBackup;
        public bool IsPriceRatioBackup { get; set; }
        public double PriceRatioBackup { get { return _priceRatioBackup; } set { if (!Equals(value, _priceRatioBackup)) { IsPriceRatioBackup = true; _priceRatioBackup = value; NotifyPropertyChanged("PriceRatioBackup"); } } }
        private SogouEnum.ColumnState _priceRatioTag;
        public bool IsPriceRatioTag { get; set; }
        public SogouEnum.ColumnState PriceRatioTag { get { return _priceRatioTag; } set { if (!Equals(value, _priceRatioTag)) { IsPriceRatioTag = true; _priceRatioTag = value; NotifyPropertyChanged("PriceRatioTag"); } } }
        private bool _pause;
        public bool IsPause { get; set; }
        public bool Pause { get { return _pause; } set { if (!Equals(value, _pause)) { IsPause = true; _pause = value; NotifyPropertyChanged("Pause"); } } }
        private SogouEnum.PauseState _pauseBackup;
        public bool IsPauseBackup { get; set; }
        /// <summary>The pause state as last read from the platform.</summary>
        public SogouEnum.PauseState PauseBackup { get { return _pauseBackup; } set { if (!Equals(value, _pauseBackup)) { IsPauseBackup = true; _pauseBackup = value; NotifyPropertyChanged("PauseBackup"); } } }
    }

    /// <summary>
    /// A Sogou group (cpc group) of the local Sogou database.
    /// </summary>
    public class MGroup : SogouModelBase
    {
        private string _groupuuid;
        public bool IsGroupuuid { get; set; }
        public string Groupuuid { get { return _groupuuid; } set { if (!Equals(value, _groupuuid)) { IsGroupuuid = true; _groupuuid = value; NotifyPropertyChanged("Groupuuid"); } } }
        private long _accountID;
        public bool IsAccountID { get; set; }
        public long AccountID { get { return _accountID; } set { if (!Equals(value, _accountID)) { IsAccountID = true; _accountID = value; NotifyPropertyChanged("AccountID"); } } }
        private long _planId;
        public bool IsPlanId { get; set; }
        public long PlanId { get { return _planId; } set { if (!Equals(value, _planId)) { IsPlanId = true; _planId = value; NotifyPropertyChanged("PlanId"); } } }
        private long _groupId;
        public bool IsGroupId { get; set; }
        public long GroupId { get { return _groupId; } set { if (!Equals(value, _groupId)) { IsGroupId = true; _groupId = value; NotifyPropertyChanged("GroupId"); } } }
        /// <summary>The group's id under the name the analysis page's tree reads.</summary>
        public long GroupID { get { return GroupId; } }
        private string _groupName;
        public bool IsGroupName { get; set; }
        public string GroupName { get { return _groupName; } set { if (!Equals(value, _groupName)) { IsGroupName = true; _groupName = value; NotifyPropertyChanged("GroupName"); } } }
        private double _maxPrice;
        public bool IsMaxPrice { get; set; }
        public double MaxPrice { get { return _maxPrice; } set { if (!Equals(value, _maxPrice)) { IsMaxPrice = true; _maxPrice = value; NotifyPropertyChanged("MaxPrice"); } } }
        private bool _pause;
        public bool IsPause { get; set; }
        public bool Pause { get { return _pause; } set { if (!Equals(value, _pause)) { IsPause = true; _pause = value; NotifyPropertyChanged("Pause"); } } }
        private SogouEnum.PauseState _pauseBackup;
        public bool IsPauseBackup { get; set; }
        /// <summary>The pause state as last read from the platform.</summary>
        public SogouEnum.PauseState PauseBackup { get { return _pauseBackup; } set { if (!Equals(value, _pauseBackup)) { IsPauseBackup = true; _pauseBackup = value; NotifyPropertyChanged("PauseBackup"); } } }
    }

    /// <summary>
    /// A Sogou keyword (cpc) of the local Sogou database: its price and status as last read from the platform (PriceBackup), the local price and whether it differs (PriceTag), and its bidding state.
    /// </summary>
    public class MKeyWord : SogouModelBase
    {
        private string _keyWorduuid;
        public bool IsKeyWorduuid { get; set; }
        public string KeyWorduuid { get { return _keyWorduuid; } set { if (!Equals(value, _keyWorduuid)) { IsKeyWorduuid = true; _keyWorduuid = value; NotifyPropertyChanged("KeyWorduuid"); } } }
        private long _accountId;
        public bool IsAccountId { get; set; }
        public long AccountId { get { return _accountId; } set { if (!Equals(value, _accountId)) { IsAccountId = true; _accountId = value; NotifyPropertyChanged("AccountId"); } } }
        private long _planID;
        public bool IsPlanID { get; set; }
        public long PlanID { get { return _planID; } set { if (!Equals(value, _planID)) { IsPlanID = true; _planID = value; NotifyPropertyChanged("PlanID"); } } }
        private long _groupID;
        public bool IsGroupID { get; set; }
        public long GroupID { get { return _groupID; } set { if (!Equals(value, _groupID)) { IsGroupID = true; _groupID = value; NotifyPropertyChanged("GroupID"); } } }
        private long _keyWordID;
        public bool IsKeyWordID { get; set; }
        public long KeyWordID { get { return _keyWordID; } set { if (!Equals(value, _keyWordID)) { IsKeyWordID = true; _keyWordID = value; NotifyPropertyChanged("KeyWordID"); } } }
        private string _keyWord;
        public bool IsKeyWord { get; set; }
        public string KeyWord { get { return _keyWord; } set { if (!Equals(value, _keyWord)) { IsKeyWord = true; _keyWord = value; NotifyPropertyChanged("KeyWord"); } } }
        private double _price;
        public bool IsPrice { get; set; }
        public double Price { get { return _price; } set { if (!Equals(value, _price)) { IsPrice = true; _price = value; NotifyPropertyChanged("Price"); } } }
        private double _priceBackup;
        public bool IsPriceBackup { get; set; }
        public double PriceBackup { get { return _priceBackup; } set { if (!Equals(value, _priceBackup)) { IsPriceBackup = true; _priceBackup = value; NotifyPropertyChanged("PriceBackup"); } } }
        private SogouEnum.ColumnState _priceTag;
        public bool IsPriceTag { get; set; }
        public SogouEnum.ColumnState PriceTag { get { return _priceTag; } set { if (!Equals(value, _priceTag)) { IsPriceTag = true; _priceTag = value; NotifyPropertyChanged("PriceTag"); } } }
        private double _initPrice;
        public bool IsInitPrice { get; set; }
        public double InitPrice { get { return _initPrice; } set { if (!Equals(value, _initPrice)) { IsInitPrice = true; _initPrice = value; NotifyPropertyChanged("InitPrice"); } } }
        private SogouEnum.MatchType _matchType;
        public bool IsMatchType { get; set; }
        public SogouEnum.MatchType MatchType { get { return _matchType; } set { if (!Equals(value, _matchType)) { IsMatchType = true; _matchType = value; NotifyPropertyChanged("MatchType"); } } }
        private SogouEnum.MatchType _matchTypeBackup;
        public bool IsMatchTypeBackup { get; set; }
        /// <summary>The match type as last read from the platform.</summary>
        public SogouEnum.MatchType MatchTypeBackup { get { return _matchTypeBackup; } set { if (!Equals(value, _matchTypeBackup)) { IsMatchTypeBackup = true; _matchTypeBackup = value; NotifyPropertyChanged("MatchTypeBackup"); } } }
        private SogouEnum.StatusAll _onlineStatus;
        public bool IsOnlineStatus { get; set; }
        public SogouEnum.StatusAll OnlineStatus { get { return _onlineStatus; } set { if (!Equals(value, _onlineStatus)) { IsOnlineStatus = true; _onlineStatus = value; NotifyPropertyChanged("OnlineStatus"); } } }
        private long _quality;
        public bool IsQuality { get; set; }
        public long Quality { get { return _quality; } set { if (!Equals(value, _quality)) { IsQuality = true; _quality = value; NotifyPropertyChanged("Quality"); } } }
        private long _mobileQuality;
        public bool IsMobilessQuality { get; set; }
        public long MobilessQuality { get { return _mobileQuality; } set { if (!Equals(value, _mobileQuality)) { IsMobilessQuality = true; _mobileQuality = value; NotifyPropertyChanged("MobilessQuality"); } } }
        private string _visitUrl;
        public bool IsVisitUrl { get; set; }
        public string VisitUrl { get { return _visitUrl; } set { if (!Equals(value, _visitUrl)) { IsVisitUrl = true; _visitUrl = value; NotifyPropertyChanged("VisitUrl"); } } }
        private string _mobileVisitUrl;
        public bool IsMobileVisitUrl { get; set; }
        public string MobileVisitUrl { get { return _mobileVisitUrl; } set { if (!Equals(value, _mobileVisitUrl)) { IsMobileVisitUrl = true; _mobileVisitUrl = value; NotifyPropertyChanged("MobileVisitUrl"); } } }
        private string _snapShotPath;
        public bool IsSnapShotPath { get; set; }
        public string SnapShotPath { get { return _snapShotPath; } set { if (!Equals(value, _snapShotPath)) { IsSnapShotPath = true; _snapShotPath = value; NotifyPropertyChanged("SnapShotPath"); } } }
        private string _mobileSnapShotPath;
        public bool IsMobileSnapShotPath { get; set; }
        public string MobileSnapShotPath { get { return _mobileSnapShotPath; } set { if (!Equals(value, _mobileSnapShotPath)) { IsMobileSnapShotPath = true; _mobileSnapShotPath = value; NotifyPropertyChanged("MobileSnapShotPath"); } } }
        private ECompleteStatus _biddingStatus;
        public bool IsBiddingStatus { get; set; }
        public ECompleteStatus BiddingStatus { get { return _biddingStatus; } set { if (!Equals(value, _biddingStatus)) { IsBiddingStatus = true; _biddingStatus = value; NotifyPropertyChanged("BiddingStatus"); } } }
        private string _exception;
        public bool IsException { get; set; }
        public string Exception { get { return _exception; } set { if (!Equals(value, _exception)) { IsException = true; _exception = value; NotifyPropertyChanged("Exception"); } } }
        private SogouEnum.PauseState _pause;
        public bool IsPause { get; set; }
        public SogouEnum.PauseState Pause { get { return _pause; } set { if (!Equals(value, _pause)) { IsPause = true; _pause = value; NotifyPropertyChanged("Pause"); } } }
        private SogouEnum.PauseState _pauseBackup;
        public bool IsPauseBackup { get; set; }
        public SogouEnum.PauseState PauseBackup { get { return _pauseBackup; } set { if (!Equals(value, _pauseBackup)) { IsPauseBackup = true; _pauseBackup = value; NotifyPropertyChanged("PauseBackup"); } } }
        private SogouEnum.ColumnState _pauseTag;
        public bool IsPauseTag { get; set; }
        public SogouEnum.ColumnState PauseTag { get { return _pauseTag; } set { if (!Equals(value, _pauseTag)) { IsPauseTag = true; _pauseTag = value; NotifyPropertyChanged("PauseTag"); } } }

        /// <summary>
        /// Sets the platform id without raising its Is* flag: the id selects the row an update writes (UpdateByKeywordid),
        /// it is not itself written.
        /// </summary>
        public void SetKeyWordID(long keywordId)
        {
            _keyWordID = keywordId;
        }
    }

    /// <summary>
    /// A Sogou idea (creative) of the local Sogou database.
    /// </summary>
    public class MIdea : SogouModelBase
    {
        private string _ideauuid;
        public bool IsIdeauuid { get; set; }
        public string Ideauuid { get { return _ideauuid; } set { if (!Equals(value, _ideauuid)) { IsIdeauuid = true; _ideauuid = value; NotifyPropertyChanged("Ideauuid"); } } }
        private long _accountId;
        public bool IsAccountId { get; set; }
        public long AccountId { get { return _accountId; } set { if (!Equals(value, _accountId)) { IsAccountId = true; _accountId = value; NotifyPropertyChanged("AccountId"); } } }
        private long _adgroupId;
        public bool IsAdgroupId { get; set; }
        public long AdgroupId { get { return _adgroupId; } set { if (!Equals(value, _adgroupId)) { IsAdgroupId = true; _adgroupId = value; NotifyPropertyChanged("AdgroupId"); } } }
        private long _ideaId;
        public bool IsIdeaId { get; set; }
        public long IdeaId { get { return _ideaId; } set { if (!Equals(value, _ideaId)) { IsIdeaId = true; _ideaId = value; NotifyPropertyChanged("IdeaId"); } } }
        private string _title;
        public bool IsTitle { get; set; }
        public string Title { get { return _title; } set { if (!Equals(value, _title)) { IsTitle = true; _title = value; NotifyPropertyChanged("Title"); } } }
        private string _visitUrl;
        public bool IsVisitUrl { get; set; }
        public string VisitUrl { get { return _visitUrl; } set { if (!Equals(value, _visitUrl)) { IsVisitUrl = true; _visitUrl = value; NotifyPropertyChanged("VisitUrl"); } } }
        private string _showUrl;
        public bool IsShowUrl { get; set; }
        public string ShowUrl { get { return _showUrl; } set { if (!Equals(value, _showUrl)) { IsShowUrl = true; _showUrl = value; NotifyPropertyChanged("ShowUrl"); } } }
        private string _mobileVisitUrl;
        public bool IsMobileVisitUrl { get; set; }
        public string MobileVisitUrl { get { return _mobileVisitUrl; } set { if (!Equals(value, _mobileVisitUrl)) { IsMobileVisitUrl = true; _mobileVisitUrl = value; NotifyPropertyChanged("MobileVisitUrl"); } } }
        private string _mobileShowUrl;
        public bool IsMobileShowUrl { get; set; }
        public string MobileShowUrl { get { return _mobileShowUrl; } set { if (!Equals(value, _mobileShowUrl)) { IsMobileShowUrl = true; _mobileShowUrl = value; NotifyPropertyChanged("MobileShowUrl"); } } }
    }

    public class VPlan : MPlan
    {
    }

    /// <summary>
    /// A keyword with the names of its plan and group.
    /// </summary>
    public class VKeyWord : MKeyWord
    {
        public string VPlanName { get; set; }
        public string VGroupName { get; set; }

        /// <summary>The account's id under the name the bidding page reads (AccountId).</summary>
        public long AccountID { get { return AccountId; } set { AccountId = value; } }

        /// <summary>The mobile quality under the name the bidding page reads (MobilessQuality).</summary>
        public long MobileQuality { get { return MobilessQuality; } set { MobilessQuality = value; } }

        /// <summary>The group's max price, the plan's mobile price ratio and the mobile price they give (price × ratio).</summary>
        public double GroupPrice { get; set; }

        /// <summary>The plan's uuid and regions (what the rule editors copy into a bidding) and the keyword's visit url.</summary>
        public string Planuuid { get; set; }
        public string Regions { get; set; }
        public string Url { get { return VisitUrl; } set { VisitUrl = value; } }
        public double VPriceRate { get; set; }
        public double VMobilePrice { get; set; }
    }

    /// <summary>
    /// The columns of the local Sogou tables (the names the screens filter and sort by; the database
    /// ignores their case).
    /// </summary>
    public enum EAccount
    {
        Accountuuid, AccountID, AccountName, Balance, Budget, Regions, RegionsBackup, ExcludeIps, ExcludeIpsBackup, ExcludeIpsTag
    }

    public enum EPlan
    {
        Planuuid, AccountID, PlanId, PlanName, Budget, Regions, RegionsBackup, PriceRate, PriceRatioBackup, PriceRatioTag, Pause
    }

    public enum EGroup
    {
        Groupuuid, AccountID, PlanId, GroupId, GroupName, MaxPrice, Pause
    }

    public enum EKeyWord
    {
        keyworduuid, accountid, planid, groupid, keywordId, keyword, price, pricebackup, pricetag, initprice, matchtype, matchtypebackup, onlinestatus,
        quality, mobilessquality, visiturl, mobilevisiturl, snapshotpath, mobilesnapshotpath, biddingstatus, exception
    }

    public enum EIdea
    {
        Ideauuid, AccountId, AdgroupId, IdeaId, Title, VisitUrl, ShowUrl, MobileVisitUrl, MobileShowUrl
    }
}
