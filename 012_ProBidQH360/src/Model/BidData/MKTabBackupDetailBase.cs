/*
 * Holds one backup detail row as five change-notifying properties tied to EKTabBackupDetail
 * columns. A setter marks its Is flag and, on a real change, raises PropertyChanged with the
 * column's ToDBString text; the Set methods bypass both. Backupuuid starts as an empty string.
 * Hashing uses Backupuuid alone, while Equals also compares TabID and IDType, so details of one
 * backup share a hash yet can still differ. GetColumnString maps columns to database text, and
 * Copy clones through the setters.
 */
using System.ComponentModel;
using System;
using Pro.BidQH360.Model.BidData.ColumnName;
using System.Xml.Serialization;
using Pro.BidQH360.Enum;

namespace Pro.BidQH360.Model.BidData
{
    /// <summary>
    /// MKTabBackupDetail数据model层基类  
    /// </summary>
    public class MKTabBackupDetailBase : INotifyPropertyChanged
    {
        /// <summary>
        /// Protected backing fields, so derived classes can write them without touching the flags
        /// or raising events.
        /// </summary>
        protected string _backupuuid;
        protected long _tabid;
        protected string _tabname;
        protected Pro.BidQH360.Enum.QH360Enum.TabType _idtype;
        protected string _tabcolor;

        /// <summary>
        /// Each flag turns true whenever its setter runs, even with an unchanged value, and is
        /// cleared only through the matching Is property.
        /// </summary>
        protected bool _isbackupuuid;
        protected bool _istabid;
        protected bool _istabname;
        protected bool _isidtype;
        protected bool _istabcolor;

        public virtual string Backupuuid
        {
            get => _backupuuid;
            set
            {
                // Marking happens before the check, so assigning "" to a new object's Backupuuid
                // sets the flag but raises nothing, since the constructor already put "" there.
                _isbackupuuid = true;
                if (value != _backupuuid) { _backupuuid = value; NotifyPropertyChanged(EKTabBackupDetail.Backupuuid.ToDBString()); }
            }
        }

        public virtual long TabID
        {
            get => _tabid;
            set
            {
                _istabid = true;
                // On a fresh object TabID is 0, so assigning 0 flags the property without an
                // event, while assigning 7 does both.
                if (value != _tabid) { _tabid = value; NotifyPropertyChanged(EKTabBackupDetail.TabID.ToDBString()); }
            }
        }

        public virtual string TabName
        {
            get => _tabname;
            set
            {
                _istabname = true;
                if (value != _tabname) { _tabname = value; NotifyPropertyChanged(EKTabBackupDetail.TabName.ToDBString()); }
            }
        }

        public virtual Pro.BidQH360.Enum.QH360Enum.TabType IDType
        {
            get => _idtype;
            set
            {
                _isidtype = true;
                if (value != _idtype) { _idtype = value; NotifyPropertyChanged(EKTabBackupDetail.IDType.ToDBString()); }
            }
        }

        public virtual string TabColor
        {
            get => _tabcolor;
            set
            {
                _istabcolor = true;
                if (value != _tabcolor) { _tabcolor = value; NotifyPropertyChanged(EKTabBackupDetail.TabColor.ToDBString()); }
            }
        }

        public bool IsBackupuuid
        {
            get => _isbackupuuid;
            set => _isbackupuuid = value;
        }
        public bool IsTabID
        {
            get => _istabid;
            set => _istabid = value;
        }
        public bool IsTabName
        {
            get => _istabname;
            set => _istabname = value;
        }
        public bool IsIDType
        {
            get => _isidtype;
            set => _isidtype = value;
        }
        public bool IsTabColor
        {
            get => _istabcolor;
            set => _istabcolor = value;
        }

        /// <summary>
        /// These methods write the fields only: no Is flag changes and no listener is told.
        /// </summary>
        public void SetBackupuuid(string backupuuid) {  _backupuuid = backupuuid; }
        public void SetTabID(long tabid) {  _tabid = tabid; }
        public void SetTabName(string tabname) {  _tabname = tabname; }
        public void SetIDType(Pro.BidQH360.Enum.QH360Enum.TabType idtype) {  _idtype = idtype; }
        public void SetTabColor(string tabcolor) {  _tabcolor = tabcolor; }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the event only when a handler is attached, passing the column text the setter
        /// supplied.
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
            // The constructor starts Backupuuid as an empty string, so a new object returns "";
            // a null id gives an empty string too.
            return Backupuuid == null ? string.Empty : Backupuuid;
        }
        /// <summary>
        /// 获取对象哈希值
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            // Hashes only the Backupuuid text, so details with id "b1" and TabID 3 and 4 share a
            // hash; Equals then tells them apart by TabID.
            return ToString().GetHashCode();
        }
        /// <summary>
        /// 判断是否相等
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            // Only an exact MKTabBackupDetail can be equal, and only with the same backup, label
            // id and label type.
            if (obj == null || typeof(MKTabBackupDetail) != obj.GetType()) return false;
            MKTabBackupDetailBase other = (MKTabBackupDetailBase)obj;
            // string.Equals is true for two nulls, so two details with null ids, TabID 5 and the
            // same IDType compare equal. TabName and TabColor play no part in the comparison.
            return string.Equals(this.Backupuuid, other.Backupuuid) && this.TabID == other.TabID && this.IDType == other.IDType;
        }

        /// <summary>
        /// Each of the five listed columns maps to its ToDBString text; any other value, such as an
        /// integer cast to the enum, reaches default and throws a plain Exception.
        /// </summary>
        public static string GetColumnString(EKTabBackupDetail column)
        {
            switch (column)
            {
                case EKTabBackupDetail.Backupuuid:
                    return EKTabBackupDetail.Backupuuid.ToDBString();
                case EKTabBackupDetail.TabID:
                    return EKTabBackupDetail.TabID.ToDBString();
                case EKTabBackupDetail.TabName:
                    return EKTabBackupDetail.TabName.ToDBString();
                case EKTabBackupDetail.IDType:
                    return EKTabBackupDetail.IDType.ToDBString();
                case EKTabBackupDetail.TabColor:
                    return EKTabBackupDetail.TabColor.ToDBString();
                default:
                    throw new Exception("Pro.BidQH360.model.BidData.MKTabBackupDetail表中不存在的列名");
            }
        }

        /// <summary>
        /// Uses the setters, so all five Is flags on the copy end up true. No handlers are copied,
        /// and the result is always a MKTabBackupDetailBase, even when the source is a derived
        /// type.
        /// </summary>
        public MKTabBackupDetailBase Copy()
        {
            MKTabBackupDetailBase result = new MKTabBackupDetailBase();
            result.Backupuuid = this.Backupuuid;
            result.TabID = this.TabID;
            result.TabName = this.TabName;
            result.IDType = this.IDType;
            result.TabColor = this.TabColor;
            return result;
        }

        /// <summary>
        /// Only Backupuuid gets a non-default start value, ""; TabID starts at 0, TabName and
        /// TabColor at null, and IDType at its zero value.
        /// </summary>
        public MKTabBackupDetailBase()
        {
            _backupuuid = string.Empty;
            _isbackupuuid = false;
            _istabid = false;
            _istabname = false;
            _isidtype = false;
            _istabcolor = false;
        }
    }
}
