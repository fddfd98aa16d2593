/*
 * Holds one backup record as seven change-notifying properties, each tied to a column of
 * EKTabBackup. A property setter marks its matching Is flag and, when the value differs, raises
 * PropertyChanged with the column's ToDBString text. The Set methods write the fields with neither
 * side effect. Identity rests entirely on Backupuuid: ToString returns it, GetHashCode hashes that
 * string, and Equals compares the hashes. GetColumnString turns a column value into its database
 * text, and Copy builds a new instance through the setters.
 */
using System.ComponentModel;
using System;
using Pro.BidQH360.Model.BidData.ColumnName;
using System.Xml.Serialization;

namespace Pro.BidQH360.Model.BidData
{
    /// <summary>
    /// MKTabBackup数据model层基类  
    /// </summary>
    public class MKTabBackupBase : INotifyPropertyChanged
    {
        /// <summary>
        /// Backing fields for the properties below; being protected, derived classes can write them
        /// directly without touching the flags or raising events.
        /// </summary>
        protected string _backupuuid;
        protected string _backupname;
        protected string _descript;
        protected string _pinyin;
        protected Pro.BidQH360.BidManager.Enum.EBackupStatus _backupstatus;
        protected DateTime _createtime;
        protected DateTime _updatetime;

        /// <summary>
        /// Each flag turns true when its property setter runs, even if the value is unchanged, and
        /// stays true until reset through the matching Is property; this class only stores and
        /// exposes them.
        /// </summary>
        protected bool _isbackupuuid;
        protected bool _isbackupname;
        protected bool _isdescript;
        protected bool _ispinyin;
        protected bool _isbackupstatus;
        protected bool _iscreatetime;
        protected bool _isupdatetime;

        public virtual string Backupuuid
        {
            get => _backupuuid;
            set
            {
                // The flag is set before the comparison, so assigning the current value still
                // marks the property. String inequality is an ordinal value check, so assigning
                // null over null, or "a" over "a", raises no event.
                _isbackupuuid = true;
                if (value != _backupuuid) { _backupuuid = value; NotifyPropertyChanged(EKTabBackup.Backupuuid.ToDBString()); }
            }
        }

        public virtual string BackupName
        {
            get => _backupname;
            set
            {
                _isbackupname = true;
                if (value != _backupname) { _backupname = value; NotifyPropertyChanged(EKTabBackup.BackupName.ToDBString()); }
            }
        }

        public virtual string Descript
        {
            get => _descript;
            set
            {
                _isdescript = true;
                if (value != _descript) { _descript = value; NotifyPropertyChanged(EKTabBackup.Descript.ToDBString()); }
            }
        }

        public virtual string Pinyin
        {
            get => _pinyin;
            set
            {
                _ispinyin = true;
                if (value != _pinyin) { _pinyin = value; NotifyPropertyChanged(EKTabBackup.Pinyin.ToDBString()); }
            }
        }

        public virtual Pro.BidQH360.BidManager.Enum.EBackupStatus BackupStatus
        {
            get => _backupstatus;
            set
            {
                _isbackupstatus = true;
                if (value != _backupstatus) { _backupstatus = value; NotifyPropertyChanged(EKTabBackup.BackupStatus.ToDBString()); }
            }
        }

        public virtual DateTime CreateTime
        {
            get => _createtime;
            set
            {
                _iscreatetime = true;
                // DateTime inequality compares ticks only, so assigning the same instant with a
                // different Kind neither updates the field nor notifies.
                if (value != _createtime) { _createtime = value; NotifyPropertyChanged(EKTabBackup.CreateTime.ToDBString()); }
            }
        }

        public virtual DateTime UpdateTime
        {
            get => _updatetime;
            set
            {
                _isupdatetime = true;
                if (value != _updatetime) { _updatetime = value; NotifyPropertyChanged(EKTabBackup.UpdateTime.ToDBString()); }
            }
        }

        public bool IsBackupuuid
        {
            get => _isbackupuuid;
            set => _isbackupuuid = value;
        }
        public bool IsBackupName
        {
            get => _isbackupname;
            set => _isbackupname = value;
        }
        public bool IsDescript
        {
            get => _isdescript;
            set => _isdescript = value;
        }
        public bool IsPinyin
        {
            get => _ispinyin;
            set => _ispinyin = value;
        }
        public bool IsBackupStatus
        {
            get => _isbackupstatus;
            set => _isbackupstatus = value;
        }
        public bool IsCreateTime
        {
            get => _iscreatetime;
            set => _iscreatetime = value;
        }
        public bool IsUpdateTime
        {
            get => _isupdatetime;
            set => _isupdatetime = value;
        }

        /// <summary>
        /// These methods skip both the Is flag and PropertyChanged, so a value loaded this way
        /// leaves its flag unchanged and no listener hears of it.
        /// </summary>
        public void SetBackupuuid(string backupuuid) {  _backupuuid = backupuuid; }
        public void SetBackupName(string backupname) {  _backupname = backupname; }
        public void SetDescript(string descript) {  _descript = descript; }
        public void SetPinyin(string pinyin) {  _pinyin = pinyin; }
        public void SetBackupStatus(Pro.BidQH360.BidManager.Enum.EBackupStatus backupstatus) {  _backupstatus = backupstatus; }
        public void SetCreateTime(DateTime createtime) {  _createtime = createtime; }
        public void SetUpdateTime(DateTime updatetime) {  _updatetime = updatetime; }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the event only when at least one handler is attached; the name passed is the
        /// column text each setter gets from ToDBString.
        /// </summary>
        protected void NotifyPropertyChanged(string info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        /// <summary>
        /// 重载ToString
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // A null Backupuuid is treated as an empty string, so a fresh MKTabBackupBase can be
            // printed, hashed and compared before it is assigned.
            return Backupuuid ?? string.Empty;
        }
        /// <summary>
        /// 获取对象哈希值
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            // Because ToString maps null to empty, an object with a null id and one with
            // Backupuuid "" hash alike, and Equals therefore reports them equal.
            return ToString().GetHashCode();
        }
        /// <summary>
        /// 判断是否相等
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            // Equality needs obj to be exactly MKTabBackup or of this object's own runtime type.
            // Matching hashes count as equal, so string-hash collisions
            // compare as equal too.
            if (obj == null || (typeof(MKTabBackup) != obj.GetType() && GetType() != obj.GetType())) return false;
            else return GetHashCode() == obj.GetHashCode();
        }

        /// <summary>
        /// Each of the seven listed columns maps to its own ToDBString text; any other value, such
        /// as an integer cast to EKTabBackup, reaches default and throws a plain Exception.
        /// </summary>
        public static string GetColumnString(EKTabBackup column)
        {
            switch (column)
            {
                case EKTabBackup.Backupuuid:
                    return EKTabBackup.Backupuuid.ToDBString();
                case EKTabBackup.BackupName:
                    return EKTabBackup.BackupName.ToDBString();
                case EKTabBackup.Descript:
                    return EKTabBackup.Descript.ToDBString();
                case EKTabBackup.Pinyin:
                    return EKTabBackup.Pinyin.ToDBString();
                case EKTabBackup.BackupStatus:
                    return EKTabBackup.BackupStatus.ToDBString();
                case EKTabBackup.CreateTime:
                    return EKTabBackup.CreateTime.ToDBString();
                case EKTabBackup.UpdateTime:
                    return EKTabBackup.UpdateTime.ToDBString();
                default:
                    throw new Exception("Pro.BidQH360.model.BidData.MKTabBackup表中不存在的列名");
            }
        }

        /// <summary>
        /// Goes through the public setters, so every Is flag on the copy ends up true whatever the
        /// source's flags were. No event fires, because the new object has no handlers, and
        /// handlers on the source are not carried over. The result is always a MKTabBackupBase,
        /// even when called on a derived instance.
        /// </summary>
        public MKTabBackupBase Copy()
        {
            MKTabBackupBase result = new MKTabBackupBase();
            result.Backupuuid = this.Backupuuid;
            result.BackupName = this.BackupName;
            result.Descript = this.Descript;
            result.Pinyin = this.Pinyin;
            result.BackupStatus = this.BackupStatus;
            result.CreateTime = this.CreateTime;
            result.UpdateTime = this.UpdateTime;
            return result;
        }

        /// <summary>
        /// The flags already default to false. The data fields keep their defaults, so Backupuuid
        /// starts null, both times start at DateTime.MinValue and BackupStatus at its zero value.
        /// </summary>
        public MKTabBackupBase()
        {
            _isbackupuuid = false;
            _isbackupname = false;
            _isdescript = false;
            _ispinyin = false;
            _isbackupstatus = false;
            _iscreatetime = false;
            _isupdatetime = false;
        }
    }
}
