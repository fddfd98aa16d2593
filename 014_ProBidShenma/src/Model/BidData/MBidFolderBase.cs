using System;
using System.ComponentModel;

namespace Pro.BidShenma.Model.BidData
{
    /// <summary>
    /// 竞价文件夹. Each property carries an "Is" flag that records whether it was assigned, so an update writes
    /// only the assigned columns; the Set methods fill a field from the database without raising the flag.
    /// </summary>
    public class MBidFolderBase : INotifyPropertyChanged
    {
        public const string TableName = "BidFolder";

        protected string _folderuuid;
        protected bool _isfolderuuid;
        protected int _foldertype;
        protected bool _isfoldertype;
        protected long _serverid;
        protected bool _isserverid;
        protected string _name;
        protected bool _isname;
        protected int _pause;
        protected bool _ispause;
        protected string _biddingrules;
        protected bool _isbiddingrules;
        protected string _pinyin;
        protected bool _ispinyin;
        protected DateTime _createtime;
        protected bool _iscreatetime;
        protected DateTime _updatetime;
        protected bool _isupdatetime;

        public virtual string Folderuuid
        {
            get { return _folderuuid; }
            set { _isfolderuuid = true; if (!Equals(value, _folderuuid)) { _folderuuid = value; NotifyPropertyChanged("Folderuuid"); } }
        }
        public virtual int FolderType
        {
            get { return _foldertype; }
            set { _isfoldertype = true; if (!Equals(value, _foldertype)) { _foldertype = value; NotifyPropertyChanged("FolderType"); } }
        }
        public virtual long Serverid
        {
            get { return _serverid; }
            set { _isserverid = true; if (!Equals(value, _serverid)) { _serverid = value; NotifyPropertyChanged("Serverid"); } }
        }
        public virtual string Name
        {
            get { return _name; }
            set { _isname = true; if (!Equals(value, _name)) { _name = value; NotifyPropertyChanged("Name"); } }
        }
        public virtual int Pause
        {
            get { return _pause; }
            set { _ispause = true; if (!Equals(value, _pause)) { _pause = value; NotifyPropertyChanged("Pause"); } }
        }
        public virtual string BiddingRules
        {
            get { return _biddingrules; }
            set { _isbiddingrules = true; if (!Equals(value, _biddingrules)) { _biddingrules = value; NotifyPropertyChanged("BiddingRules"); } }
        }
        public virtual string Pinyin
        {
            get { return _pinyin; }
            set { _ispinyin = true; if (!Equals(value, _pinyin)) { _pinyin = value; NotifyPropertyChanged("Pinyin"); } }
        }
        public virtual DateTime CreateTime
        {
            get { return _createtime; }
            set { _iscreatetime = true; if (!Equals(value, _createtime)) { _createtime = value; NotifyPropertyChanged("CreateTime"); } }
        }
        public virtual DateTime UpdateTime
        {
            get { return _updatetime; }
            set { _isupdatetime = true; if (!Equals(value, _updatetime)) { _updatetime = value; NotifyPropertyChanged("UpdateTime"); } }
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
        public void SetFolderuuid(string folderuuid) { _folderuuid = folderuuid; }
        public void SetFolderType(int foldertype) { _foldertype = foldertype; }
        public void SetServerid(long serverid) { _serverid = serverid; }
        public void SetName(string name) { _name = name; }
        public void SetPause(int pause) { _pause = pause; }
        public void SetBiddingRules(string biddingrules) { _biddingrules = biddingrules; }
        public void SetPinyin(string pinyin) { _pinyin = pinyin; }
        public void SetCreateTime(DateTime createtime) { _createtime = createtime; }
        public void SetUpdateTime(DateTime updatetime) { _updatetime = updatetime; }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void NotifyPropertyChanged(String info)
        {
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(info));
        }

        public static string GetColumnString(ColumnName.EBidFolder column)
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
                default: throw new Exception("unknow field");
            }
        }
    }
}
