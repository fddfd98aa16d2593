using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;

using Pro.BidQH360.Model.BidData.ColumnName;

namespace Pro.BidQH360.Model.BidData
{
	/// <summary>
	/// Change-tracked record linking a backup to a tab relation and a tab; each public setter also
	/// raises an Is* flag so callers can tell which columns were assigned.
	/// </summary>
	public class MKTabRelationBackupDetailBase : INotifyPropertyChanged
	{
		protected string _backupuuid;
		public virtual string Backupuuid
		{
		[MethodImpl(MethodImplOptions.NoInlining)]
			get 
			{
				 return _backupuuid; 
			}

	        [MethodImpl(MethodImplOptions.NoInlining)]
			set 
			{
				// The flag is raised before the comparison, so assigning the current value still
				// marks the column as set even though no notification fires.
				this._isbackupuuid=true;
				if(value!=this._backupuuid)
				{
					this._backupuuid=value;
					NotifyPropertyChanged("Backupuuid");
				}
			}
		}

		protected long _tabrelationid;
		public virtual long TabRelationID
		{
		[MethodImpl(MethodImplOptions.NoInlining)]
			get 
			{
				 return _tabrelationid; 
			}

	        [MethodImpl(MethodImplOptions.NoInlining)]
			set 
			{
				this._istabrelationid=true;
				if(value!=this._tabrelationid)
				{
					this._tabrelationid=value;
					NotifyPropertyChanged("TabRelationID");
				}
			}
		}

		protected long _tabid;
		public virtual long TabID
		{
		[MethodImpl(MethodImplOptions.NoInlining)]
			get 
			{
				 return _tabid; 
			}

	        [MethodImpl(MethodImplOptions.NoInlining)]
			set 
			{
				this._istabid=true;
				if(value!=this._tabid)
				{
					this._tabid=value;
					NotifyPropertyChanged("TabID");
				}
			}
		}

		protected bool _isbackupuuid;
		public bool IsBackupuuid
		{
		[MethodImpl(MethodImplOptions.NoInlining)]
			get 
			{
				 return _isbackupuuid; 
			}

	        [MethodImpl(MethodImplOptions.NoInlining)]
			set 
			{
				 _isbackupuuid=value; 
			}
		}

		protected bool _istabrelationid;
		public bool IsTabRelationID
		{
		[MethodImpl(MethodImplOptions.NoInlining)]
			get 
			{
				 return _istabrelationid; 
			}

	        [MethodImpl(MethodImplOptions.NoInlining)]
			set 
			{
				 _istabrelationid=value; 
			}
		}

		protected bool _istabid;
		public bool IsTabID
		{
		[MethodImpl(MethodImplOptions.NoInlining)]
			get 
			{
				 return _istabid; 
			}

	        [MethodImpl(MethodImplOptions.NoInlining)]
			set 
			{
				 _istabid=value; 
			}
		}

	[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetBackupuuid(string backupuuid)
		{
			// Writes the field only: no Is* flag and no PropertyChanged, unlike the property
			// setter.
			this._backupuuid=backupuuid;
		}

	[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetTabRelationID(long tabrelationid)
		{
			this._tabrelationid=tabrelationid;
		}

	[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetTabID(long tabid)
		{
			this._tabid=tabid;
		}

		[field: DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public event PropertyChangedEventHandler PropertyChanged;

	[MethodImpl(MethodImplOptions.NoInlining)]
		protected void NotifyPropertyChanged(string info)
		{
			if(this.PropertyChanged != null)
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(info));
			}
		}

	[MethodImpl(MethodImplOptions.NoInlining)]
		public override string ToString()
		{
			// Returns an empty string while Backupuuid is null, and GetHashCode and Equals
			// inherit that.
			return Backupuuid == null ? string.Empty : Backupuuid.ToString();
		}
	[MethodImpl(MethodImplOptions.NoInlining)]
		public override int GetHashCode()
		{
			// Hashing only Backupuuid means records sharing a backup id but differing in
			// TabRelationID or TabID hash alike.
			return this.ToString().GetHashCode();
		}
	[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool Equals(object obj)
		{
			// Any instance of this type or a derived type may compare equal.
			if(obj == null || !(obj is MKTabRelationBackupDetailBase))
			{
				return false;
			}
			else
			{
				// Equality is hash equality of the Backupuuid strings, so distinct strings with
				// colliding hashes also compare equal.
				return this.GetHashCode() == obj.GetHashCode();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string GetColumnString(EKTabRelationBackupDetail column)
		{
			switch(column)
			{
				case EKTabRelationBackupDetail.Backupuuid:
					return "Backupuuid";
				case EKTabRelationBackupDetail.TabRelationID:
					return "TabRelationID";
				case EKTabRelationBackupDetail.TabID:
					return "TabID";
			}
			// Any enum value without a case here, including one added later, ends up throwing.
			throw new Exception("ERROR column");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public MKTabRelationBackupDetailBase Copy()
		{
			 MKTabRelationBackupDetailBase nRetItem =  new MKTabRelationBackupDetailBase();
			// Copy goes through the setters, so every Is* flag on the copy is true regardless of
			// the source's flags.
			nRetItem.Backupuuid = this.Backupuuid; 
			nRetItem.TabRelationID = this.TabRelationID; 
			nRetItem.TabID = this.TabID; 
			return nRetItem;
		}		
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public MKTabRelationBackupDetailBase()
		{
			// All three flags start false so a fresh record reports no columns assigned.
			this._isbackupuuid=false;
			this._istabrelationid=false;
			this._istabid=false;
		}
	}
}
