/*
 * Holds one row of a tag backup as seven column values, each paired with a dirty flag that records
 * whether the value was assigned through its property. The property setters set that flag every
 * time and raise PropertyChanged only when the value actually differs. The Set* methods instead
 * write the field alone, with no flag and no event. Identity rests only on Backupuuid: ToString
 * returns it, GetHashCode hashes that string, and Equals compares hash codes between objects of
 * the same runtime type. GetColumnString maps each EKTabBackup value to its column name, and Copy
 * rebuilds an object through the setters.
 */
using Pro.BidShenma.BidManager.Enum;
using Pro.BidShenma.Model.BidData.ColumnName;
using System.ComponentModel;
using System;
using System.Runtime.CompilerServices;

namespace Pro.BidShenma.Model.BidData
{

    /// <summary>            
	/// 标签备份 数据表的实体类            
	/// </summary>
	public class MKTabBackupBase : INotifyPropertyChanged
    {
	
	
	
		/// <summary>
		/// Backing values for the seven columns; the properties and the Set* methods both write
		/// these.
		/// </summary>
		protected string _backupuuid;
		 protected string _backupname;
		 protected string _descript;
		 protected string _pinyin;
		 protected EBackupStatus _backupstatus;
		 protected DateTime _createtime;
		 protected DateTime _updatetime;



		
		/// <summary>
		/// Dirty flags, one per column field; the property setters set them, the Is* properties
		/// read or overwrite them, and the constructor starts them all false.
		/// </summary>
		protected bool _isbackupuuid;
		 protected bool _isbackupname;
		 protected bool _isdescript;
		 protected bool _ispinyin;
		 protected bool _isbackupstatus;
		 protected bool _iscreatetime;
		 protected bool _isupdatetime;

		/// <summary>
		/// 获取或设置 backupuuid
		/// </summary> 
		public virtual string Backupuuid
		{
            // NoInlining on every member stops the JIT from inlining these accessors, so each
            // stays a separate method call.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this._backupuuid; }
			// The flag is set before the comparison, so assigning the current value marks the
			// column dirty without an event; for example setting "a" over "a" makes IsBackupuuid
			// true but notifies nobody.
			[MethodImpl(MethodImplOptions.NoInlining)]
            set { this._isbackupuuid = true; if (value != this._backupuuid) { this._backupuuid = value; NotifyPropertyChanged("Backupuuid"); } }
		}
		/// <summary>
		/// 获取或设置 backupname
		/// </summary> 
		public virtual string BackupName
		{
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this._backupname; }
			[MethodImpl(MethodImplOptions.NoInlining)]
            set { this._isbackupname = true; if (value != this._backupname) { this._backupname = value; NotifyPropertyChanged("BackupName"); } }
		}
		/// <summary>
		/// 获取或设置 descript
		/// </summary> 
		public virtual string Descript
		{
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this._descript; }
			[MethodImpl(MethodImplOptions.NoInlining)]
            set { this._isdescript = true; if (value != this._descript) { this._descript = value; NotifyPropertyChanged("Descript"); } }
		}
		/// <summary>
		/// 获取或设置 pinyin
		/// </summary> 
		public virtual string Pinyin
		{
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this._pinyin; }
			[MethodImpl(MethodImplOptions.NoInlining)]
            set { this._ispinyin = true; if (value != this._pinyin) { this._pinyin = value; NotifyPropertyChanged("Pinyin"); } }
		}
		/// <summary>
		/// 获取或设置 backupstatus
		/// </summary> 
		public virtual EBackupStatus BackupStatus
		{
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this._backupstatus; }
			[MethodImpl(MethodImplOptions.NoInlining)]
            set { this._isbackupstatus = true; if (value != this._backupstatus) { this._backupstatus = value; NotifyPropertyChanged("BackupStatus"); } }
		}
		/// <summary>
		/// 获取或设置 createtime
		/// </summary> 
		public virtual DateTime CreateTime
		{
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this._createtime; }
			// DateTime != compares the tick values, so reassigning an identical timestamp raises
			// no event but still sets IsCreateTime.
			[MethodImpl(MethodImplOptions.NoInlining)]
            set { this._iscreatetime = true; if (value != this._createtime) { this._createtime = value; NotifyPropertyChanged("CreateTime"); } }
		}
		/// <summary>
		/// 获取或设置 updatetime
		/// </summary> 
		public virtual DateTime UpdateTime
		{
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this._updatetime; }
			[MethodImpl(MethodImplOptions.NoInlining)]
            set { this._isupdatetime = true; if (value != this._updatetime) { this._updatetime = value; NotifyPropertyChanged("UpdateTime"); } }
		}


		
        /// <summary>
        /// 标记字段是否为Dirty。
        /// </summary>
        public bool IsBackupuuid
        {
			// Writing this flag changes neither the value nor raises PropertyChanged, so the flag
			// can be cleared or forced independently of the value.
			[MethodImpl(MethodImplOptions.NoInlining)]
            get { return this._isbackupuuid; }
			[MethodImpl(MethodImplOptions.NoInlining)]
            set { this._isbackupuuid=value; }
        }
        /// <summary>
        /// 标记字段是否为Dirty。
        /// </summary>
        public bool IsBackupName
        {
			[MethodImpl(MethodImplOptions.NoInlining)]
            get { return this._isbackupname; }
			[MethodImpl(MethodImplOptions.NoInlining)]
            set { this._isbackupname=value; }
        }
        /// <summary>
        /// 标记字段是否为Dirty。
        /// </summary>
        public bool IsDescript
        {
			[MethodImpl(MethodImplOptions.NoInlining)]
            get { return this._isdescript; }
			[MethodImpl(MethodImplOptions.NoInlining)]
            set { this._isdescript=value; }
        }
        /// <summary>
        /// 标记字段是否为Dirty。
        /// </summary>
        public bool IsPinyin
        {
			[MethodImpl(MethodImplOptions.NoInlining)]
            get { return this._ispinyin; }
			[MethodImpl(MethodImplOptions.NoInlining)]
            set { this._ispinyin=value; }
        }
        /// <summary>
        /// 标记字段是否为Dirty。
        /// </summary>
        public bool IsBackupStatus
        {
			[MethodImpl(MethodImplOptions.NoInlining)]
            get { return this._isbackupstatus; }
			[MethodImpl(MethodImplOptions.NoInlining)]
            set { this._isbackupstatus=value; }
        }
        /// <summary>
        /// 标记字段是否为Dirty。
        /// </summary>
        public bool IsCreateTime
        {
			[MethodImpl(MethodImplOptions.NoInlining)]
            get { return this._iscreatetime; }
			[MethodImpl(MethodImplOptions.NoInlining)]
            set { this._iscreatetime=value; }
        }
        /// <summary>
        /// 标记字段是否为Dirty。
        /// </summary>
        public bool IsUpdateTime
        {
			[MethodImpl(MethodImplOptions.NoInlining)]
            get { return this._isupdatetime; }
			[MethodImpl(MethodImplOptions.NoInlining)]
            set { this._isupdatetime=value; }
        }



		/// <summary>
		/// 为 Backupuuid字段赋值的方法。
		/// </summary>
        /// <param name="backupuuid">要赋的值</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
        public void SetBackupuuid(string backupuuid)
        {
            // Writes only the field: IsBackupuuid stays as it was and no PropertyChanged is
            // raised, unlike assigning Backupuuid through the property.
            this._backupuuid = backupuuid;
        }
		/// <summary>
		/// 为 BackupName字段赋值的方法。
		/// </summary>
        /// <param name="backupname">要赋的值</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
        public void SetBackupName(string backupname)
        {
            this._backupname = backupname;
        }
		/// <summary>
		/// 为 Descript字段赋值的方法。
		/// </summary>
        /// <param name="descript">要赋的值</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
        public void SetDescript(string descript)
        {
            this._descript = descript;
        }
		/// <summary>
		/// 为 Pinyin字段赋值的方法。
		/// </summary>
        /// <param name="pinyin">要赋的值</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
        public void SetPinyin(string pinyin)
        {
            this._pinyin = pinyin;
        }
		/// <summary>
		/// 为 BackupStatus字段赋值的方法。
		/// </summary>
        /// <param name="backupstatus">要赋的值</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
        public void SetBackupStatus(EBackupStatus backupstatus)
        {
            this._backupstatus = backupstatus;
        }
		/// <summary>
		/// 为 CreateTime字段赋值的方法。
		/// </summary>
        /// <param name="createtime">要赋的值</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
        public void SetCreateTime(DateTime createtime)
        {
            this._createtime = createtime;
        }
		/// <summary>
		/// 为 UpdateTime字段赋值的方法。
		/// </summary>
        /// <param name="updatetime">要赋的值</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
        public void SetUpdateTime(DateTime updatetime)
        {
            this._updatetime = updatetime;
        }



		/// <summary>
		/// The attribute applies to the event's backing delegate field, so subscribers are left out
		/// when the object is binary-serialized.
		/// </summary>
		[field: NonSerialized]
		public
        event PropertyChangedEventHandler PropertyChanged;

		[MethodImpl(MethodImplOptions.NoInlining)]
        protected void NotifyPropertyChanged(string info)
        {
            // With no subscribers the event field is null, so assignments before anyone
            // subscribes, such as those in Copy, notify nothing.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }


		/// <summary>
		/// 覆盖ToString方法
		/// </summary>        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            // Only Backupuuid contributes; two backups with the same id but different names give
            // the same string.
            return Backupuuid.ToString();
        }
        
		[MethodImpl(MethodImplOptions.NoInlining)]
        public override int GetHashCode()
        {
            // The hash comes from the Backupuuid string, so objects with equal ids always share a
            // hash code.
            return ToString().GetHashCode();
        }
        
		[MethodImpl(MethodImplOptions.NoInlining)]
        public override bool Equals(object obj)
        {
            // Requires the exact same runtime type, so an instance never equals an object of a
            // derived or unrelated class.
            if (obj == null || obj.GetType() != this.GetType())
            {
                return false;
            }
            else
            {
                // Equality is decided by comparing the two hash codes, both derived from
                // Backupuuid, so the other six columns take no part.
                return (this.GetHashCode() == obj.GetHashCode());
            }
        }



        /// <summary>
        /// 获得枚举（字符串，缩写）
        /// </summary>
        /// <param name="column"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetColumnString(EKTabBackup column)
        {
            // Each enum member maps to the property name of the same spelling, giving one
            // column-name string per column.
            switch (column)
            {
                case EKTabBackup.Backupuuid:
                    return "Backupuuid";
                case EKTabBackup.BackupName:
                    return "BackupName";
                case EKTabBackup.Descript:
                    return "Descript";
                case EKTabBackup.Pinyin:
                    return "Pinyin";
                case EKTabBackup.BackupStatus:
                    return "BackupStatus";
                case EKTabBackup.CreateTime:
                    return "CreateTime";
                case EKTabBackup.UpdateTime:
                    return "UpdateTime";
                default:
                    // Reached for any value outside the seven listed members, for example an
                    // integer cast to EKTabBackup.
                    throw new Exception("EKTabBackup调用GetColumnString方法未找到");
            }
        }


        /// <summary> 
        ///  复制对象
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MKTabBackupBase Copy()
        {
             // The copy is built through the property setters, so every dirty flag on the result
             // becomes true even where the source flag was false.
             MKTabBackupBase result = new MKTabBackupBase();
               // The new object has no subscribers yet, so these assignments raise no
               // PropertyChanged events.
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
		/// MKTabBackupBase构造函数。
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
        public MKTabBackupBase()
        {
           
             
             // All seven flags start false, so only columns later assigned through their
             // properties count as dirty.
             this._isbackupuuid = false;
             this._isbackupname = false;
             this._isdescript = false;
             this._ispinyin = false;
             this._isbackupstatus = false;
             this._iscreatetime = false;
             this._isupdatetime = false;
             
		}


    }//end class

}
