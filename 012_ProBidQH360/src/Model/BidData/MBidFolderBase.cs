using System;
using System.ComponentModel;

namespace Pro.BidQH360.Model.BidData
{
    /// <summary>
    /// Row of the BidFolder table: each property marks its Is flag when set, so updates write only the columns that were set.
    /// </summary>
    public class MBidFolderBase : INotifyPropertyChanged
    {
        protected String _folderuuid;
        protected Int32 _foldertype;
        protected Int64 _serverid;
        protected String _name;
        protected Int32 _pause;
        protected String _biddingrules;
        protected String _pinyin;
        protected DateTime _createtime;
        protected DateTime _updatetime;
        protected bool _isfolderuuid;
        protected bool _isfoldertype;
        protected bool _isserverid;
        protected bool _isname;
        protected bool _ispause;
        protected bool _isbiddingrules;
        protected bool _ispinyin;
        protected bool _iscreatetime;
        protected bool _isupdatetime;

        public virtual String Folderuuid
        {
            get { return _folderuuid; }
            set { _isfolderuuid = true; if (value != _folderuuid) { _folderuuid = value; NotifyPropertyChanged("Folderuuid"); } }
        }

        public virtual Int32 FolderType
        {
            get { return _foldertype; }
            set { _isfoldertype = true; if (value != _foldertype) { _foldertype = value; NotifyPropertyChanged("FolderType"); } }
        }

        public virtual Int64 Serverid
        {
            get { return _serverid; }
            set { _isserverid = true; if (value != _serverid) { _serverid = value; NotifyPropertyChanged("Serverid"); } }
        }

        public virtual String Name
        {
            get { return _name; }
            set { _isname = true; if (value != _name) { _name = value; NotifyPropertyChanged("Name"); } }
        }

        public virtual Int32 Pause
        {
            get { return _pause; }
            set { _ispause = true; if (value != _pause) { _pause = value; NotifyPropertyChanged("Pause"); } }
        }

        public virtual String BiddingRules
        {
            get { return _biddingrules; }
            set { _isbiddingrules = true; if (value != _biddingrules) { _biddingrules = value; NotifyPropertyChanged("BiddingRules"); } }
        }

        public virtual String Pinyin
        {
            get { return _pinyin; }
            set { _ispinyin = true; if (value != _pinyin) { _pinyin = value; NotifyPropertyChanged("Pinyin"); } }
        }

        public virtual DateTime CreateTime
        {
            get { return _createtime; }
            set { _iscreatetime = true; if (value != _createtime) { _createtime = value; NotifyPropertyChanged("CreateTime"); } }
        }

        public virtual DateTime UpdateTime
        {
            get { return _updatetime; }
            set { _isupdatetime = true; if (value != _updatetime) { _updatetime = value; NotifyPropertyChanged("UpdateTime"); } }
        }

        public bool IsFolderuuid { get { return _isfolderuuid; } set { _isfolderuuid = value; } }
        public bool IsFolderType { get { return _isfoldertype; } set { _isfoldertype = value; } }
        public bool IsServerid { get { return _isserverid; } set { _isserverid = value; } }
        public bool IsName { get { return _isname; } set { _isname = value; } }
        public bool IsPause { get { return _ispause; } set { _ispause = value; } }
        public bool IsBiddingRules { get { return _isbiddingrules; } set { _isbiddingrules = value; } }
        public bool IsPinyin { get { return _ispinyin; } set { _ispinyin = value; } }
        public bool IsCreateTime { get { return _iscreatetime; } set { _iscreatetime = value; } }
        public bool IsUpdateTime { get { return _isupdatetime; } set { _isupdatetime = value; } }

        public void SetFolderuuid(String folderuuid_) { _folderuuid = folderuuid_; }
        public void SetFolderType(Int32 folderType_) { _foldertype = folderType_; }
        public void SetServerid(Int64 serverid_) { _serverid = serverid_; }
        public void SetName(String name_) { _name = name_; }
        public void SetPause(Int32 pause_) { _pause = pause_; }
        public void SetBiddingRules(String biddingRules_) { _biddingrules = biddingRules_; }
        public void SetPinyin(String pinyin_) { _pinyin = pinyin_; }
        public void SetCreateTime(DateTime createTime_) { _createtime = createTime_; }
        public void SetUpdateTime(DateTime updateTime_) { _updatetime = updateTime_; }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void NotifyPropertyChanged(String info)
        {
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(info));
        }

        public override string ToString()
        {
            return Convert.ToString(this.Folderuuid);
        }

        public static String GetColumnString(ColumnName.EBidFolder column)
        {
            switch (column)
            {
                case ColumnName.EBidFolder.Folderuuid: return "Folderuuid";
                case ColumnName.EBidFolder.FolderType: return "FolderType";
                case ColumnName.EBidFolder.Serverid: return "Serverid";
                case ColumnName.EBidFolder.Name: return "Name";
                case ColumnName.EBidFolder.Pause: return "Pause";
                case ColumnName.EBidFolder.BiddingRules: return "BiddingRules";
                case ColumnName.EBidFolder.Pinyin: return "Pinyin";
                case ColumnName.EBidFolder.CreateTime: return "CreateTime";
                case ColumnName.EBidFolder.UpdateTime: return "UpdateTime";
                default: throw new Exception("Unknown column!");
            }
        }
    }
}
