/*
 * Holds one version record (database ID, database version, program version and update time) as a
 * bindable object that raises PropertyChanged when a property setter stores a different value.
 * Each property has an Is flag that its public setter sets to true, so callers can tell which
 * fields were assigned. The Set methods write the backing field with no flag and no event.
 * Identity, hashing and equality all rest on DatabaseID alone, and GetColumnString maps the
 * EDBVersion enum to the same names the change events carry.
 */
using System;
using System.Diagnostics;
using System.ComponentModel;
using System.Windows;
using Pro.BidSogou.Model.BidReport.ColumnName;

namespace Pro.BidSogou.Model.BidReport
{
	/// <summary>
	/// 基础版本
	/// </summary>
	public class MDBVersionBase : INotifyPropertyChanged
	{		
		protected String _databaseid;
		protected String _databasever;
		protected String _programver;
		protected DateTime _updatetime;
		
		/// <summary>
		/// These start false in the constructor and turn true on any public setter call, even one
		/// that stores the same value again; nothing in this class resets them.
		/// </summary>
		protected Boolean _isdatabaseid;
		protected Boolean _isdatabasever;
		protected Boolean _isprogramver;
		protected Boolean _isupdatetime;
		
		/// <summary>
		/// 数据库ID
		/// </summary>
		public virtual String DatabaseID
		{
			get
			{
				return _databaseid;
			}
			set
			{
				// The flag is raised before the comparison, so assigning an unchanged value still
				// marks DatabaseID as assigned but sends no event.
				IsDatabaseID = true;
				if (value != _databaseid)
				{
					_databaseid = value;
					NotifyPropertyChanged("DatabaseID");
				}								
			}
		}
		
		/// <summary>
		/// 数据库版本信息
		/// </summary>
		public virtual String DataBaseVer
		{
			get
			{
				return _databasever;
			}
			set
			{
				IsDataBaseVer = true;
				if (value != _databasever)
				{
					_databasever = value;
					NotifyPropertyChanged("DataBaseVer");
				}								
			}
		}
		
		/// <summary>
		/// 程序版本信息
		/// </summary>
		public virtual String ProgramVer
		{
			get
			{
				return _programver;
			}
			set
			{
				IsProgramVer = true;
				if (value != _programver)
				{
					_programver = value;
					NotifyPropertyChanged("ProgramVer");
				}								
			}
		}
		
		/// <summary>
		/// 版本更新时间
		/// </summary>
		public virtual DateTime UpdateTime
		{
			get
			{
				return _updatetime;
			}
			set
			{
				IsUpdateTime = true;
				if (value != _updatetime)
				{
					_updatetime = value;
					NotifyPropertyChanged("UpdateTime");
				}								
			}
		}
		
		public Boolean IsDatabaseID
		{
			get
			{
				return _isdatabaseid;
			}
			set
			{
				_isdatabaseid = value;
			}
		}		
		
		public Boolean IsDataBaseVer
		{
			get
			{
				return _isdatabasever;
			}
			set
			{
				_isdatabasever = value;
			}
		}		
		
		public Boolean IsProgramVer
		{
			get
			{
				return _isprogramver;
			}
			set
			{
				_isprogramver = value;
			}
		}		
		
		public Boolean IsUpdateTime
		{
			get
			{
				return _isupdatetime;
			}
			set
			{
				_isupdatetime = value;
			}
		}		
		
		/// <summary>
		/// The Set methods bypass both the Is flags and PropertyChanged, so a value loaded this way
		/// leaves IsDatabaseID false and no listener is told.
		/// </summary>
		public void SetDatabaseID(String databaseid)
		{
			this._databaseid = databaseid;
		}		
		public void SetDataBaseVer(String databasever)
		{
			this._databasever = databasever;
		}		
		public void SetProgramVer(String programver)
		{
			this._programver = programver;
		}		
		public void SetUpdateTime(DateTime updatetime)
		{
			this._updatetime = updatetime;
		}		
				
		#region INotifyPropertyChanged 成员
		[field: DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public event PropertyChangedEventHandler PropertyChanged;
		protected void NotifyPropertyChanged(string info)
		{
			// With no subscribers the event is null and nothing is raised.
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(info));
			}
		}
		#endregion
		
		/// <summary>
		/// Identity is DatabaseID alone; a null DatabaseID gives an empty string.
		/// </summary>
		public override String ToString()
		{
			return DatabaseID ?? string.Empty;
		}
		
		/// <summary>
		/// Hash comes from the ToString text.
		/// </summary>
		public override Int32 GetHashCode()
		{
			// Changing DatabaseID changes the hash, so it must not change while the object sits in
			// a hash-based collection.
			return ToString().GetHashCode();
		}
		
		/// <summary>
		/// Only instances of the same runtime type can be equal; equality means equal
		/// ID text.
		/// </summary>
		public override Boolean Equals(Object obj)
		{
			if (obj == null || GetType() != obj.GetType())
				return false;
			
			// Because ToString maps null to an empty string, an object whose DatabaseID is null
			// equals one whose DatabaseID is empty.
			return ToString() == obj.ToString();
		}
		
		#region GetColumnString
		
		/// <summary>
		/// Returns the same text the matching property passes to NotifyPropertyChanged; an enum
		/// value outside the four cases throws.
		/// </summary>
		public static String GetColumnString(EDBVersion column)
		{
			switch (column)
			{
				case EDBVersion.DatabaseID:
					return "DatabaseID";
				case EDBVersion.DataBaseVer:
					return "DataBaseVer";
				case EDBVersion.ProgramVer:
					return "ProgramVer";
				case EDBVersion.UpdateTime:
					return "UpdateTime";
				default :
					throw(new Exception("GetColumnString中列名错误"));
			}
		}
		#endregion
								
		public MDBVersionBase Copy()
		{
			// The copy is filled through the public setters, so all four Is flags on it end up
			// true whatever they were on the source, and it starts with no subscribers.
			MDBVersionBase entity = new MDBVersionBase();
			
		 entity.DatabaseID=DatabaseID;
		 entity.DataBaseVer=DataBaseVer;
		 entity.ProgramVer=ProgramVer;
		 entity.UpdateTime=UpdateTime;
		
			return entity;
		} 
		#region Constructor
		
		public MDBVersionBase()
		{
			_isdatabaseid = false;
			_isdatabasever = false;
			_isprogramver = false;
			_isupdatetime = false;
		}
		#endregion
	}
}
