/*
 * Holds one backed-up bidding rule for a keyword: the keyword, account, plan and group it belongs
 * to, plus settings such as rank range, bid limits, region, schedule, priority and strategy. Most
 * properties read and write a private field with no side effect; only IsSelected raises
 * PropertyChanged, through NotifyPropertyChanged. The Show* getters, apart from ShowRuleDescript,
 * compute a string from another property on every read, mostly by passing an enum value to
 * GetAttachBinderData. Handlers for PropertyChanged are added and removed with a compare-and-swap
 * loop on one shared delegate field.
 */
#region 引用
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Threading;
using Pro.Bidding.Enum;
using Pro.Common;
#endregion

namespace Pro.BidSogou.Model.BidData
{
    using Enum = System.Enum;
	/// <summary>
	/// Instances are built with the parameterless constructor and then filled through setters.
	/// Because only IsSelected reports changes, listeners are not told when any other property is
	/// set after the item has been bound.
	/// </summary>
	public class MKRulesBackupDetailItem : INotifyPropertyChanged
	{
		/// <summary>
		/// Format string passed to double.ToString when ShowMaxBid renders MaxBid, so it decides
		/// how the number itself is written.
		/// </summary>
		private const string MaxBidFormat = "";

		/// <summary>
		/// Suffix that ShowMaxBid appends only when MaxBidType equals BidEnum.EMaxBidType.Percent.
		/// </summary>
		private const string PercentSuffix = "";

		/// <summary>
		/// Suffix that ShowMaxBid appends for every MaxBidType value other than Percent.
		/// </summary>
		private const string AmountSuffix = "";

		/// <summary>
		/// Selection flag, and the only backing field whose setter raises PropertyChanged.
		/// </summary>
		private bool _isSelected;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _backupuuid;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private long _keywordId;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _keyword;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private long _accountId;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _accountName;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private long _planId;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _planName;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private long _groupId;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _groupName;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private BidEnum.EBiddingPause _biddingPause;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private BidEnum.EDeviceType _device;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int _adRankBegin;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int _adRankEnd;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int _rankType;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double _maxBid;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private BidEnum.EMaxBidType _maxBidType;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int _isEnableEstimate;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private BidEnum.ERegionType _regionType;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int _region;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int _defaultRegion;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double _minBid;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private BidEnum.EBiddingWays _ways;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private DateTime _startDate;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private DateTime _endDate;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int _scheduleInterval;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _optHours;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private BidEnum.EPriority _priority;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private BidEnum.EBiddingRulesStrategy _strategy;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double _restorePrice;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _tabs;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double _virtualHeight;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private DateTime _createTime;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private DateTime _updateTime;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _replaceKeyword;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _showRuleDescript;

		/// <summary>
		/// Subscriber list behind the PropertyChanged event. Delegate.Combine and Delegate.Remove
		/// return new delegate instances, so the accessors replace this field as a whole rather
		/// than changing the existing list.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private PropertyChangedEventHandler _propertyChanged;

		public bool IsSelected
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _isSelected;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				// The field is written before the event is raised, so handlers that read
				// IsSelected see the new value. The event is raised on every set, even when the
				// value does not change.
				_isSelected = value;
				// The name passed here must match the property name exactly, because listeners
				// match changes by this string.
				NotifyPropertyChanged("IsSelected");
			}
		}

		public string Backupuuid
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _backupuuid;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_backupuuid = value;
			}
		}

		public long KeywordID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _keywordId;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_keywordId = value;
			}
		}

		public string Keyword
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _keyword;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_keyword = value;
			}
		}

		public long AccountID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _accountId;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_accountId = value;
			}
		}

		public string AccountName
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _accountName;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_accountName = value;
			}
		}

		public long PlanID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _planId;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_planId = value;
			}
		}

		public string PlanName
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _planName;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_planName = value;
			}
		}

		public long GroupID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _groupId;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_groupId = value;
			}
		}

		public string GroupName
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _groupName;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_groupName = value;
			}
		}

		public BidEnum.EBiddingPause BiddingPasue
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _biddingPause;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_biddingPause = value;
			}
		}

		public string ShowBiddingPasue
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// Computed on every read from BiddingPasue and never cached. The BiddingPasue
				// setter raises no event, so a bound view is not told to refresh this text when
				// the enum changes.
				return ((Enum)BiddingPasue).GetAttachBinderData();
			}
		}

		public BidEnum.EDeviceType Device
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _device;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_device = value;
			}
		}

		public string ShowDevice
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return ((Enum)Device).GetAttachBinderData();
			}
		}

		public int AdRankBegin
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _adRankBegin;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_adRankBegin = value;
			}
		}

		public int AdRankEnd
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _adRankEnd;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_adRankEnd = value;
			}
		}

		public int RankType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _rankType;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_rankType = value;
			}
		}

		public double MaxBid
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _maxBid;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_maxBid = value;
			}
		}

		public string ShowMaxBid
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// Formats MaxBid with MaxBidFormat, then chooses a suffix by MaxBidType. For
				// example, MaxBidType = Percent appends PercentSuffix, while any other value,
				// including one the enum does not name, appends AmountSuffix. The result changes
				// with both MaxBid and MaxBidType, but neither setter signals the change.
				return MaxBid.ToString(MaxBidFormat) + ((MaxBidType == BidEnum.EMaxBidType.Percent) ? PercentSuffix : AmountSuffix);
			}
		}

		public BidEnum.EMaxBidType MaxBidType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _maxBidType;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_maxBidType = value;
			}
		}

		public string ShowMaxBidType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// Reflects MaxBidType at the moment of reading; ShowMaxBid uses the same property
				// to pick its suffix.
				return ((Enum)MaxBidType).GetAttachBinderData();
			}
		}

		public int IsEnableEstimate
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _isEnableEstimate;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_isEnableEstimate = value;
			}
		}

		public BidEnum.ERegionType RegionType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _regionType;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_regionType = value;
			}
		}

		public string ShowRegionType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return ((Enum)RegionType).GetAttachBinderData();
			}
		}

		public int Region
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _region;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_region = value;
			}
		}

		public int DefaultRegion
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _defaultRegion;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_defaultRegion = value;
			}
		}

		public double MinBid
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _minBid;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_minBid = value;
			}
		}

		public BidEnum.EBiddingWays Ways
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _ways;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_ways = value;
			}
		}

		public string ShowWays
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return ((Enum)Ways).GetAttachBinderData();
			}
		}

		public DateTime StartDate
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _startDate;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_startDate = value;
			}
		}

		public DateTime EndDate
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _endDate;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_endDate = value;
			}
		}

		public int ScheduleInterval
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _scheduleInterval;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_scheduleInterval = value;
			}
		}

		public string OptHours
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _optHours;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_optHours = value;
			}
		}

		public BidEnum.EPriority Priority
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _priority;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_priority = value;
			}
		}

		public string ShowPriority
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// Like the other Show* getters, it calls GetAttachBinderData on the boxed enum
				// each time it is read.
				return ((Enum)Priority).GetAttachBinderData();
			}
		}

		public BidEnum.EBiddingRulesStrategy Strategy
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _strategy;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_strategy = value;
			}
		}

		public string ShowStrategy
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return ((Enum)Strategy).GetAttachBinderData();
			}
		}

		public double RestorePrice
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _restorePrice;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_restorePrice = value;
			}
		}

		public string Tabs
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _tabs;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_tabs = value;
			}
		}

		public double VirtualHeight
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _virtualHeight;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_virtualHeight = value;
			}
		}

		public DateTime CreateTime
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _createTime;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_createTime = value;
			}
		}

		public DateTime UpdateTime
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _updateTime;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_updateTime = value;
			}
		}

		public string ReplaceKeyword
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _replaceKeyword;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_replaceKeyword = value;
			}
		}

		/// <summary>
		/// Unlike the other Show* members, this is a stored, settable value rather than one derived
		/// from other properties. Nothing in this class fills it, so it holds whatever the caller
		/// assigns.
		/// </summary>
		public string ShowRuleDescript
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return _showRuleDescript;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_showRuleDescript = value;
			}
		}

		/// <summary>
		/// Custom accessors replace the usual compiler-generated ones. They update the shared
		/// _propertyChanged field without a lock, by retrying a compare-and-swap until it succeeds.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			add
			{
				// Takes a snapshot of the current subscriber list; each pass of the loop works
				// from this snapshot.
				PropertyChangedEventHandler propertyChangedEventHandler = _propertyChanged;
				PropertyChangedEventHandler propertyChangedEventHandler2;
				do
				{
					// If another thread changes _propertyChanged between the read and the
					// exchange, CompareExchange returns that newer list. The loop condition then
					// sees a mismatch and repeats with the newer list, so neither subscription is
					// lost. For example, with subscribers A and B racing on a list holding X, one
					// of them installs X+A, and the other retries and installs X+A+B.
					propertyChangedEventHandler2 = propertyChangedEventHandler;
					// When the snapshot is null, because there are no subscribers yet, Combine
					// returns value itself as the new list.
					PropertyChangedEventHandler value2 = (PropertyChangedEventHandler)Delegate.Combine(propertyChangedEventHandler2, value);
					// Writes value2 only if the field still holds the snapshot, and always returns
					// the value the field held before the call. The loop uses that returned value
					// to detect a race.
					propertyChangedEventHandler = Interlocked.CompareExchange(ref _propertyChanged, value2, propertyChangedEventHandler2);
				}
				while (propertyChangedEventHandler != propertyChangedEventHandler2);
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			remove
			{
				PropertyChangedEventHandler propertyChangedEventHandler = _propertyChanged;
				PropertyChangedEventHandler propertyChangedEventHandler2;
				do
				{
					propertyChangedEventHandler2 = propertyChangedEventHandler;
					// Remove drops the last occurrence of value. If value was never subscribed,
					// the list comes back unchanged; if value was the only handler, the result is
					// null, which NotifyPropertyChanged treats as having no subscribers.
					PropertyChangedEventHandler value2 = (PropertyChangedEventHandler)Delegate.Remove(propertyChangedEventHandler2, value);
					// Uses the same compare-and-swap and retry as the add accessor, so a removal
					// that races with an add does not undo the add.
					propertyChangedEventHandler = Interlocked.CompareExchange(ref _propertyChanged, value2, propertyChangedEventHandler2);
				}
				while (propertyChangedEventHandler != propertyChangedEventHandler2);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected void NotifyPropertyChanged(string info)
		{
			// With no subscribers the field is null, and no event args are allocated.
			if (_propertyChanged != null)
			{
				// Passes this item as the sender and the name given by the caller, so handlers can
				// tell which item and which property changed.
				_propertyChanged(this, new PropertyChangedEventArgs(info));
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public MKRulesBackupDetailItem()
		{
			// A new item starts unselected, and no event is raised because nothing can have
			// subscribed yet.
			_isSelected = false;
		}
	}
}
