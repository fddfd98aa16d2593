using System;
using Pro.Model.Enum;

namespace Pro.Model.Shenma
{
    /// <summary>
    /// One row of the local Shenma_Plan table. Every value setter raises its Is* flag and sends a change
    /// notice only when the value really changes; the flag stays up until a caller lowers it.
    /// </summary>
    public partial class MPlan : ShenmaModelBase
    {
        private string _planuuid;
        public bool IsPlanuuid { get; set; }
        public string Planuuid { get { return _planuuid; } set { if (!Equals(value, _planuuid)) { IsPlanuuid = true; _planuuid = value; NotifyPropertyChanged("Planuuid"); } } }
        public void SetPlanuuid(string value) { Planuuid = value; }
        private string _accountuuid;
        public bool IsAccountuuid { get; set; }
        public string Accountuuid { get { return _accountuuid; } set { if (!Equals(value, _accountuuid)) { IsAccountuuid = true; _accountuuid = value; NotifyPropertyChanged("Accountuuid"); } } }
        public void SetAccountuuid(string value) { Accountuuid = value; }
        private long _accountID;
        public bool IsAccountID { get; set; }
        public long AccountID { get { return _accountID; } set { if (!Equals(value, _accountID)) { IsAccountID = true; _accountID = value; NotifyPropertyChanged("AccountID"); } } }
        public void SetAccountID(long value) { AccountID = value; }
        private long _planId;
        public bool IsPlanId { get; set; }
        public long PlanId { get { return _planId; } set { if (!Equals(value, _planId)) { IsPlanId = true; _planId = value; NotifyPropertyChanged("PlanId"); } } }
        public void SetPlanId(long value) { PlanId = value; }
        private long _localState;
        public bool IsLocalState { get; set; }
        public long LocalState { get { return _localState; } set { if (!Equals(value, _localState)) { IsLocalState = true; _localState = value; NotifyPropertyChanged("LocalState"); } } }
        public void SetLocalState(long value) { LocalState = value; }
        private ShenmaEnum.OnlineType _tag;
        public bool IsTag { get; set; }
        public ShenmaEnum.OnlineType Tag { get { return _tag; } set { if (!Equals(value, _tag)) { IsTag = true; _tag = value; NotifyPropertyChanged("Tag"); } } }
        public void SetTag(ShenmaEnum.OnlineType value) { Tag = value; }
        private long _repeatTag;
        public bool IsRepeatTag { get; set; }
        public long RepeatTag { get { return _repeatTag; } set { if (!Equals(value, _repeatTag)) { IsRepeatTag = true; _repeatTag = value; NotifyPropertyChanged("RepeatTag"); } } }
        public void SetRepeatTag(long value) { RepeatTag = value; }
        private string _planName;
        public bool IsPlanName { get; set; }
        public string PlanName { get { return _planName; } set { if (!Equals(value, _planName)) { IsPlanName = true; _planName = value; NotifyPropertyChanged("PlanName"); } } }
        public void SetPlanName(string value) { PlanName = value; }
        private double _budget;
        public bool IsBudget { get; set; }
        public double Budget { get { return _budget; } set { if (!Equals(value, _budget)) { IsBudget = true; _budget = value; NotifyPropertyChanged("Budget"); } } }
        public void SetBudget(double value) { Budget = value; }
        private ShenmaEnum.Status _pause;
        public bool IsPause { get; set; }
        public ShenmaEnum.Status Pause { get { return _pause; } set { if (!Equals(value, _pause)) { IsPause = true; _pause = value; NotifyPropertyChanged("Pause"); } } }
        public void SetPause(ShenmaEnum.Status value) { Pause = value; }
        private ShenmaEnum.OnlineStatus _onlineStatus;
        public bool IsOnlineStatus { get; set; }
        public ShenmaEnum.OnlineStatus OnlineStatus { get { return _onlineStatus; } set { if (!Equals(value, _onlineStatus)) { IsOnlineStatus = true; _onlineStatus = value; NotifyPropertyChanged("OnlineStatus"); } } }
        public void SetOnlineStatus(ShenmaEnum.OnlineStatus value) { OnlineStatus = value; }
        private string _schedule;
        public bool IsSchedule { get; set; }
        public string Schedule { get { return _schedule; } set { if (!Equals(value, _schedule)) { IsSchedule = true; _schedule = value; NotifyPropertyChanged("Schedule"); } } }
        public void SetSchedule(string value) { Schedule = value; }
        private string _regions;
        public bool IsRegions { get; set; }
        public string Regions { get { return _regions; } set { if (!Equals(value, _regions)) { IsRegions = true; _regions = value; NotifyPropertyChanged("Regions"); } } }
        public void SetRegions(string value) { Regions = value; }
        private string _exactNegativeWords;
        public bool IsExactNegativeWords { get; set; }
        public string ExactNegativeWords { get { return _exactNegativeWords; } set { if (!Equals(value, _exactNegativeWords)) { IsExactNegativeWords = true; _exactNegativeWords = value; NotifyPropertyChanged("ExactNegativeWords"); } } }
        public void SetExactNegativeWords(string value) { ExactNegativeWords = value; }
        private string _negativeWords;
        public bool IsNegativeWords { get; set; }
        public string NegativeWords { get { return _negativeWords; } set { if (!Equals(value, _negativeWords)) { IsNegativeWords = true; _negativeWords = value; NotifyPropertyChanged("NegativeWords"); } } }
        public void SetNegativeWords(string value) { NegativeWords = value; }
        private ShenmaEnum.ShowProbType _showProb;
        public bool IsShowProb { get; set; }
        public ShenmaEnum.ShowProbType ShowProb { get { return _showProb; } set { if (!Equals(value, _showProb)) { IsShowProb = true; _showProb = value; NotifyPropertyChanged("ShowProb"); } } }
        public void SetShowProb(ShenmaEnum.ShowProbType value) { ShowProb = value; }
        private long _joinContent;
        public bool IsjoinContent { get; set; }
        public long joinContent { get { return _joinContent; } set { if (!Equals(value, _joinContent)) { IsjoinContent = true; _joinContent = value; NotifyPropertyChanged("joinContent"); } } }
        public void SetjoinContent(long value) { joinContent = value; }
        private double _contentPrice;
        public bool IscontentPrice { get; set; }
        public double contentPrice { get { return _contentPrice; } set { if (!Equals(value, _contentPrice)) { IscontentPrice = true; _contentPrice = value; NotifyPropertyChanged("contentPrice"); } } }
        public void SetcontentPrice(double value) { contentPrice = value; }
        private string _excludeIps;
        public bool IsExcludeIps { get; set; }
        public string ExcludeIps { get { return _excludeIps; } set { if (!Equals(value, _excludeIps)) { IsExcludeIps = true; _excludeIps = value; NotifyPropertyChanged("ExcludeIps"); } } }
        public void SetExcludeIps(string value) { ExcludeIps = value; }
        private string _offlineTime;
        public bool IsOfflineTime { get; set; }
        public string OfflineTime { get { return _offlineTime; } set { if (!Equals(value, _offlineTime)) { IsOfflineTime = true; _offlineTime = value; NotifyPropertyChanged("OfflineTime"); } } }
        public void SetOfflineTime(string value) { OfflineTime = value; }
        private long _isNew;
        public bool IsIsNew { get; set; }
        public long IsNew { get { return _isNew; } set { if (!Equals(value, _isNew)) { IsIsNew = true; _isNew = value; NotifyPropertyChanged("IsNew"); } } }
        public void SetIsNew(long value) { IsNew = value; }
        private ShenmaEnum.JoinUnion _joinUnion;
        public bool IsJoinUnion { get; set; }
        public ShenmaEnum.JoinUnion JoinUnion { get { return _joinUnion; } set { if (!Equals(value, _joinUnion)) { IsJoinUnion = true; _joinUnion = value; NotifyPropertyChanged("JoinUnion"); } } }
        public void SetJoinUnion(ShenmaEnum.JoinUnion value) { JoinUnion = value; }
        private long _groupcount;
        public bool IsGroupcount { get; set; }
        public long Groupcount { get { return _groupcount; } set { if (!Equals(value, _groupcount)) { IsGroupcount = true; _groupcount = value; NotifyPropertyChanged("Groupcount"); } } }
        public void SetGroupcount(long value) { Groupcount = value; }
        private long _ideacount;
        public bool IsIdeacount { get; set; }
        public long Ideacount { get { return _ideacount; } set { if (!Equals(value, _ideacount)) { IsIdeacount = true; _ideacount = value; NotifyPropertyChanged("Ideacount"); } } }
        public void SetIdeacount(long value) { Ideacount = value; }
        private long _keywordcount;
        public bool IsKeywordcount { get; set; }
        public long Keywordcount { get { return _keywordcount; } set { if (!Equals(value, _keywordcount)) { IsKeywordcount = true; _keywordcount = value; NotifyPropertyChanged("Keywordcount"); } } }
        public void SetKeywordcount(long value) { Keywordcount = value; }
        private double _untionPrice;
        public bool IsUntionPrice { get; set; }
        public double UntionPrice { get { return _untionPrice; } set { if (!Equals(value, _untionPrice)) { IsUntionPrice = true; _untionPrice = value; NotifyPropertyChanged("UntionPrice"); } } }
        public void SetUntionPrice(double value) { UntionPrice = value; }
        private long _isAccountRegions;
        public bool IsIsAccountRegions { get; set; }
        public long IsAccountRegions { get { return _isAccountRegions; } set { if (!Equals(value, _isAccountRegions)) { IsIsAccountRegions = true; _isAccountRegions = value; NotifyPropertyChanged("IsAccountRegions"); } } }
        public void SetIsAccountRegions(long value) { IsAccountRegions = value; }
        private double _priceRatio;
        public bool IsPriceRatio { get; set; }
        public double PriceRatio { get { return _priceRatio; } set { if (!Equals(value, _priceRatio)) { IsPriceRatio = true; _priceRatio = value; NotifyPropertyChanged("PriceRatio"); } } }
        public void SetPriceRatio(double value) { PriceRatio = value; }
        private long _device;
        public bool IsDevice { get; set; }
        public long Device { get { return _device; } set { if (!Equals(value, _device)) { IsDevice = true; _device = value; NotifyPropertyChanged("Device"); } } }
        public void SetDevice(long value) { Device = value; }
        private ShenmaEnum.ColumnState _pauseTag;
        public bool IsPauseTag { get; set; }
        public ShenmaEnum.ColumnState PauseTag { get { return _pauseTag; } set { if (!Equals(value, _pauseTag)) { IsPauseTag = true; _pauseTag = value; NotifyPropertyChanged("PauseTag"); } } }
        public void SetPauseTag(ShenmaEnum.ColumnState value) { PauseTag = value; }
        private ShenmaEnum.ColumnState _budgetTag;
        public bool IsBudgetTag { get; set; }
        public ShenmaEnum.ColumnState BudgetTag { get { return _budgetTag; } set { if (!Equals(value, _budgetTag)) { IsBudgetTag = true; _budgetTag = value; NotifyPropertyChanged("BudgetTag"); } } }
        public void SetBudgetTag(ShenmaEnum.ColumnState value) { BudgetTag = value; }
        private ShenmaEnum.ColumnState _regionsTag;
        public bool IsRegionsTag { get; set; }
        public ShenmaEnum.ColumnState RegionsTag { get { return _regionsTag; } set { if (!Equals(value, _regionsTag)) { IsRegionsTag = true; _regionsTag = value; NotifyPropertyChanged("RegionsTag"); } } }
        public void SetRegionsTag(ShenmaEnum.ColumnState value) { RegionsTag = value; }
        private ShenmaEnum.ColumnState _planNameTag;
        public bool IsPlanNameTag { get; set; }
        public ShenmaEnum.ColumnState PlanNameTag { get { return _planNameTag; } set { if (!Equals(value, _planNameTag)) { IsPlanNameTag = true; _planNameTag = value; NotifyPropertyChanged("PlanNameTag"); } } }
        public void SetPlanNameTag(ShenmaEnum.ColumnState value) { PlanNameTag = value; }
        private ShenmaEnum.ColumnState _scheduleTag;
        public bool IsScheduleTag { get; set; }
        public ShenmaEnum.ColumnState ScheduleTag { get { return _scheduleTag; } set { if (!Equals(value, _scheduleTag)) { IsScheduleTag = true; _scheduleTag = value; NotifyPropertyChanged("ScheduleTag"); } } }
        public void SetScheduleTag(ShenmaEnum.ColumnState value) { ScheduleTag = value; }
        private ShenmaEnum.ColumnState _excludeIpsTag;
        public bool IsExcludeIpsTag { get; set; }
        public ShenmaEnum.ColumnState ExcludeIpsTag { get { return _excludeIpsTag; } set { if (!Equals(value, _excludeIpsTag)) { IsExcludeIpsTag = true; _excludeIpsTag = value; NotifyPropertyChanged("ExcludeIpsTag"); } } }
        public void SetExcludeIpsTag(ShenmaEnum.ColumnState value) { ExcludeIpsTag = value; }
        private ShenmaEnum.ColumnState _negativeWordsTag;
        public bool IsNegativeWordsTag { get; set; }
        public ShenmaEnum.ColumnState NegativeWordsTag { get { return _negativeWordsTag; } set { if (!Equals(value, _negativeWordsTag)) { IsNegativeWordsTag = true; _negativeWordsTag = value; NotifyPropertyChanged("NegativeWordsTag"); } } }
        public void SetNegativeWordsTag(ShenmaEnum.ColumnState value) { NegativeWordsTag = value; }
        private ShenmaEnum.ColumnState _exactNegativeWordsTag;
        public bool IsExactNegativeWordsTag { get; set; }
        public ShenmaEnum.ColumnState ExactNegativeWordsTag { get { return _exactNegativeWordsTag; } set { if (!Equals(value, _exactNegativeWordsTag)) { IsExactNegativeWordsTag = true; _exactNegativeWordsTag = value; NotifyPropertyChanged("ExactNegativeWordsTag"); } } }
        public void SetExactNegativeWordsTag(ShenmaEnum.ColumnState value) { ExactNegativeWordsTag = value; }
        private ShenmaEnum.ColumnState _showProbTag;
        public bool IsShowProbTag { get; set; }
        public ShenmaEnum.ColumnState ShowProbTag { get { return _showProbTag; } set { if (!Equals(value, _showProbTag)) { IsShowProbTag = true; _showProbTag = value; NotifyPropertyChanged("ShowProbTag"); } } }
        public void SetShowProbTag(ShenmaEnum.ColumnState value) { ShowProbTag = value; }
        private ShenmaEnum.ColumnState _joinUnionTag;
        public bool IsJoinUnionTag { get; set; }
        public ShenmaEnum.ColumnState JoinUnionTag { get { return _joinUnionTag; } set { if (!Equals(value, _joinUnionTag)) { IsJoinUnionTag = true; _joinUnionTag = value; NotifyPropertyChanged("JoinUnionTag"); } } }
        public void SetJoinUnionTag(ShenmaEnum.ColumnState value) { JoinUnionTag = value; }
        private ShenmaEnum.ColumnState _joinContentTag;
        public bool IsjoinContentTag { get; set; }
        public ShenmaEnum.ColumnState joinContentTag { get { return _joinContentTag; } set { if (!Equals(value, _joinContentTag)) { IsjoinContentTag = true; _joinContentTag = value; NotifyPropertyChanged("joinContentTag"); } } }
        public void SetjoinContentTag(ShenmaEnum.ColumnState value) { joinContentTag = value; }
        private ShenmaEnum.ColumnState _contentPriceTag;
        public bool IscontentPriceTag { get; set; }
        public ShenmaEnum.ColumnState contentPriceTag { get { return _contentPriceTag; } set { if (!Equals(value, _contentPriceTag)) { IscontentPriceTag = true; _contentPriceTag = value; NotifyPropertyChanged("contentPriceTag"); } } }
        public void SetcontentPriceTag(ShenmaEnum.ColumnState value) { contentPriceTag = value; }
        private ShenmaEnum.ColumnState _deviceTag;
        public bool IsDeviceTag { get; set; }
        public ShenmaEnum.ColumnState DeviceTag { get { return _deviceTag; } set { if (!Equals(value, _deviceTag)) { IsDeviceTag = true; _deviceTag = value; NotifyPropertyChanged("DeviceTag"); } } }
        public void SetDeviceTag(ShenmaEnum.ColumnState value) { DeviceTag = value; }
        private ShenmaEnum.ColumnState _offlineTimeTag;
        public bool IsOfflineTimeTag { get; set; }
        public ShenmaEnum.ColumnState OfflineTimeTag { get { return _offlineTimeTag; } set { if (!Equals(value, _offlineTimeTag)) { IsOfflineTimeTag = true; _offlineTimeTag = value; NotifyPropertyChanged("OfflineTimeTag"); } } }
        public void SetOfflineTimeTag(ShenmaEnum.ColumnState value) { OfflineTimeTag = value; }
        private ShenmaEnum.ColumnState _priceRatioTag;
        public bool IsPriceRatioTag { get; set; }
        public ShenmaEnum.ColumnState PriceRatioTag { get { return _priceRatioTag; } set { if (!Equals(value, _priceRatioTag)) { IsPriceRatioTag = true; _priceRatioTag = value; NotifyPropertyChanged("PriceRatioTag"); } } }
        public void SetPriceRatioTag(ShenmaEnum.ColumnState value) { PriceRatioTag = value; }
        private ShenmaEnum.ColumnState _isDynamicCreativeTag;
        public bool IsIsDynamicCreativeTag { get; set; }
        public ShenmaEnum.ColumnState IsDynamicCreativeTag { get { return _isDynamicCreativeTag; } set { if (!Equals(value, _isDynamicCreativeTag)) { IsIsDynamicCreativeTag = true; _isDynamicCreativeTag = value; NotifyPropertyChanged("IsDynamicCreativeTag"); } } }
        public void SetIsDynamicCreativeTag(ShenmaEnum.ColumnState value) { IsDynamicCreativeTag = value; }
        private DateTime _createTime;
        public bool IsCreateTime { get; set; }
        public DateTime CreateTime { get { return _createTime; } set { if (!Equals(value, _createTime)) { IsCreateTime = true; _createTime = value; NotifyPropertyChanged("CreateTime"); } } }
        public void SetCreateTime(DateTime value) { CreateTime = value; }
        private DateTime _updateTime;
        public bool IsUpdateTime { get; set; }
        public DateTime UpdateTime { get { return _updateTime; } set { if (!Equals(value, _updateTime)) { IsUpdateTime = true; _updateTime = value; NotifyPropertyChanged("UpdateTime"); } } }
        public void SetUpdateTime(DateTime value) { UpdateTime = value; }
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
        private double _rCost;
        public bool IsRCost { get; set; }
        public double RCost { get { return _rCost; } set { if (!Equals(value, _rCost)) { IsRCost = true; _rCost = value; NotifyPropertyChanged("RCost"); } } }
        public void SetRCost(double value) { RCost = value; }
        private double _rCpm;
        public bool IsRCpm { get; set; }
        public double RCpm { get { return _rCpm; } set { if (!Equals(value, _rCpm)) { IsRCpm = true; _rCpm = value; NotifyPropertyChanged("RCpm"); } } }
        public void SetRCpm(double value) { RCpm = value; }
        private long _rConversion;
        public bool IsRConversion { get; set; }
        public long RConversion { get { return _rConversion; } set { if (!Equals(value, _rConversion)) { IsRConversion = true; _rConversion = value; NotifyPropertyChanged("RConversion"); } } }
        public void SetRConversion(long value) { RConversion = value; }
        private long _joinContentBackup;
        public bool IsjoinContentBackup { get; set; }
        public long joinContentBackup { get { return _joinContentBackup; } set { if (!Equals(value, _joinContentBackup)) { IsjoinContentBackup = true; _joinContentBackup = value; NotifyPropertyChanged("joinContentBackup"); } } }
        public void SetjoinContentBackup(long value) { joinContentBackup = value; }
        private ShenmaEnum.OnlineType _tagBackup;
        public bool IsTagBackup { get; set; }
        public ShenmaEnum.OnlineType TagBackup { get { return _tagBackup; } set { if (!Equals(value, _tagBackup)) { IsTagBackup = true; _tagBackup = value; NotifyPropertyChanged("TagBackup"); } } }
        public void SetTagBackup(ShenmaEnum.OnlineType value) { TagBackup = value; }
        private double _contentPriceBackup;
        public bool IscontentPriceBackup { get; set; }
        public double contentPriceBackup { get { return _contentPriceBackup; } set { if (!Equals(value, _contentPriceBackup)) { IscontentPriceBackup = true; _contentPriceBackup = value; NotifyPropertyChanged("contentPriceBackup"); } } }
        public void SetcontentPriceBackup(double value) { contentPriceBackup = value; }
        private double _budgetBackup;
        public bool IsBudgetBackup { get; set; }
        public double BudgetBackup { get { return _budgetBackup; } set { if (!Equals(value, _budgetBackup)) { IsBudgetBackup = true; _budgetBackup = value; NotifyPropertyChanged("BudgetBackup"); } } }
        public void SetBudgetBackup(double value) { BudgetBackup = value; }
        private string _regionsBackup;
        public bool IsRegionsBackup { get; set; }
        public string RegionsBackup { get { return _regionsBackup; } set { if (!Equals(value, _regionsBackup)) { IsRegionsBackup = true; _regionsBackup = value; NotifyPropertyChanged("RegionsBackup"); } } }
        public void SetRegionsBackup(string value) { RegionsBackup = value; }
        private string _excludeIpsBackup;
        public bool IsExcludeIpsBackup { get; set; }
        public string ExcludeIpsBackup { get { return _excludeIpsBackup; } set { if (!Equals(value, _excludeIpsBackup)) { IsExcludeIpsBackup = true; _excludeIpsBackup = value; NotifyPropertyChanged("ExcludeIpsBackup"); } } }
        public void SetExcludeIpsBackup(string value) { ExcludeIpsBackup = value; }
        private string _negativeWordsBackup;
        public bool IsNegativeWordsBackup { get; set; }
        public string NegativeWordsBackup { get { return _negativeWordsBackup; } set { if (!Equals(value, _negativeWordsBackup)) { IsNegativeWordsBackup = true; _negativeWordsBackup = value; NotifyPropertyChanged("NegativeWordsBackup"); } } }
        public void SetNegativeWordsBackup(string value) { NegativeWordsBackup = value; }
        private string _exactNegativeWordsBackup;
        public bool IsExactNegativeWordsBackup { get; set; }
        public string ExactNegativeWordsBackup { get { return _exactNegativeWordsBackup; } set { if (!Equals(value, _exactNegativeWordsBackup)) { IsExactNegativeWordsBackup = true; _exactNegativeWordsBackup = value; NotifyPropertyChanged("ExactNegativeWordsBackup"); } } }
        public void SetExactNegativeWordsBackup(string value) { ExactNegativeWordsBackup = value; }
        private ShenmaEnum.ShowProbType _showProbBackup;
        public bool IsShowProbBackup { get; set; }
        public ShenmaEnum.ShowProbType ShowProbBackup { get { return _showProbBackup; } set { if (!Equals(value, _showProbBackup)) { IsShowProbBackup = true; _showProbBackup = value; NotifyPropertyChanged("ShowProbBackup"); } } }
        public void SetShowProbBackup(ShenmaEnum.ShowProbType value) { ShowProbBackup = value; }
        private ShenmaEnum.Status _pauseBackup;
        public bool IsPauseBackup { get; set; }
        public ShenmaEnum.Status PauseBackup { get { return _pauseBackup; } set { if (!Equals(value, _pauseBackup)) { IsPauseBackup = true; _pauseBackup = value; NotifyPropertyChanged("PauseBackup"); } } }
        public void SetPauseBackup(ShenmaEnum.Status value) { PauseBackup = value; }
        private ShenmaEnum.JoinUnion _joinUnionBackup;
        public bool IsJoinUnionBackup { get; set; }
        public ShenmaEnum.JoinUnion JoinUnionBackup { get { return _joinUnionBackup; } set { if (!Equals(value, _joinUnionBackup)) { IsJoinUnionBackup = true; _joinUnionBackup = value; NotifyPropertyChanged("JoinUnionBackup"); } } }
        public void SetJoinUnionBackup(ShenmaEnum.JoinUnion value) { JoinUnionBackup = value; }
        private string _planNameBackup;
        public bool IsPlanNameBackup { get; set; }
        public string PlanNameBackup { get { return _planNameBackup; } set { if (!Equals(value, _planNameBackup)) { IsPlanNameBackup = true; _planNameBackup = value; NotifyPropertyChanged("PlanNameBackup"); } } }
        public void SetPlanNameBackup(string value) { PlanNameBackup = value; }
        private string _offlineTimeBackup;
        public bool IsOfflineTimeBackup { get; set; }
        public string OfflineTimeBackup { get { return _offlineTimeBackup; } set { if (!Equals(value, _offlineTimeBackup)) { IsOfflineTimeBackup = true; _offlineTimeBackup = value; NotifyPropertyChanged("OfflineTimeBackup"); } } }
        public void SetOfflineTimeBackup(string value) { OfflineTimeBackup = value; }
        private string _scheduleBackup;
        public bool IsScheduleBackup { get; set; }
        public string ScheduleBackup { get { return _scheduleBackup; } set { if (!Equals(value, _scheduleBackup)) { IsScheduleBackup = true; _scheduleBackup = value; NotifyPropertyChanged("ScheduleBackup"); } } }
        public void SetScheduleBackup(string value) { ScheduleBackup = value; }
        private long _deviceBackup;
        public bool IsDeviceBackup { get; set; }
        public long DeviceBackup { get { return _deviceBackup; } set { if (!Equals(value, _deviceBackup)) { IsDeviceBackup = true; _deviceBackup = value; NotifyPropertyChanged("DeviceBackup"); } } }
        public void SetDeviceBackup(long value) { DeviceBackup = value; }
        private long _repeatTagBackup;
        public bool IsRepeatTagBackup { get; set; }
        public long RepeatTagBackup { get { return _repeatTagBackup; } set { if (!Equals(value, _repeatTagBackup)) { IsRepeatTagBackup = true; _repeatTagBackup = value; NotifyPropertyChanged("RepeatTagBackup"); } } }
        public void SetRepeatTagBackup(long value) { RepeatTagBackup = value; }
        private double _priceRatioBackup;
        public bool IsPriceRatioBackup { get; set; }
        public double PriceRatioBackup { get { return _priceRatioBackup; } set { if (!Equals(value, _priceRatioBackup)) { IsPriceRatioBackup = true; _priceRatioBackup = value; NotifyPropertyChanged("PriceRatioBackup"); } } }
        public void SetPriceRatioBackup(double value) { PriceRatioBackup = value; }
        private TreeEnum.StateType _childState;
        public bool IsChildState { get; set; }
        public TreeEnum.StateType ChildState { get { return _childState; } set { if (!Equals(value, _childState)) { IsChildState = true; _childState = value; NotifyPropertyChanged("ChildState"); } } }
        public void SetChildState(TreeEnum.StateType value) { ChildState = value; }
        private bool _isDynamicCreative;
        public bool IsIsDynamicCreative { get; set; }
        public bool IsDynamicCreative { get { return _isDynamicCreative; } set { if (!Equals(value, _isDynamicCreative)) { IsIsDynamicCreative = true; _isDynamicCreative = value; NotifyPropertyChanged("IsDynamicCreative"); } } }
        public void SetIsDynamicCreative(bool value) { IsDynamicCreative = value; }
        private bool _isDynamicCreativeBackup;
        public bool IsIsDynamicCreativeBackup { get; set; }
        public bool IsDynamicCreativeBackup { get { return _isDynamicCreativeBackup; } set { if (!Equals(value, _isDynamicCreativeBackup)) { IsIsDynamicCreativeBackup = true; _isDynamicCreativeBackup = value; NotifyPropertyChanged("IsDynamicCreativeBackup"); } } }
        public void SetIsDynamicCreativeBackup(bool value) { IsDynamicCreativeBackup = value; }
    }
}
