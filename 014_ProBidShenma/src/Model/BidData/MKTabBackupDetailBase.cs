/*
 * Holds one tag row within a tag backup: the backup id, the tag id, name, id type and colour, each
 * paired with a dirty flag. Property setters always set the flag and raise PropertyChanged only on
 * a real change, while the Set* methods write the field alone. ToString and GetHashCode use only
 * Backupuuid. Equals additionally compares TabID and IDType, so rows that are equal always hash
 * alike, but rows of one backup all share a hash. GetColumnString maps EKTabBackupDetail values to
 * column names, and Copy rebuilds a row through the setters.
 */
using Pro.BidShenma.BidManager.Enum;
using Pro.BidShenma.Model.BidData.ColumnName;
using System.ComponentModel;
using System;
using System.Runtime.CompilerServices;
using ShenmaEnum = Pro.Model.Enum.ShenmaEnum;

namespace Pro.BidShenma.Model.BidData
{

    /// <summary>            
	/// 标签备份详情 数据表的实体类            
	/// </summary>
	public class MKTabBackupDetailBase : INotifyPropertyChanged
    {
	
	
	
		/// <summary>
		/// Backing values for the five columns, written by the properties and by the Set* methods.
		/// </summary>
		protected string _backupuuid;
		 protected long _tabid;
		 protected string _tabname;
		 protected ShenmaEnum.TabType _idtype;
		 protected string _tabcolor;



		
		/// <summary>
		/// Dirty flags, one per column, set by the property setters and cleared by the constructor.
		/// </summary>
		protected bool _isbackupuuid;
		 protected bool _istabid;
		 protected bool _istabname;
		 protected bool _isidtype;
		 protected bool _istabcolor;

		/// <summary>
		/// 获取或设置 backupuuid
		/// </summary> 
		public virtual string Backupuuid
		{
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this._backupuuid; }
			// The flag is set even when the value is unchanged; only a differing value is stored
			// and announced.
			[MethodImpl(MethodImplOptions.NoInlining)]
            set { this._isbackupuuid = true; if (value != this._backupuuid) { this._backupuuid = value; NotifyPropertyChanged("Backupuuid"); } }
		}
		/// <summary>
		/// 获取或设置 tabid
		/// </summary> 
		public virtual long TabID
		{
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this._tabid; }
			[MethodImpl(MethodImplOptions.NoInlining)]
            set { this._istabid = true; if (value != this._tabid) { this._tabid = value; NotifyPropertyChanged("TabID"); } }
		}
		/// <summary>
		/// 获取或设置 tabname
		/// </summary> 
		public virtual string TabName
		{
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this._tabname; }
			[MethodImpl(MethodImplOptions.NoInlining)]
            set { this._istabname = true; if (value != this._tabname) { this._tabname = value; NotifyPropertyChanged("TabName"); } }
		}
		/// <summary>
		/// 获取或设置 idtype
		/// </summary> 
		public virtual ShenmaEnum.TabType IDType
		{
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this._idtype; }
			// Enum values compare by their underlying number, so reassigning the same tag type
			// marks IsIDType true without raising an event.
			[MethodImpl(MethodImplOptions.NoInlining)]
            set { this._isidtype = true; if (value != this._idtype) { this._idtype = value; NotifyPropertyChanged("IDType"); } }
		}
		/// <summary>
		/// 获取或设置 tabcolor
		/// </summary> 
		public virtual string TabColor
		{
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this._tabcolor; }
			[MethodImpl(MethodImplOptions.NoInlining)]
            set { this._istabcolor = true; if (value != this._tabcolor) { this._tabcolor = value; NotifyPropertyChanged("TabColor"); } }
		}


		
        /// <summary>
        /// 标记字段是否为Dirty。
        /// </summary>
        public bool IsBackupuuid
        {
			// Setting this flag leaves the value untouched and raises no event.
			[MethodImpl(MethodImplOptions.NoInlining)]
            get { return this._isbackupuuid; }
			[MethodImpl(MethodImplOptions.NoInlining)]
            set { this._isbackupuuid=value; }
        }
        /// <summary>
        /// 标记字段是否为Dirty。
        /// </summary>
        public bool IsTabID
        {
			[MethodImpl(MethodImplOptions.NoInlining)]
            get { return this._istabid; }
			[MethodImpl(MethodImplOptions.NoInlining)]
            set { this._istabid=value; }
        }
        /// <summary>
        /// 标记字段是否为Dirty。
        /// </summary>
        public bool IsTabName
        {
			[MethodImpl(MethodImplOptions.NoInlining)]
            get { return this._istabname; }
			[MethodImpl(MethodImplOptions.NoInlining)]
            set { this._istabname=value; }
        }
        /// <summary>
        /// 标记字段是否为Dirty。
        /// </summary>
        public bool IsIDType
        {
			[MethodImpl(MethodImplOptions.NoInlining)]
            get { return this._isidtype; }
			[MethodImpl(MethodImplOptions.NoInlining)]
            set { this._isidtype=value; }
        }
        /// <summary>
        /// 标记字段是否为Dirty。
        /// </summary>
        public bool IsTabColor
        {
			[MethodImpl(MethodImplOptions.NoInlining)]
            get { return this._istabcolor; }
			[MethodImpl(MethodImplOptions.NoInlining)]
            set { this._istabcolor=value; }
        }



		/// <summary>
		/// 为 Backupuuid字段赋值的方法。
		/// </summary>
        /// <param name="backupuuid">要赋的值</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
        public void SetBackupuuid(string backupuuid)
        {
            // Direct field write: neither the dirty flag nor PropertyChanged is touched.
            this._backupuuid = backupuuid;
        }
		/// <summary>
		/// 为 TabID字段赋值的方法。
		/// </summary>
        /// <param name="tabid">要赋的值</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
        public void SetTabID(long tabid)
        {
            this._tabid = tabid;
        }
		/// <summary>
		/// 为 TabName字段赋值的方法。
		/// </summary>
        /// <param name="tabname">要赋的值</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
        public void SetTabName(string tabname)
        {
            this._tabname = tabname;
        }
		/// <summary>
		/// 为 IDType字段赋值的方法。
		/// </summary>
        /// <param name="idtype">要赋的值</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
        public void SetIDType(ShenmaEnum.TabType idtype)
        {
            this._idtype = idtype;
        }
		/// <summary>
		/// 为 TabColor字段赋值的方法。
		/// </summary>
        /// <param name="tabcolor">要赋的值</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
        public void SetTabColor(string tabcolor)
        {
            this._tabcolor = tabcolor;
        }



		/// <summary>
		/// Applies to the event's backing delegate, keeping subscribers out of binary
		/// serialization.
		/// </summary>
		[field: NonSerialized]
		public
        event PropertyChangedEventHandler PropertyChanged;

		[MethodImpl(MethodImplOptions.NoInlining)]
        protected void NotifyPropertyChanged(string info)
        {
            // A null event means no subscribers, and nothing is raised.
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
            // Only Backupuuid is used, so all detail rows of one backup give the same string. A
            // null id gives an empty string.
            return Backupuuid == null ? string.Empty : Backupuuid;
        }
        
		[MethodImpl(MethodImplOptions.NoInlining)]
        public override int GetHashCode()
        {
            // Hashes the Backupuuid string alone; rows with Backupuuid "x" and TabID 5 or 6 share
            // a hash even though Equals tells them apart.
            return ToString().GetHashCode();
        }
        
		[MethodImpl(MethodImplOptions.NoInlining)]
        public override bool Equals(object obj)
        {
            // Compares against this exact class, so instances of any derived class never compare
            // equal, even to themselves.
            if (obj == null || obj.GetType() != typeof(MKTabBackupDetailBase))
            {
                return false;
            }
            else
            {
                MKTabBackupDetailBase other = (MKTabBackupDetailBase)obj;
                // TabName and TabColor are ignored; two rows with the same backup id, tag id and
                // type are equal whatever their names or colours.
                return string.Equals(this.Backupuuid, other.Backupuuid) && this.TabID == other.TabID && this.IDType == other.IDType;
            }
        }



        /// <summary>
        /// 获得枚举（字符串，缩写）
        /// </summary>
        /// <param name="column"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetColumnString(EKTabBackupDetail column)
        {
            // Each enum member maps to the property name of the same spelling.
            switch (column)
            {
                case EKTabBackupDetail.Backupuuid:
                    return "Backupuuid";
                case EKTabBackupDetail.TabID:
                    return "TabID";
                case EKTabBackupDetail.TabName:
                    return "TabName";
                case EKTabBackupDetail.IDType:
                    return "IDType";
                case EKTabBackupDetail.TabColor:
                    return "TabColor";
                default:
                    // Thrown for any value outside the five listed members.
                    throw new Exception("EKTabBackupDetail调用GetColumnString方法未找到");
            }
        }


        /// <summary> 
        ///  复制对象
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MKTabBackupDetailBase Copy()
        {
             // Built through the setters, so all five dirty flags on the copy end up true, and
             // with no subscribers yet no events fire.
             MKTabBackupDetailBase result = new MKTabBackupDetailBase();
               result.Backupuuid = this.Backupuuid;
               result.TabID = this.TabID;
               result.TabName = this.TabName;
               result.IDType = this.IDType;
               result.TabColor = this.TabColor;
            return result;
        }

        


		/// <summary>
		/// MKTabBackupDetailBase构造函数。
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
        public MKTabBackupDetailBase()
        {
           
             
             // Flags start false, so a new row counts as clean until its properties are assigned.
             this._isbackupuuid = false;
             this._istabid = false;
             this._istabname = false;
             this._isidtype = false;
             this._istabcolor = false;
             
		}


    }//end class

}
