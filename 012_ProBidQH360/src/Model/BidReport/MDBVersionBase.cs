/*
 * Holds one record of a database ID, a database version, a program version and an update time, and
 * raises PropertyChanged for bound listeners. Each public setter sets its Is flag and notifies
 * only when the value actually differs. The Set methods write the fields silently. ToString,
 * GetHashCode and Equals all derive from DatabaseID alone.
 */
using System;
using System.ComponentModel;        
using Pro.BidQH360.Model.BidReport.ColumnName;

namespace Pro.BidQH360.Model.BidReport
{
	public class MDBVersionBase : INotifyPropertyChanged
	{
		protected string _databaseid;

		protected string _databasever;

		protected string _programver;

		protected DateTime _updatetime;

	
		/// <summary>
		/// Assignment flags: each property setter turns its flag on even when the value is
		/// unchanged, and only the Is properties can turn one off.
		/// </summary>
		protected bool _isdatabaseid;

		protected bool _isdatabasever;

		protected bool _isprogramver;

		protected bool _isupdatetime;

		public event PropertyChangedEventHandler PropertyChanged;

		public virtual string DatabaseID
		{
			get
			{
				return _databaseid;
			}
			set
			{
				// The flag is set before the comparison, so assigning the current value still
				// marks the field as assigned but raises no event.
				_isdatabaseid = true;
				if (value != _databaseid)
				{
					_databaseid = value;
					NotifyPropertyChanged("DatabaseID");
				}
			}
		}

		public virtual string DataBaseVer
		{
			get
			{
				return _databasever;
			}
			set
			{
				_isdatabasever = true;
				if (value != _databasever)
				{
					_databasever = value;
					NotifyPropertyChanged("DataBaseVer");
				}
			}
		}

		public virtual string ProgramVer
		{
			get
			{
				return _programver;
			}
			set
			{
				_isprogramver = true;
				if (value != _programver)
				{
					_programver = value;
					NotifyPropertyChanged("ProgramVer");
				}
			}
		}

		public virtual DateTime UpdateTime
		{
			get
			{
				return _updatetime;
			}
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
		
		
		
		
		public bool IsDatabaseID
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

		public bool IsDataBaseVer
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

		public bool IsProgramVer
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

		public bool IsUpdateTime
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
		/// Writes the field directly, leaving IsDatabaseID and PropertyChanged untouched.
		/// </summary>
		public void SetDatabaseID(string databaseid)
		{
			_databaseid = databaseid;
		}

		public void SetDataBaseVer(string databasever)
		{
			_databasever = databasever;
		}

		public void SetProgramVer(string programver)
		{
			_programver = programver;
		}

		public void SetUpdateTime(DateTime updatetime)
		{
			_updatetime = updatetime;
		}



		protected void NotifyPropertyChanged(String info)//通知属性改变
		{
			if (PropertyChanged != null)
			PropertyChanged(this, new PropertyChangedEventArgs(info));
		}

		public override string ToString()
		{
			// A null DatabaseID becomes an empty string, so a null ID and an empty ID give the
			// same text and hash.
			return DatabaseID ?? string.Empty;
		}

		public override int GetHashCode()
		{
			return this.ToString().GetHashCode();
		}

		public override bool Equals(object obj)
		{
			if (obj == null || this.GetType() != obj.GetType()) return false;

			// After the exact type check, two records with the same DatabaseID hash alike and so
			// compare equal, whatever their versions or times.
			return this.GetHashCode() == obj.GetHashCode();
		}
		
		public static string GetColumnString(EDBVersion column)
		{
			if (column == EDBVersion.DatabaseID)
			{
				return "DatabaseID";
			} 
			else if (column == EDBVersion.DataBaseVer)
			{
				return "DataBaseVer";
			} 
			else if (column == EDBVersion.ProgramVer)
			{
				return "ProgramVer";
			} 
			else if (column == EDBVersion.UpdateTime)
			{
				return "UpdateTime";
			} 
			else
			{
				throw new Exception("参数异常");	
			}
		}
		
		/// <summary>
		/// Always builds a plain MDBVersionBase. Because it copies through the public setters, all
		/// four Is flags on the copy end up true.
		/// </summary>
		public MDBVersionBase Copy()
		{
			MDBVersionBase newMDBVersionBase = new MDBVersionBase();
			newMDBVersionBase.DatabaseID = this.DatabaseID;
			newMDBVersionBase.DataBaseVer = this.DataBaseVer;
			newMDBVersionBase.ProgramVer = this.ProgramVer;
			newMDBVersionBase.UpdateTime = this.UpdateTime;

			return newMDBVersionBase;
		}
	}
}
