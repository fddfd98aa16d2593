/*
 * Holds one rule-backup record (uuid, name, description, pinyin, status and two timestamps) as a
 * serializable object that raises PropertyChanged for data binding. Each property setter marks its
 * own flag as modified on every assignment and raises the event only when the value actually
 * differs. The SetX methods write the backing field directly, so they leave the flag and the event
 * alone. The Is* properties read and reset those flags, which lets callers tell which fields were
 * assigned through properties. Equality and hashing rest on the uuid text, GetColumnString maps a
 * column enum to its column name, and Copy clones through the setters.
 */
using System;
using System.CodeDom;

namespace Pro.BidShenma.Model.BidData
{
    /// <summary>
    /// KRulesBackup对象基类
    /// </summary>
    [System.Serializable()]
    public class MKRulesBackupBase : System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Backing fields shared by the public properties and the SetX methods.
        /// </summary>
        protected string _backupuuid; 
        protected string _backupname; 
        protected string _descript; 
        protected string _pinyin; 
        protected Pro.BidShenma.BidManager.Enum.EBackupStatus _backupstatus; 
        protected System.DateTime _createtime; 
        protected System.DateTime _updatetime; 

        /// <summary>
        /// Modification flags start false, become true on any property assignment, and change back
        /// only through the Is* setters.
        /// </summary>
        protected bool _isbackupuuid = false;
        protected bool _isbackupname = false;
        protected bool _isdescript = false;
        protected bool _ispinyin = false;
        protected bool _isbackupstatus = false;
        protected bool _iscreatetime = false;
        protected bool _isupdatetime = false;

        
        /// <summary>
        /// 备份uuid
        /// </summary>
        public virtual string Backupuuid
        {
            get
            {
                return this._backupuuid;
            }
            set
            {
            // The flag is set before the comparison, so assigning the value already held still
            // counts as modified even though no event fires; assigning "a" twice leaves the flag
            // true but notifies once.
            this._isbackupuuid = true;
            // String inequality compares text, so an equal string held in a different instance
            // neither replaces the field nor notifies.
            if (value != this._backupuuid)
            {
            this._backupuuid = value;
            this.NotifyPropertyChanged("Backupuuid");
            }
            }
        }
        
        /// <summary>
        /// 备份名称
        /// </summary>
        public virtual string BackupName
        {
            get
            {
                return this._backupname;
            }
            set
            {
            this._isbackupname = true;
            if (value != this._backupname)
            {
            this._backupname = value;
            this.NotifyPropertyChanged("BackupName");
            }
            }
        }
        
        /// <summary>
        /// 描述
        /// </summary>
        public virtual string Descript
        {
            get
            {
                return this._descript;
            }
            set
            {
            this._isdescript = true;
            if (value != this._descript)
            {
            this._descript = value;
            this.NotifyPropertyChanged("Descript");
            }
            }
        }
        
        /// <summary>
        /// 注释拼音首字母
        /// </summary>
        public virtual string pinyin
        {
            get
            {
                return this._pinyin;
            }
            set
            {
            this._ispinyin = true;
            if (value != this._pinyin)
            {
            this._pinyin = value;
            this.NotifyPropertyChanged("pinyin");
            }
            }
        }
        
        /// <summary>
        /// 状态
        /// </summary>
        public virtual Pro.BidShenma.BidManager.Enum.EBackupStatus BackupStatus
        {
            get
            {
                return this._backupstatus;
            }
            set
            {
            this._isbackupstatus = true;
            // Enum values compare by their underlying number, so re-assigning the current status
            // raises no event.
            if (value != this._backupstatus)
            {
            this._backupstatus = value;
            this.NotifyPropertyChanged("BackupStatus");
            }
            }
        }
        
        /// <summary>
        /// 创建时间
        /// </summary>
        public virtual System.DateTime CreateTime
        {
            get
            {
                return this._createtime;
            }
            set
            {
            this._iscreatetime = true;
            // DateTime inequality compares ticks only, so a value with the same ticks but a
            // different Kind is treated as unchanged and does not replace the stored one.
            if (value != this._createtime)
            {
            this._createtime = value;
            this.NotifyPropertyChanged("CreateTime");
            }
            }
        }
        
        /// <summary>
        /// 更新时间
        /// </summary>
        public virtual System.DateTime UpdateTime
        {
            get
            {
                return this._updatetime;
            }
            set
            {
            this._isupdatetime = true;
            if (value != this._updatetime)
            {
            this._updatetime = value;
            this.NotifyPropertyChanged("UpdateTime");
            }
            }
        }
        /// <summary>
        /// Backupuuid 是否有修改
        /// </summary>
        public bool IsBackupuuid {
                        // Writing false here is the only shown way to clear the flag after a
                        // setter has set it.
                        get {
                return this._isbackupuuid;
            }
            set {
                this._isbackupuuid = value;
            }
        }
        /// <summary>
        /// Backupname 是否有修改
        /// </summary>
        public bool IsBackupName {
                        get {
                return this._isbackupname;
            }
            set {
                this._isbackupname = value;
            }
        }
        /// <summary>
        /// Descript 是否有修改
        /// </summary>
        public bool IsDescript {
                        get {
                return this._isdescript;
            }
            set {
                this._isdescript = value;
            }
        }
        /// <summary>
        /// pinyin 是否有修改
        /// </summary>
        public bool Ispinyin {
                        get {
                return this._ispinyin;
            }
            set {
                this._ispinyin = value;
            }
        }
        /// <summary>
        /// BackupStatus 是否有修改
        /// </summary>
        public bool IsBackupStatus {
                        get {
                return this._isbackupstatus;
            }
            set {
                this._isbackupstatus = value;
            }
        }
        /// <summary>
        /// CreateTime 是否有修改
        /// </summary>
        public bool IsCreateTime {
                        get {
                return this._iscreatetime;
            }
            set {
                this._iscreatetime = value;
            }
        }
        /// <summary>
        /// UpdateTime 是否有修改
        /// </summary>
        public bool IsUpdateTime {
                        get {
                return this._isupdatetime;
            }
            set {
                this._isupdatetime = value;
            }
        }
        /// <summary>
        /// 备份uuid
        /// </summary>
        public void SetBackupuuid(string backupuuid){
            // Bypasses the property: the field changes but IsBackupuuid stays as it was and no
            // PropertyChanged is raised, so bound UI is not told.
            this._backupuuid = backupuuid;
        }
        /// <summary>
        /// 备份名称
        /// </summary>
        public void SetBackupName(string backupname){
            this._backupname = backupname;
        }
        /// <summary>
        /// 描述
        /// </summary>
        public void SetDescript(string descript){
            this._descript = descript;
        }
        /// <summary>
        /// 注释拼音首字母
        /// </summary>
        public void Setpinyin(string pinyin){
            this._pinyin = pinyin;
        }
        /// <summary>
        /// 状态
        /// </summary>
        public void SetBackupStatus(Pro.BidShenma.BidManager.Enum.EBackupStatus backupstatus){
            // Same direct write as the other SetX methods, for the status enum.
            this._backupstatus = backupstatus;
        }
        /// <summary>
        /// 创建时间
        /// </summary>
        public void SetCreateTime(System.DateTime createtime){
            this._createtime = createtime;
        }
        /// <summary>
        /// 更新时间
        /// </summary>
        public void SetUpdateTime(System.DateTime updatetime){
            // Like the other SetX methods, this does not touch IsUpdateTime, so a value loaded
            // this way does not look modified.
            this._updatetime = updatetime;
        }

        /// <summary>
        /// Targets the compiler-generated delegate field so binary serialization skips subscribers;
        /// a deserialized instance starts with no handlers until bindings attach again.
        /// </summary>
        [field: NonSerialized()]
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// 通知改变属性,主要用于通知绑定UI
        /// </summary>
        protected void NotifyPropertyChanged(string info)
        {
            // Without subscribers the notification is skipped; the field has already been updated
            // by then.
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(info));
            }
        }
        #region IObject 成员
        /// <summary>
        /// Returns an empty string while Backupuuid is null, for a record whose uuid was never set.
        /// </summary>
        public override string ToString()
        {
            // Goes through the property getter, so a subclass override of Backupuuid changes the
            // text returned.
            return this.Backupuuid ?? string.Empty;
        }
        /// <summary>
        /// The hash comes from the uuid text alone (the instance's own hash while the uuid is null),
        /// so two records with the same Backupuuid hash alike whatever their other fields hold.
        /// </summary>
        public override int GetHashCode()
        {
            // A null uuid falls back to the identity hash, so two uuid-less records hash
            // differently even when every other field matches.
            if (this.Backupuuid == null)
                return base.GetHashCode();
            return this.ToString().GetHashCode();
        }
        public override bool Equals(object obj)
        {
            // Requires the exact same runtime type, so a subclass instance never equals a plain
            // MKRulesBackupBase even with the same uuid.
            if(obj == null || this.GetType() != obj.GetType())
                return false;
            // Equality is decided by comparing GetHashCode results, not by comparing fields.
            return this.GetHashCode() == obj.GetHashCode();
        }
        #endregion

        #region 获得DataBase数据字段映射
        /// <summary>
        /// The table of the rule backups.
        /// </summary>
        public const string EKRulesBackupName = "RulesBackup";
        /// <summary>
        /// The table of the backed-up rules, one row a keyword of a backup.
        /// </summary>
        public const string GKRulesBackupDetailNmae = "RulesBackupDetail";
        /// <summary>
        /// Each of the seven enum members maps to a column name spelled exactly like its property,
        /// including lower-case "pinyin".
        /// </summary>
        public static string GetColumnString(Pro.BidShenma.Model.BidData.ColumnName.EKRulesBackup column)
        {
            switch(column)
            {
                case Pro.BidShenma.Model.BidData.ColumnName.EKRulesBackup.Backupuuid:
                return "Backupuuid";
                case Pro.BidShenma.Model.BidData.ColumnName.EKRulesBackup.BackupName:
                return "BackupName";
                case Pro.BidShenma.Model.BidData.ColumnName.EKRulesBackup.Descript:
                return "Descript";
                case Pro.BidShenma.Model.BidData.ColumnName.EKRulesBackup.pinyin:
                return "pinyin";
                case Pro.BidShenma.Model.BidData.ColumnName.EKRulesBackup.BackupStatus:
                return "BackupStatus";
                case Pro.BidShenma.Model.BidData.ColumnName.EKRulesBackup.CreateTime:
                return "CreateTime";
                case Pro.BidShenma.Model.BidData.ColumnName.EKRulesBackup.UpdateTime:
                return "UpdateTime";
            }
            // Reached only for an enum value outside the seven cases, such as an integer cast to
            // EKRulesBackup.
            throw new Exception("找不到对应表[KRulesBackup]字段");
        }
        #endregion

        #region Copy,数据
        /// <summary>
        /// 数据自身复制
        /// </summary>
        public MKRulesBackupBase Copy()
        {
            // Always builds the base type, so calling Copy on a subclass drops its type and any
            // fields it adds.
            MKRulesBackupBase instance = new MKRulesBackupBase();
            // Because the copy is filled through setters, every Is* flag on it ends up true, even
            // for null strings that left the field unchanged. The new instance has no subscribers,
            // so no events reach anyone.
            instance.Backupuuid = this.Backupuuid;
            instance.BackupName = this.BackupName;
            instance.Descript = this.Descript;
            instance.pinyin = this.pinyin;
            instance.BackupStatus = this.BackupStatus;
            instance.CreateTime = this.CreateTime;
            instance.UpdateTime = this.UpdateTime;
            return instance;
        }
        #endregion
    }
}
