/*
 * Holds one task-record log row as fifteen typed values, each stored in a protected field and
 * exposed through a virtual property. Writing a property always sets its matching Is flag to true,
 * and raises PropertyChanged named after the ETaskRecordLog column only when the value differs.
 * The Set methods write the field alone, with no flag and no event. The constructor clears every
 * flag, so the flags show which properties went through their setters since construction or since
 * a caller last changed the flags. Identity rests on Loguuid alone, and Copy duplicates the values
 * into a new instance through the setters.
 */
using System;
using System.ComponentModel;

using System.Runtime.CompilerServices;

namespace Pro.BidSogou.Model.BidTaskRecord
{
	/// <summary>
	/// Not abstract, so it can be created directly, as Copy does; every value property is virtual,
	/// so derived types can override how each one is read or written.
	/// </summary>
	public class MTaskRecordLogBase : INotifyPropertyChanged
	{
		/// <summary>
		/// Key of the record: ToString, GetHashCode and Equals all read this property rather than
		/// the field.
		/// </summary>
		public virtual string Loguuid
		{
			[MethodImpl(MethodImplOptions.NoInlining)] get { return _loguuid; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				// The flag is set before the equality test, so assigning the value already held,
				// for example the same Loguuid twice, still marks it as set but raises no event.
				_isloguuid = true;
				// String != compares contents, so a different string instance with the same
				// characters counts as unchanged, while null versus an empty string counts as a
				// change and notifies.
				if (value != _loguuid) 
				{ 
					_loguuid = value; 
					NotifyPropertyChanged(ColumnName.ETaskRecordLog.Loguuid.ToString());
				}
			}
		}

		public virtual string Taskuuid
		{
			[MethodImpl(MethodImplOptions.NoInlining)] get { return _taskuuid; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_istaskuuid = true;
				if (value != _taskuuid) 
				{ 
					_taskuuid = value; 
					NotifyPropertyChanged(ColumnName.ETaskRecordLog.Taskuuid.ToString());
				}
			}
		}

		public virtual string Biddinguuid
		{
			[MethodImpl(MethodImplOptions.NoInlining)] get { return _biddinguuid; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_isbiddinguuid = true;
				if (value != _biddinguuid) 
				{ 
					_biddinguuid = value; 
					NotifyPropertyChanged(ColumnName.ETaskRecordLog.Biddinguuid.ToString());
				}
			}
		}

		public virtual long AccountId
		{
			[MethodImpl(MethodImplOptions.NoInlining)] get { return _accountid; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				// Long comparison is exact, so only a different number notifies; assigning 0 to a
				// fresh object sets IsAccountId without any event.
				_isaccountid = true;
				if (value != _accountid) 
				{ 
					_accountid = value; 
					NotifyPropertyChanged(ColumnName.ETaskRecordLog.AccountId.ToString());
				}
			}
		}

		public virtual long KeywordId
		{
			[MethodImpl(MethodImplOptions.NoInlining)] get { return _keywordid; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_iskeywordid = true;
				if (value != _keywordid) 
				{ 
					_keywordid = value; 
					NotifyPropertyChanged(ColumnName.ETaskRecordLog.KeywordId.ToString());
				}
			}
		}

		public virtual double CurrentPrice
		{
			[MethodImpl(MethodImplOptions.NoInlining)] get { return _currentprice; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_iscurrentprice = true;
				// NaN never equals itself, so assigning double.NaN notifies on every write even
				// when the field already holds NaN; the same holds for HistoryPrice and DValue.
				if (value != _currentprice) 
				{ 
					_currentprice = value; 
					NotifyPropertyChanged(ColumnName.ETaskRecordLog.CurrentPrice.ToString());
				}
			}
		}

		public virtual int CurrentPostion
		{
			[MethodImpl(MethodImplOptions.NoInlining)] get { return _currentpostion; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_iscurrentpostion = true;
				if (value != _currentpostion) 
				{ 
					_currentpostion = value; 
					NotifyPropertyChanged(ColumnName.ETaskRecordLog.CurrentPostion.ToString());
				}
			}
		}

		public virtual int CurrentRank
		{
			[MethodImpl(MethodImplOptions.NoInlining)] get { return _currentrank; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_iscurrentrank = true;
				if (value != _currentrank) 
				{ 
					_currentrank = value; 
					NotifyPropertyChanged(ColumnName.ETaskRecordLog.CurrentRank.ToString());
				}
			}
		}

		public virtual double HistoryPrice
		{
			[MethodImpl(MethodImplOptions.NoInlining)] get { return _historyprice; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_ishistoryprice = true;
				if (value != _historyprice) 
				{ 
					_historyprice = value; 
					NotifyPropertyChanged(ColumnName.ETaskRecordLog.HistoryPrice.ToString());
				}
			}
		}

		public virtual int HistoryPostion
		{
			[MethodImpl(MethodImplOptions.NoInlining)] get { return _historypostion; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_ishistorypostion = true;
				if (value != _historypostion) 
				{ 
					_historypostion = value; 
					NotifyPropertyChanged(ColumnName.ETaskRecordLog.HistoryPostion.ToString());
				}
			}
		}

		public virtual int HistoryRank
		{
			[MethodImpl(MethodImplOptions.NoInlining)] get { return _historyrank; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_ishistoryrank = true;
				if (value != _historyrank) 
				{ 
					_historyrank = value; 
					NotifyPropertyChanged(ColumnName.ETaskRecordLog.HistoryRank.ToString());
				}
			}
		}

		public virtual double DValue
		{
			[MethodImpl(MethodImplOptions.NoInlining)] get { return _dvalue; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_isdvalue = true;
				if (value != _dvalue) 
				{ 
					_dvalue = value; 
					NotifyPropertyChanged(ColumnName.ETaskRecordLog.DValue.ToString());
				}
			}
		}

		public virtual int StatusKeyword
		{
			[MethodImpl(MethodImplOptions.NoInlining)] get { return _statuskeyword; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_isstatuskeyword = true;
				if (value != _statuskeyword) 
				{ 
					_statuskeyword = value; 
					NotifyPropertyChanged(ColumnName.ETaskRecordLog.StatusKeyword.ToString());
				}
			}
		}

		public virtual string ServiceTaskId
		{
			[MethodImpl(MethodImplOptions.NoInlining)] get { return _servicetaskid; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_isservicetaskid = true;
				if (value != _servicetaskid) 
				{ 
					_servicetaskid = value; 
					NotifyPropertyChanged(ColumnName.ETaskRecordLog.ServiceTaskId.ToString());
				}
			}
		}

		public virtual DateTime CreateTime
		{
			[MethodImpl(MethodImplOptions.NoInlining)] get { return _createtime; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_iscreatetime = true;
				// DateTime equality compares ticks only, so a value that differs from the stored
				// one only in Kind counts as unchanged and raises no event, though IsCreateTime
				// still becomes true.
				if (value != _createtime) 
				{ 
					_createtime = value; 
					NotifyPropertyChanged(ColumnName.ETaskRecordLog.CreateTime.ToString());
				}
			}
		}


		/// <summary>
		/// Backing fields are protected, so derived types can read or write them directly,
		/// bypassing both the Is flags and notification, as the Set methods do. Before any write,
		/// strings are null, numbers are 0 and CreateTime is default(DateTime), which is
		/// DateTime.MinValue.
		/// </summary>
		protected string _loguuid;
		protected string _taskuuid;
		protected string _biddinguuid;
		protected long _accountid;
		protected long _keywordid;
		protected double _currentprice;
		protected int _currentpostion;
		protected int _currentrank;
		protected double _historyprice;
		protected int _historypostion;
		protected int _historyrank;
		protected double _dvalue;
		protected int _statuskeyword;
		protected string _servicetaskid;
		protected DateTime _createtime;


		/// <summary>
		/// Callers may set these flags either way; setting one to false leaves the tracked value as
		/// it is, and no flag change raises PropertyChanged.
		/// </summary>
		public bool IsLoguuid
		{
			[MethodImpl(MethodImplOptions.NoInlining)] get { return _isloguuid; }
			[MethodImpl(MethodImplOptions.NoInlining)] set { _isloguuid=value; }
		}

		public bool IsTaskuuid
		{
			[MethodImpl(MethodImplOptions.NoInlining)] get { return _istaskuuid; }
			[MethodImpl(MethodImplOptions.NoInlining)] set { _istaskuuid=value; }
		}

		public bool IsBiddinguuid
		{
			[MethodImpl(MethodImplOptions.NoInlining)] get { return _isbiddinguuid; }
			[MethodImpl(MethodImplOptions.NoInlining)] set { _isbiddinguuid=value; }
		}

		public bool IsAccountId
		{
			[MethodImpl(MethodImplOptions.NoInlining)] get { return _isaccountid; }
			[MethodImpl(MethodImplOptions.NoInlining)] set { _isaccountid=value; }
		}

		public bool IsKeywordId
		{
			[MethodImpl(MethodImplOptions.NoInlining)] get { return _iskeywordid; }
			[MethodImpl(MethodImplOptions.NoInlining)] set { _iskeywordid=value; }
		}

		public bool IsCurrentPrice
		{
			[MethodImpl(MethodImplOptions.NoInlining)] get { return _iscurrentprice; }
			[MethodImpl(MethodImplOptions.NoInlining)] set { _iscurrentprice=value; }
		}

		public bool IsCurrentPostion
		{
			[MethodImpl(MethodImplOptions.NoInlining)] get { return _iscurrentpostion; }
			[MethodImpl(MethodImplOptions.NoInlining)] set { _iscurrentpostion=value; }
		}

		public bool IsCurrentRank
		{
			[MethodImpl(MethodImplOptions.NoInlining)] get { return _iscurrentrank; }
			[MethodImpl(MethodImplOptions.NoInlining)] set { _iscurrentrank=value; }
		}

		public bool IsHistoryPrice
		{
			[MethodImpl(MethodImplOptions.NoInlining)] get { return _ishistoryprice; }
			[MethodImpl(MethodImplOptions.NoInlining)] set { _ishistoryprice=value; }
		}

		public bool IsHistoryPostion
		{
			[MethodImpl(MethodImplOptions.NoInlining)] get { return _ishistorypostion; }
			[MethodImpl(MethodImplOptions.NoInlining)] set { _ishistorypostion=value; }
		}

		public bool IsHistoryRank
		{
			[MethodImpl(MethodImplOptions.NoInlining)] get { return _ishistoryrank; }
			[MethodImpl(MethodImplOptions.NoInlining)] set { _ishistoryrank=value; }
		}

		public bool IsDValue
		{
			[MethodImpl(MethodImplOptions.NoInlining)] get { return _isdvalue; }
			[MethodImpl(MethodImplOptions.NoInlining)] set { _isdvalue=value; }
		}

		public bool IsStatusKeyword
		{
			[MethodImpl(MethodImplOptions.NoInlining)] get { return _isstatuskeyword; }
			[MethodImpl(MethodImplOptions.NoInlining)] set { _isstatuskeyword=value; }
		}

		public bool IsServiceTaskId
		{
			[MethodImpl(MethodImplOptions.NoInlining)] get { return _isservicetaskid; }
			[MethodImpl(MethodImplOptions.NoInlining)] set { _isservicetaskid=value; }
		}

		public bool IsCreateTime
		{
			[MethodImpl(MethodImplOptions.NoInlining)] get { return _iscreatetime; }
			[MethodImpl(MethodImplOptions.NoInlining)] set { _iscreatetime=value; }
		}


		/// <summary>
		/// One flag per value; it turns true when the property setter runs, whether or not the
		/// value actually changed, and only the constructor or the Is setters turn it false.
		/// </summary>
		protected bool _isloguuid;
		protected bool _istaskuuid;
		protected bool _isbiddinguuid;
		protected bool _isaccountid;
		protected bool _iskeywordid;
		protected bool _iscurrentprice;
		protected bool _iscurrentpostion;
		protected bool _iscurrentrank;
		protected bool _ishistoryprice;
		protected bool _ishistorypostion;
		protected bool _ishistoryrank;
		protected bool _isdvalue;
		protected bool _isstatuskeyword;
		protected bool _isservicetaskid;
		protected bool _iscreatetime;


		/// <summary>
		/// Each Set method stores the value with no comparison and leaves the Is flag and
		/// PropertyChanged untouched. For example, SetCurrentPrice(5) on a fresh object leaves
		/// IsCurrentPrice false and raises nothing, while CurrentPrice = 5 would make the flag true
		/// and notify.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetLoguuid(string loguuid)
		{
			_loguuid = loguuid;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetTaskuuid(string taskuuid)
		{
			_taskuuid = taskuuid;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetBiddinguuid(string biddinguuid)
		{
			_biddinguuid = biddinguuid;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetAccountId(long accountid)
		{
			_accountid = accountid;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetKeywordId(long keywordid)
		{
			_keywordid = keywordid;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetCurrentPrice(double currentprice)
		{
			_currentprice = currentprice;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetCurrentPostion(int currentpostion)
		{
			_currentpostion = currentpostion;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetCurrentRank(int currentrank)
		{
			_currentrank = currentrank;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetHistoryPrice(double historyprice)
		{
			_historyprice = historyprice;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetHistoryPostion(int historypostion)
		{
			_historypostion = historypostion;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetHistoryRank(int historyrank)
		{
			_historyrank = historyrank;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetDValue(double dvalue)
		{
			_dvalue = dvalue;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetStatusKeyword(int statuskeyword)
		{
			_statuskeyword = statuskeyword;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetServiceTaskId(string servicetaskid)
		{
			_servicetaskid = servicetaskid;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetCreateTime(DateTime createtime)
		{
			_createtime = createtime;
		}


	    #region INotifyPropertyChanged 成员

		/// <summary>
		/// Handlers run synchronously inside the property setter, on whichever thread assigns the
		/// property.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

	    /// <summary>
	    /// Protected so derived classes can raise the event with their own names; it does nothing
	    /// when no handler is attached.
	    /// </summary>
	    [MethodImpl(MethodImplOptions.NoInlining)]
	    protected void NotifyPropertyChanged(string info)
	    {
	        if (PropertyChanged != null)
	        {
	            // The info string becomes PropertyName. The setters pass the ETaskRecordLog member
	            // name, which matches the property name exactly, for example CurrentPostion, so
	            // bindings by property name receive their updates.
	            PropertyChanged(this, new PropertyChangedEventArgs(info));
	        }
	    }

	    #endregion

		/// <summary>
		/// Returns an empty string when Loguuid is null, so GetHashCode and Equals still work.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string ToString()
		{
			 // Reads the virtual Loguuid property, so a derived override of Loguuid changes
			 // ToString, GetHashCode and Equals together.
			 return Loguuid == null ? string.Empty : Loguuid;
		}

		
        [MethodImpl(MethodImplOptions.NoInlining)]
		public override int GetHashCode() 
		{ 
			// The hash depends on Loguuid alone, which keeps it consistent with Equals. A null and
			// an empty Loguuid both hash as the empty string, yet Equals treats them as different,
			// which hashes allow. Changing Loguuid while the object is a dictionary key or a
			// hash-set member changes its hash.
			return ToString().GetHashCode(); 
		} 

	    /// <summary>
	    /// Two instances of the same runtime type with null Loguuid are equal, because
	    /// string.Equals(null, null) is true. A derived object never equals a plain
	    /// MTaskRecordLogBase, even when both have the same Loguuid.
	    /// </summary>
	    [MethodImpl(MethodImplOptions.NoInlining)]
		public override bool Equals(object obj) 
		{   
			// Requires both objects to have the same runtime type.
			if (obj == null || GetType() != obj.GetType()) return false;
			// Equality is decided by the two Loguuid strings; the other fields
			// are not compared.
			return string.Equals(Loguuid, ((MTaskRecordLogBase)obj).Loguuid); 
		} 


	    /// <summary>
	    /// Returns the enum member name for each of the fifteen handled columns; for example,
	    /// ETaskRecordLog.CurrentRank gives "CurrentRank", the same name the setters report in
	    /// PropertyChanged.
	    /// </summary>
	    [MethodImpl(MethodImplOptions.NoInlining)]
	    public static string GetColumnString(ColumnName.ETaskRecordLog column)
	    {
	        switch (column)
			{
				case ColumnName.ETaskRecordLog.Loguuid:
	            	return ColumnName.ETaskRecordLog.Loguuid.ToString();
				case ColumnName.ETaskRecordLog.Taskuuid:
	            	return ColumnName.ETaskRecordLog.Taskuuid.ToString();
				case ColumnName.ETaskRecordLog.Biddinguuid:
	            	return ColumnName.ETaskRecordLog.Biddinguuid.ToString();
				case ColumnName.ETaskRecordLog.AccountId:
	            	return ColumnName.ETaskRecordLog.AccountId.ToString();
				case ColumnName.ETaskRecordLog.KeywordId:
	            	return ColumnName.ETaskRecordLog.KeywordId.ToString();
				case ColumnName.ETaskRecordLog.CurrentPrice:
	            	return ColumnName.ETaskRecordLog.CurrentPrice.ToString();
				case ColumnName.ETaskRecordLog.CurrentPostion:
	            	return ColumnName.ETaskRecordLog.CurrentPostion.ToString();
				case ColumnName.ETaskRecordLog.CurrentRank:
	            	return ColumnName.ETaskRecordLog.CurrentRank.ToString();
				case ColumnName.ETaskRecordLog.HistoryPrice:
	            	return ColumnName.ETaskRecordLog.HistoryPrice.ToString();
				case ColumnName.ETaskRecordLog.HistoryPostion:
	            	return ColumnName.ETaskRecordLog.HistoryPostion.ToString();
				case ColumnName.ETaskRecordLog.HistoryRank:
	            	return ColumnName.ETaskRecordLog.HistoryRank.ToString();
				case ColumnName.ETaskRecordLog.DValue:
	            	return ColumnName.ETaskRecordLog.DValue.ToString();
				case ColumnName.ETaskRecordLog.StatusKeyword:
	            	return ColumnName.ETaskRecordLog.StatusKeyword.ToString();
				case ColumnName.ETaskRecordLog.ServiceTaskId:
	            	return ColumnName.ETaskRecordLog.ServiceTaskId.ToString();
				case ColumnName.ETaskRecordLog.CreateTime:
	            	return ColumnName.ETaskRecordLog.CreateTime.ToString();
	            // Reached for any value that matches none of the cases, such as an integer cast to
	            // ETaskRecordLog; it throws a general Exception rather than returning null.
	            default:
					throw new Exception("MTaskRecordLog.GetColumnString()：传入的的参数错误");
	        }
	    }

		/// <summary>
		/// These explicit false assignments equal the default for bool fields, so a new instance
		/// reports every value as not yet set.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public MTaskRecordLogBase ()
		{
			_isloguuid=false;
			_istaskuuid=false;
			_isbiddinguuid=false;
			_isaccountid=false;
			_iskeywordid=false;
			_iscurrentprice=false;
			_iscurrentpostion=false;
			_iscurrentrank=false;
			_ishistoryprice=false;
			_ishistorypostion=false;
			_ishistoryrank=false;
			_isdvalue=false;
			_isstatuskeyword=false;
			_isservicetaskid=false;
			_iscreatetime=false;
		}

		/// <summary>
		/// Copies through the public setters, so every Is flag on the result becomes true whatever
		/// the source flags were. The new object has no handlers attached yet, so no event reaches
		/// anyone. Strings are shared references, but they are immutable, so the two objects cannot
		/// affect each other through them.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public MTaskRecordLogBase Copy()
		{
			// This always constructs a MTaskRecordLogBase. Called on a derived instance, it
			// returns the base type without any derived state, and the result fails Equals against
			// its source because the runtime types differ.
			var dest = new MTaskRecordLogBase();
			// Values are read through the virtual getters, so a derived override of any getter
			// decides what is copied.
			dest.Loguuid = Loguuid;
			dest.Taskuuid = Taskuuid;
			dest.Biddinguuid = Biddinguuid;
			dest.AccountId = AccountId;
			dest.KeywordId = KeywordId;
			dest.CurrentPrice = CurrentPrice;
			dest.CurrentPostion = CurrentPostion;
			dest.CurrentRank = CurrentRank;
			dest.HistoryPrice = HistoryPrice;
			dest.HistoryPostion = HistoryPostion;
			dest.HistoryRank = HistoryRank;
			dest.DValue = DValue;
			dest.StatusKeyword = StatusKeyword;
			dest.ServiceTaskId = ServiceTaskId;
			dest.CreateTime = CreateTime;
			return dest;
		}
	}
}
