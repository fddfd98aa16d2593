using System;
using Pro.Model.Enum;

namespace Pro.Model.Shenma
{
    /// <summary>
    /// One row of the local Shenma_APP table. Every value setter raises its Is* flag and sends a change
    /// notice only when the value really changes; the flag stays up until a caller lowers it.
    /// </summary>
    public partial class MAPP : ShenmaModelBase
    {
        private string _aPPuuid;
        public bool IsAPPuuid { get; set; }
        public string APPuuid { get { return _aPPuuid; } set { if (!Equals(value, _aPPuuid)) { IsAPPuuid = true; _aPPuuid = value; NotifyPropertyChanged("APPuuid"); } } }
        public void SetAPPuuid(string value) { APPuuid = value; }
        private long _aPPID;
        public bool IsAPPID { get; set; }
        public long APPID { get { return _aPPID; } set { if (!Equals(value, _aPPID)) { IsAPPID = true; _aPPID = value; NotifyPropertyChanged("APPID"); } } }
        public void SetAPPID(long value) { APPID = value; }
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
        private string _aPPName;
        public bool IsAPPName { get; set; }
        public string APPName { get { return _aPPName; } set { if (!Equals(value, _aPPName)) { IsAPPName = true; _aPPName = value; NotifyPropertyChanged("APPName"); } } }
        public void SetAPPName(string value) { APPName = value; }
        private long _id;
        public bool IsId { get; set; }
        public long Id { get { return _id; } set { if (!Equals(value, _id)) { IsId = true; _id = value; NotifyPropertyChanged("Id"); } } }
        public void SetId(long value) { Id = value; }
    }
}
