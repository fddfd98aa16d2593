using System;
using Pro.Model.Enum;

namespace Pro.Model.Shenma
{
    /// <summary>
    /// One row of the local Shenma_Sublink table. Every value setter raises its Is* flag and sends a change
    /// notice only when the value really changes; the flag stays up until a caller lowers it.
    /// </summary>
    public partial class MSublink : ShenmaModelBase
    {
        private string _sublinkuuid;
        public bool IsSublinkuuid { get; set; }
        public string Sublinkuuid { get { return _sublinkuuid; } set { if (!Equals(value, _sublinkuuid)) { IsSublinkuuid = true; _sublinkuuid = value; NotifyPropertyChanged("Sublinkuuid"); } } }
        public void SetSublinkuuid(string value) { Sublinkuuid = value; }
        private long _sublinkID;
        public bool IsSublinkID { get; set; }
        public long SublinkID { get { return _sublinkID; } set { if (!Equals(value, _sublinkID)) { IsSublinkID = true; _sublinkID = value; NotifyPropertyChanged("SublinkID"); } } }
        public void SetSublinkID(long value) { SublinkID = value; }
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
        private DateTime _adddate;
        public bool IsAdddate { get; set; }
        public DateTime Adddate { get { return _adddate; } set { if (!Equals(value, _adddate)) { IsAdddate = true; _adddate = value; NotifyPropertyChanged("Adddate"); } } }
        public void SetAdddate(DateTime value) { Adddate = value; }
        private double _customPrice;
        public bool IsCustomPrice { get; set; }
        public double CustomPrice { get { return _customPrice; } set { if (!Equals(value, _customPrice)) { IsCustomPrice = true; _customPrice = value; NotifyPropertyChanged("CustomPrice"); } } }
        public void SetCustomPrice(double value) { CustomPrice = value; }
        private string _description1;
        public bool IsDescription1 { get; set; }
        public string Description1 { get { return _description1; } set { if (!Equals(value, _description1)) { IsDescription1 = true; _description1 = value; NotifyPropertyChanged("Description1"); } } }
        public void SetDescription1(string value) { Description1 = value; }
        private string _description2;
        public bool IsDescription2 { get; set; }
        public string Description2 { get { return _description2; } set { if (!Equals(value, _description2)) { IsDescription2 = true; _description2 = value; NotifyPropertyChanged("Description2"); } } }
        public void SetDescription2(string value) { Description2 = value; }
        private string _description3;
        public bool IsDescription3 { get; set; }
        public string Description3 { get { return _description3; } set { if (!Equals(value, _description3)) { IsDescription3 = true; _description3 = value; NotifyPropertyChanged("Description3"); } } }
        public void SetDescription3(string value) { Description3 = value; }
        private string _description4;
        public bool IsDescription4 { get; set; }
        public string Description4 { get { return _description4; } set { if (!Equals(value, _description4)) { IsDescription4 = true; _description4 = value; NotifyPropertyChanged("Description4"); } } }
        public void SetDescription4(string value) { Description4 = value; }
        private string _description5;
        public bool IsDescription5 { get; set; }
        public string Description5 { get { return _description5; } set { if (!Equals(value, _description5)) { IsDescription5 = true; _description5 = value; NotifyPropertyChanged("Description5"); } } }
        public void SetDescription5(string value) { Description5 = value; }
        private string _descriptionUrl1;
        public bool IsDescriptionUrl1 { get; set; }
        public string DescriptionUrl1 { get { return _descriptionUrl1; } set { if (!Equals(value, _descriptionUrl1)) { IsDescriptionUrl1 = true; _descriptionUrl1 = value; NotifyPropertyChanged("DescriptionUrl1"); } } }
        public void SetDescriptionUrl1(string value) { DescriptionUrl1 = value; }
        private string _descriptionUrl2;
        public bool IsDescriptionUrl2 { get; set; }
        public string DescriptionUrl2 { get { return _descriptionUrl2; } set { if (!Equals(value, _descriptionUrl2)) { IsDescriptionUrl2 = true; _descriptionUrl2 = value; NotifyPropertyChanged("DescriptionUrl2"); } } }
        public void SetDescriptionUrl2(string value) { DescriptionUrl2 = value; }
        private string _descriptionUrl3;
        public bool IsDescriptionUrl3 { get; set; }
        public string DescriptionUrl3 { get { return _descriptionUrl3; } set { if (!Equals(value, _descriptionUrl3)) { IsDescriptionUrl3 = true; _descriptionUrl3 = value; NotifyPropertyChanged("DescriptionUrl3"); } } }
        public void SetDescriptionUrl3(string value) { DescriptionUrl3 = value; }
        private string _descriptionUrl4;
        public bool IsDescriptionUrl4 { get; set; }
        public string DescriptionUrl4 { get { return _descriptionUrl4; } set { if (!Equals(value, _descriptionUrl4)) { IsDescriptionUrl4 = true; _descriptionUrl4 = value; NotifyPropertyChanged("DescriptionUrl4"); } } }
        public void SetDescriptionUrl4(string value) { DescriptionUrl4 = value; }
        private string _descriptionUrl5;
        public bool IsDescriptionUrl5 { get; set; }
        public string DescriptionUrl5 { get { return _descriptionUrl5; } set { if (!Equals(value, _descriptionUrl5)) { IsDescriptionUrl5 = true; _descriptionUrl5 = value; NotifyPropertyChanged("DescriptionUrl5"); } } }
        public void SetDescriptionUrl5(string value) { DescriptionUrl5 = value; }
        private long _group;
        public bool IsGroup { get; set; }
        public long Group { get { return _group; } set { if (!Equals(value, _group)) { IsGroup = true; _group = value; NotifyPropertyChanged("Group"); } } }
        public void SetGroup(long value) { Group = value; }
        private long _id;
        public bool IsId { get; set; }
        public long Id { get { return _id; } set { if (!Equals(value, _id)) { IsId = true; _id = value; NotifyPropertyChanged("Id"); } } }
        public void SetId(long value) { Id = value; }
        private string _itemurlvalue;
        public bool IsItemurlvalue { get; set; }
        public string Itemurlvalue { get { return _itemurlvalue; } set { if (!Equals(value, _itemurlvalue)) { IsItemurlvalue = true; _itemurlvalue = value; NotifyPropertyChanged("Itemurlvalue"); } } }
        public void SetItemurlvalue(string value) { Itemurlvalue = value; }
        private long _master;
        public bool IsMaster { get; set; }
        public long Master { get { return _master; } set { if (!Equals(value, _master)) { IsMaster = true; _master = value; NotifyPropertyChanged("Master"); } } }
        public void SetMaster(long value) { Master = value; }
        private string _mobile_Show_URL;
        public bool IsMobile_Show_URL { get; set; }
        public string Mobile_Show_URL { get { return _mobile_Show_URL; } set { if (!Equals(value, _mobile_Show_URL)) { IsMobile_Show_URL = true; _mobile_Show_URL = value; NotifyPropertyChanged("Mobile_Show_URL"); } } }
        public void SetMobile_Show_URL(string value) { Mobile_Show_URL = value; }
        private long _orderId;
        public bool IsOrderId { get; set; }
        public long OrderId { get { return _orderId; } set { if (!Equals(value, _orderId)) { IsOrderId = true; _orderId = value; NotifyPropertyChanged("OrderId"); } } }
        public void SetOrderId(long value) { OrderId = value; }
        private string _phrase;
        public bool IsPhrase { get; set; }
        public string Phrase { get { return _phrase; } set { if (!Equals(value, _phrase)) { IsPhrase = true; _phrase = value; NotifyPropertyChanged("Phrase"); } } }
        public void SetPhrase(string value) { Phrase = value; }
        private double _price;
        public bool IsPrice { get; set; }
        public double Price { get { return _price; } set { if (!Equals(value, _price)) { IsPrice = true; _price = value; NotifyPropertyChanged("Price"); } } }
        public void SetPrice(double value) { Price = value; }
        private long _priceModel;
        public bool IsPriceModel { get; set; }
        public long PriceModel { get { return _priceModel; } set { if (!Equals(value, _priceModel)) { IsPriceModel = true; _priceModel = value; NotifyPropertyChanged("PriceModel"); } } }
        public void SetPriceModel(long value) { PriceModel = value; }
        private long _quality_Score;
        public bool IsQuality_Score { get; set; }
        public long Quality_Score { get { return _quality_Score; } set { if (!Equals(value, _quality_Score)) { IsQuality_Score = true; _quality_Score = value; NotifyPropertyChanged("Quality_Score"); } } }
        public void SetQuality_Score(long value) { Quality_Score = value; }
        private long _schemaType;
        public bool IsSchemaType { get; set; }
        public long SchemaType { get { return _schemaType; } set { if (!Equals(value, _schemaType)) { IsSchemaType = true; _schemaType = value; NotifyPropertyChanged("SchemaType"); } } }
        public void SetSchemaType(long value) { SchemaType = value; }
        private string _show_URL;
        public bool IsShow_URL { get; set; }
        public string Show_URL { get { return _show_URL; } set { if (!Equals(value, _show_URL)) { IsShow_URL = true; _show_URL = value; NotifyPropertyChanged("Show_URL"); } } }
        public void SetShow_URL(string value) { Show_URL = value; }
        private long _status_;
        public bool IsStatus_ { get; set; }
        public long Status_ { get { return _status_; } set { if (!Equals(value, _status_)) { IsStatus_ = true; _status_ = value; NotifyPropertyChanged("Status_"); } } }
        public void SetStatus_(long value) { Status_ = value; }
        private ShenmaEnum.SublinkDevice _sublinkDevice;
        public bool IsSublinkDevice { get; set; }
        public ShenmaEnum.SublinkDevice SublinkDevice { get { return _sublinkDevice; } set { if (!Equals(value, _sublinkDevice)) { IsSublinkDevice = true; _sublinkDevice = value; NotifyPropertyChanged("SublinkDevice"); } } }
        public void SetSublinkDevice(ShenmaEnum.SublinkDevice value) { SublinkDevice = value; }
        private long __Status;
        public bool Is_Status { get; set; }
        public long _Status { get { return __Status; } set { if (!Equals(value, __Status)) { Is_Status = true; __Status = value; NotifyPropertyChanged("_Status"); } } }
        public void Set_Status(long value) { _Status = value; }
    }
}
