using System;
using System.ComponentModel;

namespace Pro.BidQH360.Model.BidData
{
    /// <summary>
    /// Row of the KPriceBackup table: each property marks its Is flag when set, so updates write only the columns that were set.
    /// </summary>
    public class MKPriceBackupBase : INotifyPropertyChanged
    {
        protected String _backupuuid;
        protected String _backupname;
        protected String _descript;
        protected String _pinyin;
        protected Pro.BidQH360.BidManager.Enum.EBackupStatus _backupstatus;
        protected DateTime _createtime;
        protected DateTime _updatetime;
        protected bool _isbackupuuid;
        protected bool _isbackupname;
        protected bool _isdescript;
        protected bool _ispinyin;
        protected bool _isbackupstatus;
        protected bool _iscreatetime;
        protected bool _isupdatetime;

        public virtual String Backupuuid
        {
            get { return _backupuuid; }
            set { _isbackupuuid = true; if (value != _backupuuid) { _backupuuid = value; NotifyPropertyChanged("Backupuuid"); } }
        }

        public virtual String BackupName
        {
            get { return _backupname; }
            set { _isbackupname = true; if (value != _backupname) { _backupname = value; NotifyPropertyChanged("BackupName"); } }
        }

        public virtual String Descript
        {
            get { return _descript; }
            set { _isdescript = true; if (value != _descript) { _descript = value; NotifyPropertyChanged("Descript"); } }
        }

        public virtual String Pinyin
        {
            get { return _pinyin; }
            set { _ispinyin = true; if (value != _pinyin) { _pinyin = value; NotifyPropertyChanged("Pinyin"); } }
        }

        public virtual Pro.BidQH360.BidManager.Enum.EBackupStatus BackupStatus
        {
            get { return _backupstatus; }
            set { _isbackupstatus = true; if (value != _backupstatus) { _backupstatus = value; NotifyPropertyChanged("BackupStatus"); } }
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

        public bool IsBackupuuid { get { return _isbackupuuid; } set { _isbackupuuid = value; } }
        public bool IsBackupName { get { return _isbackupname; } set { _isbackupname = value; } }
        public bool IsDescript { get { return _isdescript; } set { _isdescript = value; } }
        public bool IsPinyin { get { return _ispinyin; } set { _ispinyin = value; } }
        public bool IsBackupStatus { get { return _isbackupstatus; } set { _isbackupstatus = value; } }
        public bool IsCreateTime { get { return _iscreatetime; } set { _iscreatetime = value; } }
        public bool IsUpdateTime { get { return _isupdatetime; } set { _isupdatetime = value; } }

        public void SetBackupuuid(String backupuuid_) { _backupuuid = backupuuid_; }
        public void SetBackupName(String backupName_) { _backupname = backupName_; }
        public void SetDescript(String descript_) { _descript = descript_; }
        public void SetPinyin(String pinyin_) { _pinyin = pinyin_; }
        public void SetBackupStatus(Pro.BidQH360.BidManager.Enum.EBackupStatus backupStatus_) { _backupstatus = backupStatus_; }
        public void SetCreateTime(DateTime createTime_) { _createtime = createTime_; }
        public void SetUpdateTime(DateTime updateTime_) { _updatetime = updateTime_; }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void NotifyPropertyChanged(String info)
        {
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(info));
        }

        public override string ToString()
        {
            return Convert.ToString(this.Backupuuid);
        }

        public static String GetColumnString(ColumnName.EKPriceBackup column)
        {
            switch (column)
            {
                case ColumnName.EKPriceBackup.Backupuuid: return "Backupuuid";
                case ColumnName.EKPriceBackup.BackupName: return "BackupName";
                case ColumnName.EKPriceBackup.Descript: return "Descript";
                case ColumnName.EKPriceBackup.Pinyin: return "Pinyin";
                case ColumnName.EKPriceBackup.BackupStatus: return "BackupStatus";
                case ColumnName.EKPriceBackup.CreateTime: return "CreateTime";
                case ColumnName.EKPriceBackup.UpdateTime: return "UpdateTime";
                default: throw new Exception("Unknown column!");
            }
        }
    }
}
