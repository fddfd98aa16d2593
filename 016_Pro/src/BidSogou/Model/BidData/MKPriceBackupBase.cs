/*
 * Holds one row of a price-backup record and tracks which of its fields have been assigned. Each
 * public property setter marks its field as assigned and raises PropertyChanged only when the
 * value actually differs. The Set* methods write the same backing fields without marking or
 * notifying. Identity, meaning Equals, GetHashCode and ToString, rests on Backupuuid alone, and
 * GetColumnString maps the column enum to the same names the properties report in their change
 * events.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Pro.BidSogou.BidManager.Enum;
using Pro.BidSogou.Model.BidData.ColumnName;

namespace Pro.BidSogou.Model.BidData
{
    /// <summary>
    /// EK_PriceBackup:数据表的一行记录
    /// </summary>
    public class MKPriceBackupBase:INotifyPropertyChanged
    {
        /// <summary>
        /// Backing values for the seven columns, shared by the notifying properties, the silent
        /// Set* methods and Copy.
        /// </summary>
        protected string _backupuuid;
        protected string _backupname;
        protected string _descript;
        protected string _pinyin;
        protected EBackupStatus _backupstatus;
        protected DateTime _createtime;
        protected DateTime _updatetime;

        /// <summary>
        /// Per-column marks that are true once the matching public property setter has run, even if
        /// that call left the value unchanged.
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
            get { return _backupuuid; }
            set
            {
                // The mark is set before the comparison, so assigning the current value again
                // still marks the field. For example, setting "a" twice marks it both times but
                // raises one event. The != on strings compares contents, not references.
                _isbackupuuid = true;
                if (value != _backupuuid)
                {
                    _backupuuid = value;
                    NotifyPropertyChanged("Backupuuid");
                }
            }
        }
        public virtual string BackupName
        {
            get { return _backupname; }
            set
            {
                _isbackupname = true;
                if (value != _backupname)
                {
                    _backupname = value;
                    NotifyPropertyChanged("BackupName");
                }
            }
        }
        public virtual string Descript
        {
            get { return _descript; }
            set
            {
                _isdescript = true;
                if (value != _descript)
                {
                    _descript = value;
                    NotifyPropertyChanged("Descript");
                }
            }
        }
        public virtual string Pinyin
        {
            get { return _pinyin; }
            set
            {
                _ispinyin = true;
                if (value != _pinyin)
                {
                    _pinyin = value;
                    NotifyPropertyChanged("Pinyin");
                }
            }
        }
        public virtual EBackupStatus BackupStatus
        {
            get { return _backupstatus; }
            set
            {
                _isbackupstatus = true;
                if (value != _backupstatus)
                {
                    _backupstatus = value;
                    NotifyPropertyChanged("BackupStatus");
                }
            }
        }
        public virtual DateTime CreateTime
        {
            get { return _createtime; }
            set
            {
                _iscreatetime = true;
                if (value != _createtime)
                {
                    _createtime = value;
                    NotifyPropertyChanged("CreateTime");
                }
            }
        }
        public virtual DateTime UpdateTime
        {
            get { return _updatetime; }
            set
            {
                _isupdatetime = true;
                if (value != _updatetime)
                {
                    _updatetime = value;
                    NotifyPropertyChanged("UpdateTime");
                }
            }
        }


        /// <summary>
        /// These let a caller set or clear a mark directly without touching the value or raising an
        /// event.
        /// </summary>
        public bool IsBackupuuid
        {
            get { return _isbackupuuid; }
            set { _isbackupuuid = value; }
        }
        public bool IsBackupName
        {
            get { return _isbackupname; }
            set { _isbackupname = value; }
        }
        public bool IsDescript
        {
            get { return _isdescript; }
            set { _isdescript = value; }
        }
        public bool IsPinyin
        {
            get { return _ispinyin; }
            set { _ispinyin = value; }
        }
        public bool IsBackupStatus
        {
            get { return _isbackupstatus; }
            set { _isbackupstatus = value; }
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




        #region 直接set不通知，用于DAL，提高效率
        /// <summary>
        /// These write only the backing field: the Is* mark keeps its current value and no
        /// PropertyChanged is raised, so listeners see nothing.
        /// </summary>
        public void SetBackupuuid(string backupuuid)
        {
            _backupuuid = backupuuid;
        }
        public void SetBackupName(string backupname)
        {
            _backupname = backupname;
        }
        public virtual void SetDescript(string descript)
        {
            _descript = descript;
        }
        public void SetPinyin(string pinyin)
        {
            _pinyin = pinyin;
        }
        public void SetBackupStatus(EBackupStatus backupstatus)
        {
            _backupstatus = backupstatus;
        }
        public void SetCreateTime(DateTime createtime)
        {
            _createtime = createtime;
        }
        public void SetUpdateTime(DateTime updatetime)
        {
            _updatetime = updatetime;
        }

        #endregion


        #region INotifyPropertyChanged 成员

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// When nothing has subscribed, the handler is null and the call does nothing.
        /// </summary>
        protected void NotifyPropertyChanged(String info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        #endregion

        /// <summary>
        /// This returns an empty string when Backupuuid is null, so hashing and comparing such a
        /// row still works, including dictionary use.
        /// </summary>
        public override string ToString()
        {
            return Backupuuid ?? string.Empty;
        }

        /// <summary>
        /// The hash comes from Backupuuid through ToString, matching Equals. Changing Backupuuid
        /// while the row is a dictionary key or set member leaves it under its old hash.
        /// </summary>
        public override int GetHashCode()
        {
            return ToString().GetHashCode();
        }

        public override bool Equals(object obj)
        {
            // This requires both objects to have the same runtime type.
            if (obj == null || this.GetType() != obj.GetType())
                return false;

            // A null Backupuuid and an empty one both become an empty string, so such rows compare
            // equal.
            return this.ToString() == obj.ToString();
        }

        /// <summary>
        /// The returned strings are the same names passed to NotifyPropertyChanged, so a column and
        /// its change event can be matched by name.
        /// </summary>
        public static string GetColumnString(EKPriceBackup column)
        {
            switch (column)
            {
                case EKPriceBackup.Backupuuid: return "Backupuuid";
                case EKPriceBackup.BackupName: return "BackupName";
                case EKPriceBackup.Descript: return "Descript";
                case EKPriceBackup.Pinyin: return "Pinyin";
                case EKPriceBackup.BackupStatus: return "BackupStatus";
                case EKPriceBackup.CreateTime: return "CreateTime";
                case EKPriceBackup.UpdateTime: return "UpdateTime";
                // This is reached only for a value outside the seven named members, such as an
                // integer cast to the enum.
                default: throw new Exception("No Such EKPriceBackup");
            }
        }

        public MKPriceBackupBase Copy()
        {
            // The copy is always this base type, even when called on a derived instance.
            MKPriceBackupBase tRes = new MKPriceBackupBase();
            // The copy is filled through the public setters, so every Is* mark on the copy ends up
            // true whatever the source's marks were. No event reaches anyone, because the new
            // object has no subscribers yet.
            tRes.Backupuuid=this.Backupuuid;
            tRes.BackupName=this.BackupName;
            tRes.Descript=this.Descript;
            tRes.Pinyin=this.Pinyin;
            tRes.BackupStatus=this.BackupStatus;
            tRes.CreateTime=this.CreateTime;
            tRes.UpdateTime=this.UpdateTime;
            return tRes;
        }

        /// <summary>
        /// A new row starts with every column unmarked, so only later setter calls or Is*
        /// assignments mark fields.
        /// </summary>
        public MKPriceBackupBase()
            : base()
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
