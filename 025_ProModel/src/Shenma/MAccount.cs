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
    }
}
