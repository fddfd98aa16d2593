using System;
using System.ComponentModel;
using Pro.BidShenma.BidManager.Enum;

namespace Pro.BidShenma.Model.BidData
{
    /// <summary>
    /// 关键词出价备份. Each property carries an "Is" flag that records whether it was assigned, so an update writes
    /// only the assigned columns; the Set methods fill a field from the database without raising the flag.
    /// </summary>
    public class MKPriceBackupBase : INotifyPropertyChanged
    {
        public const string TableName = "KPriceBackup";

        protected string _backupuuid;
        protected bool _isbackupuuid;
        protected string _backupname;
        protected bool _isbackupname;
        protected string _descript;
        protected bool _isdescript;
        protected string _pinyin;
        protected bool _ispinyin;
        protected EBackupStatus _backupstatus;
        protected bool _isbackupstatus;
        protected DateTime _createtime;
        protected bool _iscreatetime;
        protected DateTime _updatetime;
        protected bool _isupdatetime;

        public virtual string Backupuuid
        {
            get { return _backupuuid; }
            set { _isbackupuuid = true; if (!Equals(value, _backupuuid)) { _backupuuid = value; NotifyPropertyChanged("Backupuuid"); } }
        }
        public virtual string BackupName
        {
            get { return _backupname; }
            set { _isbackupname = true; if (!Equals(value, _backupname)) { _backupname = value; NotifyPropertyChanged("BackupName"); } }
        }
        public virtual string Descript
        {
            get { return _descript; }
            set { _isdescript = true; if (!Equals(value, _descript)) { _descript = value; NotifyPropertyChanged("Descript"); } }
        }
        public virtual string Pinyin
        {
            get { return _pinyin; }
            set { _ispinyin = true; if (!Equals(value, _pinyin)) { _pinyin = value; NotifyPropertyChanged("Pinyin"); } }
        }
        public virtual EBackupStatus BackupStatus
        {
            get { return _backupstatus; }
            set { _isbackupstatus = true; if (!Equals(value, _backupstatus)) { _backupstatus = value; NotifyPropertyChanged("BackupStatus"); } }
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

        public bool IsBackupuuid { get { return _isbackupuuid; } set { _isbackupuuid = value; } }
        public bool IsBackupName { get { return _isbackupname; } set { _isbackupname = value; } }
        public bool IsDescript { get { return _isdescript; } set { _isdescript = value; } }
        public bool IsPinyin { get { return _ispinyin; } set { _ispinyin = value; } }
        public bool IsBackupStatus { get { return _isbackupstatus; } set { _isbackupstatus = value; } }
        public bool IsCreateTime { get { return _iscreatetime; } set { _iscreatetime = value; } }
        public bool IsUpdateTime { get { return _isupdatetime; } set { _isupdatetime = value; } }
        public void SetBackupuuid(string backupuuid) { _backupuuid = backupuuid; }
        public void SetBackupName(string backupname) { _backupname = backupname; }
        public void SetDescript(string descript) { _descript = descript; }
        public void SetPinyin(string pinyin) { _pinyin = pinyin; }
        public void SetBackupStatus(EBackupStatus backupstatus) { _backupstatus = backupstatus; }
        public void SetCreateTime(DateTime createtime) { _createtime = createtime; }
        public void SetUpdateTime(DateTime updatetime) { _updatetime = updatetime; }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void NotifyPropertyChanged(String info)
        {
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(info));
        }

        public static string GetColumnString(ColumnName.EKPriceBackup column)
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
                default: throw new Exception("unknow field");
            }
        }
    }
}
