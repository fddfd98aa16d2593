using System;
using Pro.Model.Enum;

namespace Pro.Model.Shenma
{
    /// <summary>
    /// One row of the local Shenma_Account table. Every value setter raises its Is* flag and sends a change
    /// notice only when the value really changes; the flag stays up until a caller lowers it.
    /// </summary>
    public partial class MAccount : ShenmaModelBase
    {
        private string _accountuuid;
        public bool IsAccountuuid { get; set; }
        public string Accountuuid { get { return _accountuuid; } set { if (!Equals(value, _accountuuid)) { IsAccountuuid = true; _accountuuid = value; NotifyPropertyChanged("Accountuuid"); } } }
        public void SetAccountuuid(string value) { Accountuuid = value; }
        private long _accountID;
        public bool IsAccountID { get; set; }
        public long AccountID { get { return _accountID; } set { if (!Equals(value, _accountID)) { IsAccountID = true; _accountID = value; NotifyPropertyChanged("AccountID"); } } }
        public void SetAccountID(long value) { AccountID = value; }
        private string _accountName;
        public bool IsAccountName { get; set; }
        public string AccountName { get { return _accountName; } set { if (!Equals(value, _accountName)) { IsAccountName = true; _accountName = value; NotifyPropertyChanged("AccountName"); } } }
        public void SetAccountName(string value) { AccountName = value; }
        private ShenmaEnum.OnlineType _tag;
        public bool IsTag { get; set; }
        public ShenmaEnum.OnlineType Tag { get { return _tag; } set { if (!Equals(value, _tag)) { IsTag = true; _tag = value; NotifyPropertyChanged("Tag"); } } }
        public void SetTag(ShenmaEnum.OnlineType value) { Tag = value; }
        private ShenmaEnum.OnlineType _tagBackup;
        public bool IsTagBackup { get; set; }
        public ShenmaEnum.OnlineType TagBackup { get { return _tagBackup; } set { if (!Equals(value, _tagBackup)) { IsTagBackup = true; _tagBackup = value; NotifyPropertyChanged("TagBackup"); } } }
        public void SetTagBackup(ShenmaEnum.OnlineType value) { TagBackup = value; }
        private long _localState;
        public bool IsLocalState { get; set; }
        public long LocalState { get { return _localState; } set { if (!Equals(value, _localState)) { IsLocalState = true; _localState = value; NotifyPropertyChanged("LocalState"); } } }
        public void SetLocalState(long value) { LocalState = value; }
        private DateTime _createTime;
        public bool IsCreateTime { get; set; }
        public DateTime CreateTime { get { return _createTime; } set { if (!Equals(value, _createTime)) { IsCreateTime = true; _createTime = value; NotifyPropertyChanged("CreateTime"); } } }
        public void SetCreateTime(DateTime value) { CreateTime = value; }
        private DateTime _updateTime;
        public bool IsUpdateTime { get; set; }
        public DateTime UpdateTime { get { return _updateTime; } set { if (!Equals(value, _updateTime)) { IsUpdateTime = true; _updateTime = value; NotifyPropertyChanged("UpdateTime"); } } }
        public void SetUpdateTime(DateTime value) { UpdateTime = value; }
        private double _budget;
        public bool IsBudget { get; set; }
        public double Budget { get { return _budget; } set { if (!Equals(value, _budget)) { IsBudget = true; _budget = value; NotifyPropertyChanged("Budget"); } } }
        public void SetBudget(double value) { Budget = value; }
        private ShenmaEnum.ColumnState _budgetTag;
        public bool IsBudgetTag { get; set; }
        public ShenmaEnum.ColumnState BudgetTag { get { return _budgetTag; } set { if (!Equals(value, _budgetTag)) { IsBudgetTag = true; _budgetTag = value; NotifyPropertyChanged("BudgetTag"); } } }
        public void SetBudgetTag(ShenmaEnum.ColumnState value) { BudgetTag = value; }
        private string _excludeIps;
        public bool IsExcludeIps { get; set; }
        public string ExcludeIps { get { return _excludeIps; } set { if (!Equals(value, _excludeIps)) { IsExcludeIps = true; _excludeIps = value; NotifyPropertyChanged("ExcludeIps"); } } }
        public void SetExcludeIps(string value) { ExcludeIps = value; }
        private string _excludeIpsBackup;
        public bool IsExcludeIpsBackup { get; set; }
        public string ExcludeIpsBackup { get { return _excludeIpsBackup; } set { if (!Equals(value, _excludeIpsBackup)) { IsExcludeIpsBackup = true; _excludeIpsBackup = value; NotifyPropertyChanged("ExcludeIpsBackup"); } } }
        public void SetExcludeIpsBackup(string value) { ExcludeIpsBackup = value; }
        private ShenmaEnum.ColumnState _excludeIpsTag;
        public bool IsExcludeIpsTag { get; set; }
        public ShenmaEnum.ColumnState ExcludeIpsTag { get { return _excludeIpsTag; } set { if (!Equals(value, _excludeIpsTag)) { IsExcludeIpsTag = true; _excludeIpsTag = value; NotifyPropertyChanged("ExcludeIpsTag"); } } }
        public void SetExcludeIpsTag(ShenmaEnum.ColumnState value) { ExcludeIpsTag = value; }
        private ShenmaEnum.ColumnState _isDynamicCreativeTag;
        public bool IsIsDynamicCreativeTag { get; set; }
        public ShenmaEnum.ColumnState IsDynamicCreativeTag { get { return _isDynamicCreativeTag; } set { if (!Equals(value, _isDynamicCreativeTag)) { IsIsDynamicCreativeTag = true; _isDynamicCreativeTag = value; NotifyPropertyChanged("IsDynamicCreativeTag"); } } }
        public void SetIsDynamicCreativeTag(ShenmaEnum.ColumnState value) { IsDynamicCreativeTag = value; }
        private string _regDomain;
        public bool IsRegDomain { get; set; }
        public string RegDomain { get { return _regDomain; } set { if (!Equals(value, _regDomain)) { IsRegDomain = true; _regDomain = value; NotifyPropertyChanged("RegDomain"); } } }
        public void SetRegDomain(string value) { RegDomain = value; }
        private string _regions;
        public bool IsRegions { get; set; }
        public string Regions { get { return _regions; } set { if (!Equals(value, _regions)) { IsRegions = true; _regions = value; NotifyPropertyChanged("Regions"); } } }
        public void SetRegions(string value) { Regions = value; }
        private string _regionsBackup;
        public bool IsRegionsBackup { get; set; }
        public string RegionsBackup { get { return _regionsBackup; } set { if (!Equals(value, _regionsBackup)) { IsRegionsBackup = true; _regionsBackup = value; NotifyPropertyChanged("RegionsBackup"); } } }
        public void SetRegionsBackup(string value) { RegionsBackup = value; }
        private ShenmaEnum.ColumnState _regionsTag;
        public bool IsRegionsTag { get; set; }
        public ShenmaEnum.ColumnState RegionsTag { get { return _regionsTag; } set { if (!Equals(value, _regionsTag)) { IsRegionsTag = true; _regionsTag = value; NotifyPropertyChanged("RegionsTag"); } } }
        public void SetRegionsTag(ShenmaEnum.ColumnState value) { RegionsTag = value; }
        private string _domains;
        public bool Isdomains { get; set; }
        public string domains { get { return _domains; } set { if (!Equals(value, _domains)) { Isdomains = true; _domains = value; NotifyPropertyChanged("domains"); } } }
        public void Setdomains(string value) { domains = value; }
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
        private ShenmaEnum.Status _pause;
        public bool IsPause { get; set; }
        public ShenmaEnum.Status Pause { get { return _pause; } set { if (!Equals(value, _pause)) { IsPause = true; _pause = value; NotifyPropertyChanged("Pause"); } } }
        public void SetPause(ShenmaEnum.Status value) { Pause = value; }
        private ShenmaEnum.OnlineStatus _onlineStatus;
        public bool IsOnlineStatus { get; set; }
        public ShenmaEnum.OnlineStatus OnlineStatus { get { return _onlineStatus; } set { if (!Equals(value, _onlineStatus)) { IsOnlineStatus = true; _onlineStatus = value; NotifyPropertyChanged("OnlineStatus"); } } }
        public void SetOnlineStatus(ShenmaEnum.OnlineStatus value) { OnlineStatus = value; }
    }
}
