/*
 * Holds one record of a string Backupuuid, a long KeywordID, a string Keyword and a long Tabs,
 * with change notification and an "assigned" flag per value. Each property setter sets its flag
 * unconditionally and raises PropertyChanged only on a real change. The Set* methods instead write
 * the field without either effect. ToString, GetHashCode and Equals all depend only on Backupuuid.
 * GetColumnString maps an EKTabRuleBackupDetail value to its column name, and Copy clones the
 * record through the setters.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;

using Pro.BidShenma.Model.BidData.ColumnName;

namespace Pro.BidShenma.Model.BidData
{
	public class MKTabRuleBackupDetailBase : INotifyPropertyChanged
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
				this._isbackupuuid=true;
				if(value!=this._backupuuid)
				{
					this._backupuuid=value;
					NotifyPropertyChanged("Backupuuid");
				}
			}
		}

		protected long _keywordid;
		public virtual long KeywordID
		{
		[MethodImpl(MethodImplOptions.NoInlining)]
			get 
			{
				 return _keywordid; 
			}

	        [MethodImpl(MethodImplOptions.NoInlining)]
			set 
			{
				this._iskeywordid=true;
				if(value!=this._keywordid)
				{
					this._keywordid=value;
					NotifyPropertyChanged("KeywordID");
				}
			}
		}

		protected string _keyword;
		public virtual string Keyword
		{
		[MethodImpl(MethodImplOptions.NoInlining)]
			get 
			{
				 return _keyword; 
			}

	        [MethodImpl(MethodImplOptions.NoInlining)]
			set 
			{
				// Marking IsKeyword precedes the comparison, so reassigning the same text still
				// counts as an assignment. String != compares by content.
				this._iskeyword=true;
				if(value!=this._keyword)
				{
					this._keyword=value;
					NotifyPropertyChanged("Keyword");
				}
			}
		}

		protected long _tabs;
		public virtual long Tabs
		{
		[MethodImpl(MethodImplOptions.NoInlining)]
			get 
			{
				 return _tabs; 
			}

	        [MethodImpl(MethodImplOptions.NoInlining)]
			set 
			{
				this._istabs=true;
				if(value!=this._tabs)
				{
					this._tabs=value;
					NotifyPropertyChanged("Tabs");
				}
			}
		}

		/// <summary>
		/// Each Is flag reports whether its property's setter has run since construction; the
		/// public setter allows callers to reset it.
		/// </summary>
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

		protected bool _iskeywordid;
		public bool IsKeywordID
		{
		[MethodImpl(MethodImplOptions.NoInlining)]
			get 
			{
				 return _iskeywordid; 
			}

	        [MethodImpl(MethodImplOptions.NoInlining)]
			set 
			{
				 _iskeywordid=value; 
			}
		}

		protected bool _iskeyword;
		public bool IsKeyword
		{
		[MethodImpl(MethodImplOptions.NoInlining)]
			get 
			{
				 return _iskeyword; 
			}

	        [MethodImpl(MethodImplOptions.NoInlining)]
			set 
			{
				 _iskeyword=value; 
			}
		}

		protected bool _istabs;
		public bool IsTabs
		{
		[MethodImpl(MethodImplOptions.NoInlining)]
			get 
			{
				 return _istabs; 
			}

	        [MethodImpl(MethodImplOptions.NoInlining)]
			set 
			{
				 _istabs=value; 
			}
		}

	[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetBackupuuid(string backupuuid)
		{
			// Writes the field directly, leaving IsBackupuuid unchanged and raising no event.
			this._backupuuid=backupuuid;
		}

	[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetKeywordID(long keywordid)
		{
			this._keywordid=keywordid;
		}

	[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetKeyword(string keyword)
		{
			this._keyword=keyword;
		}

	[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetTabs(long tabs)
		{
			this._tabs=tabs;
		}

		[field: DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public event PropertyChangedEventHandler PropertyChanged;

	[MethodImpl(MethodImplOptions.NoInlining)]
		protected void NotifyPropertyChanged(string info)
		{
			// Without subscribers the delegate is null, and the check skips the call.
			if(this.PropertyChanged != null)
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(info));
			}
		}

	[MethodImpl(MethodImplOptions.NoInlining)]
		public override string ToString()
		{
			// A null Backupuuid is printed, hashed and compared as an empty string.
			return Backupuuid ?? string.Empty;
		}
	[MethodImpl(MethodImplOptions.NoInlining)]
		public override int GetHashCode()
		{
			// KeywordID, Keyword and Tabs are ignored, so two records with the same Backupuuid
			// hash alike.
			return this.ToString().GetHashCode();
		}
	[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool Equals(object obj)
		{
			// Only obj's runtime type is tested. A derived instance passed as obj returns false,
			// yet a derived instance calling Equals with a base-type obj can return true.
			if(obj == null || !typeof(MKTabRuleBackupDetailBase).Equals(obj.GetType()))
			{
				return false;
			}
			else
			{
				// Matching hashes decide equality; a null and an empty Backupuuid both hash the
				// empty string.
				return this.GetHashCode() == obj.GetHashCode();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string GetColumnString(EKTabRuleBackupDetail column)
		{
			switch(column)
			{
				case EKTabRuleBackupDetail.Backupuuid:
					return "Backupuuid";
				case EKTabRuleBackupDetail.KeywordID:
					return "KeywordID";
				case EKTabRuleBackupDetail.Keyword:
					return "Keyword";
				case EKTabRuleBackupDetail.Tabs:
					return "Tabs";
			}
			// Thrown for any value not among the four cases, for example an integer cast to
			// EKTabRuleBackupDetail.
			throw new Exception("ERROR column");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public MKTabRuleBackupDetailBase Copy()
		{
			 // The result is always the base type with no event subscribers, even when the source
			 // is a derived instance.
			 MKTabRuleBackupDetailBase nRetItem =  new MKTabRuleBackupDetailBase();
			// Assigning through the setters sets all four Is flags on the copy regardless of the
			// source's flags.
			nRetItem.Backupuuid = this.Backupuuid; 
			nRetItem.KeywordID = this.KeywordID; 
			nRetItem.Keyword = this.Keyword; 
			nRetItem.Tabs = this.Tabs; 
			return nRetItem;
		}		
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public MKTabRuleBackupDetailBase()
		{
			// A new instance reports no value as assigned until a property setter runs.
			this._isbackupuuid=false;
			this._iskeywordid=false;
			this._iskeyword=false;
			this._istabs=false;
		}
	}
}
