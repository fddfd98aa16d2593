/*
 * Holds one folder record's fields and tracks, per field, whether it was assigned through its
 * public property, raising PropertyChanged only when an assigned value differs from the stored
 * one. Each public setter first marks its field's flag, then compares, stores and notifies with
 * the column name taken from ColumnName.EBidFolder. The Set methods write the backing field alone,
 * leaving the flag and notification untouched. Identity rests on the UUID alone: ToString,
 * GetHashCode and Equals all read it, so two records with the same UUID match whatever their other
 * fields hold. Copy rebuilds a record through the public setters, so every flag on the copy ends
 * up set.
 */
using System;
using System.ComponentModel;

namespace Pro.BidSogou.Model.BidData
{

    /// <summary>
    /// 用于自动化，请勿编辑
    /// 单元夹
    /// </summary>
    public class MBidFolderBase : INotifyPropertyChanged
    {
        /// <summary>
        /// 搜狗UUID
        /// </summary>
        protected string _folderuuid;
        /// <summary>
        /// 类型 0-地域 1-系统
        /// </summary>
        protected int _foldertype;
        /// <summary>
        /// SQ的ID 地域
        /// </summary>
        protected long _serverid;
        /// <summary>
        /// 名称
        /// </summary>
        protected string _name;
        /// <summary>
        /// 暂停出价 0-1
        /// </summary>
        protected int _pause;
        /// <summary>
        /// 出价规则
        /// </summary>
        protected string _biddingrules;
        /// <summary>
        /// 拼音
        /// </summary>
        protected string _pinyin;
        /// <summary>
        /// 创建时间
        /// </summary>
        protected DateTime _createtime;
        /// <summary>
        /// 更新时间
        /// </summary>
        protected DateTime _updatetime;

        /// <summary>
        /// One flag per field, set to true by that field's public setter even when the new value
        /// equals the old one, so a true flag means the property was written, not that its value
        /// changed; the Is properties below expose these flags for reading and clearing.
        /// </summary>
        protected bool _isfolderuuid;
        protected bool _isfoldertype;
        protected bool _isserverid;
        protected bool _isname;
        protected bool _ispause;
        protected bool _isbiddingrules;
        protected bool _ispinyin;
        protected bool _iscreatetime;
        protected bool _isupdatetime;

        /// <summary>
        /// 搜狗UUID
        /// </summary>
        public virtual string Folderuuid
        {
            get { return _folderuuid; }
            set
            {
                // The flag is set before the comparison so that writing an unchanged value still
                // counts as an assignment.
                _isfolderuuid = true;
                // For strings this compares contents, so assigning an equal string held in a
                // different object neither stores it nor notifies.
                if (value != _folderuuid)
                {
                    _folderuuid = value;
                    // The event argument is the enum member's name, the same text GetColumnString
                    // returns for that column.
                    NotifyPropertyChanged(ColumnName.EBidFolder.Folderuuid.ToString());
                }
            }
        }

        /// <summary>
        /// 类型 0-地域 1-系统
        /// </summary>
        public virtual int FolderType
        {
            get { return _foldertype; }
            set
            {
                _isfoldertype = true;
                if (value != _foldertype)
                {
                    _foldertype = value;
                    NotifyPropertyChanged(ColumnName.EBidFolder.FolderType.ToString());
                }
            }
        }

        /// <summary>
        /// SQ的ID 地域
        /// </summary>
        public virtual long Serverid
        {
            get { return _serverid; }
            set
            {
                _isserverid = true;
                if (value != _serverid)
                {
                    _serverid = value;
                    NotifyPropertyChanged(ColumnName.EBidFolder.Serverid.ToString());
                }
            }
        }

        /// <summary>
        /// 名称
        /// </summary>
        public virtual string Name
        {
            get { return _name; }
            set
            {
                _isname = true;
                if (value != _name)
                {
                    _name = value;
                    NotifyPropertyChanged(ColumnName.EBidFolder.Name.ToString());
                }
            }
        }

        /// <summary>
        /// 暂停出价 0-1
        /// </summary>
        public virtual int Pause
        {
            get { return _pause; }
            set
            {
                _ispause = true;
                if (value != _pause)
                {
                    _pause = value;
                    NotifyPropertyChanged(ColumnName.EBidFolder.Pause.ToString());
                }
            }
        }

        /// <summary>
        /// 出价规则
        /// </summary>
        public virtual string BiddingRules
        {
            get { return _biddingrules; }
            set
            {
                _isbiddingrules = true;
                if (value != _biddingrules)
                {
                    _biddingrules = value;
                    NotifyPropertyChanged(ColumnName.EBidFolder.BiddingRules.ToString());
                }
            }
        }

        /// <summary>
        /// 拼音
        /// </summary>
        public virtual string Pinyin
        {
            get { return _pinyin; }
            set
            {
                _ispinyin = true;
                if (value != _pinyin)
                {
                    _pinyin = value;
                    NotifyPropertyChanged(ColumnName.EBidFolder.Pinyin.ToString());
                }
            }
        }

        /// <summary>
        /// 创建时间
        /// </summary>
        public virtual DateTime CreateTime
        {
            get { return _createtime; }
            set
            {
                // DateTime inequality compares ticks only, so a value that differs only in Kind
                // counts as unchanged: it is not stored and raises no notification.
                _iscreatetime = true;
                if (value != _createtime)
                {
                    _createtime = value;
                    NotifyPropertyChanged(ColumnName.EBidFolder.CreateTime.ToString());
                }
            }
        }

        /// <summary>
        /// 更新时间
        /// </summary>
        public virtual DateTime UpdateTime
        {
            get { return _updatetime; }
            set
            {
                _isupdatetime = true;
                if (value != _updatetime)
                {
                    _updatetime = value;
                    NotifyPropertyChanged(ColumnName.EBidFolder.UpdateTime.ToString());
                }
            }
        }

        /// <summary>
        /// Writing false clears the assignment mark without touching the stored value, and writing
        /// true marks it without any notification.
        /// </summary>
        public bool IsFolderuuid 
        { 
        get { return _isfolderuuid; }
        set { _isfolderuuid = value; }
        }

        public bool IsFolderType 
        { 
        get { return _isfoldertype; }
        set { _isfoldertype = value; }
        }

        public bool IsServerid 
        { 
        get { return _isserverid; }
        set { _isserverid = value; }
        }

        public bool IsName 
        { 
        get { return _isname; }
        set { _isname = value; }
        }

        public bool IsPause 
        { 
        get { return _ispause; }
        set { _ispause = value; }
        }

        public bool IsBiddingRules 
        { 
        get { return _isbiddingrules; }
        set { _isbiddingrules = value; }
        }

        public bool IsPinyin 
        { 
        get { return _ispinyin; }
        set { _ispinyin = value; }
        }

        public bool IsCreateTime 
        { 
        get { return _iscreatetime; }
        set { _iscreatetime = value; }
        }

        public bool IsUpdateTime 
        { 
        get { return _isupdatetime; }
        set { _isupdatetime = value; }
        }

        /// <summary>
        /// Writes the field directly, as each Set method here does: the matching Is flag stays as
        /// it was and no PropertyChanged fires, unlike assigning through the property.
        /// </summary>
        public void SetFolderuuid(string folderuuid)
        {
            _folderuuid = folderuuid;
        }

        public void SetFolderType(int foldertype)
        {
            _foldertype = foldertype;
        }

        public void SetServerid(long serverid)
        {
            _serverid = serverid;
        }

        public void SetName(string name)
        {
            _name = name;
        }

        public void SetPause(int pause)
        {
            _pause = pause;
        }

        public void SetBiddingRules(string biddingrules)
        {
            _biddingrules = biddingrules;
        }

        public void SetPinyin(string pinyin)
        {
            _pinyin = pinyin;
        }

        public void SetCreateTime(DateTime createtime)
        {
            _createtime = createtime;
        }

        public void SetUpdateTime(DateTime updatetime)
        {
            _updatetime = updatetime;
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged with the given name only when at least one handler is attached;
        /// with none, the call does nothing.
        /// </summary>
        protected void NotifyPropertyChanged( string info)
        {
            if (PropertyChanged != null) 
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info)); 
            } 
        }
        /// <summary>
        /// A null UUID yields an empty string, so a record without a UUID still has text for
        /// hashing and comparison.
        /// </summary>
        public override string ToString()
        {
            return Folderuuid ?? string.Empty;
        }
        /// <summary>
        /// Hashes the UUID text to stay consistent with Equals; a record with UUID "abc" hashes as
        /// "abc".GetHashCode(), and its hash follows whatever Folderuuid currently holds.
        /// </summary>
        public override int GetHashCode()
        {
            return ToString().GetHashCode();
        }

        /// <summary>
        /// The type test requires both objects to have the same runtime type.
        /// Equality is decided by the UUID text.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null || GetType() != obj.GetType()) return false;
            // Because ToString maps null to empty, a record with a null UUID equals one with an
            // empty UUID; name, type, times and the other fields play no part.
            return ToString() == obj.ToString();
        }

        /// <summary>
        /// Maps a column enum value to its name text; each case returns the member's own name.
        /// </summary>
        public static string GetColumnString(ColumnName.EBidFolder column)
        {
            switch (column)
            {
                case ColumnName.EBidFolder.Folderuuid: return ColumnName.EBidFolder.Folderuuid.ToString();
                case ColumnName.EBidFolder.FolderType: return ColumnName.EBidFolder.FolderType.ToString();
                case ColumnName.EBidFolder.Serverid: return ColumnName.EBidFolder.Serverid.ToString();
                case ColumnName.EBidFolder.Name: return ColumnName.EBidFolder.Name.ToString();
                case ColumnName.EBidFolder.Pause: return ColumnName.EBidFolder.Pause.ToString();
                case ColumnName.EBidFolder.BiddingRules: return ColumnName.EBidFolder.BiddingRules.ToString();
                case ColumnName.EBidFolder.Pinyin: return ColumnName.EBidFolder.Pinyin.ToString();
                case ColumnName.EBidFolder.CreateTime: return ColumnName.EBidFolder.CreateTime.ToString();
                case ColumnName.EBidFolder.UpdateTime: return ColumnName.EBidFolder.UpdateTime.ToString();
                // Reached for a value outside the nine listed members, such as an integer cast to
                // the enum.
                default: throw new Exception("Unknown column");
            }
        }

        /// <summary>
        /// 深拷贝
        /// </summary>
        public MBidFolderBase Copy()
        {
            // The result is a plain MBidFolderBase even when called on a derived instance, and it
            // has no PropertyChanged handlers yet, so the setter calls below notify no one.
            MBidFolderBase model = new MBidFolderBase();
            // Going through the setters marks every flag on the copy as true, whatever the flags
            // were on the source; values are read through the virtual getters, so an override's
            // getter decides what is copied.
            model.Folderuuid = this.Folderuuid;
            model.FolderType = this.FolderType;
            model.Serverid = this.Serverid;
            model.Name = this.Name;
            model.Pause = this.Pause;
            model.BiddingRules = this.BiddingRules;
            model.Pinyin = this.Pinyin;
            model.CreateTime = this.CreateTime;
            model.UpdateTime = this.UpdateTime;

            return model;
        }
        /// <summary>
        /// Leaves every flag false, so a new record reports no field as assigned until a public
        /// setter or Is property changes that.
        /// </summary>
        public MBidFolderBase()
        {
            _isfolderuuid = false; 
            _isfoldertype = false; 
            _isserverid = false; 
            _isname = false; 
            _ispause = false; 
            _isbiddingrules = false; 
            _ispinyin = false; 
            _iscreatetime = false; 
            _isupdatetime = false; 
        }
    }
}
