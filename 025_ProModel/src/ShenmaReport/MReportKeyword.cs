/*
 * Holds one keyword row of a report: keyword, group and plan IDs and names, a report date and
 * UUID, a device type and numeric metrics. Each public property setter compares the incoming value
 * with the stored one and, only when they differ, sets the matching Is* flag, stores the value and
 * raises PropertyChanged. The Set* methods and Create write the backing fields directly, so they
 * leave flags untouched and raise no events. Copy goes through the public setters instead, so it
 * flags and announces just the fields whose values differ. Nothing in the class clears a flag back
 * to false except the Is* property setters.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading;

namespace Pro.Model.ShenmaReport
{
	/// <summary>
	/// Change-tracking model: the Is* flags record which data properties were changed through their
	/// property setters since the flags were last cleared, and PropertyChanged reports each such
	/// change by property name.
	/// </summary>
	public class MReportKeyword : INotifyPropertyChanged
	{
		private long deviceType;

		private long groupID;

		private string groupName;

		/// <summary>
		/// Each is* field starts false and becomes true only in the setter of its matching data
		/// property when that setter sees a different value; the Set* methods and Create never
		/// touch these flags.
		/// </summary>
		private bool isDeviceType = false;

		private bool isGroupID = false;

		private bool isGroupName = false;

		private bool isKeywordID = false;

		private bool isKeywordName = false;

		private bool isPlanID = false;

		private bool isPlanName = false;

		private bool isRAvgPosition = false;

		private bool isRClick = false;

		private bool isRCost = false;

		private bool isRCpc = false;

		private bool isRCtr = false;

		private bool isReportDate = false;

		private bool isReportUuid = false;

		private bool isRImpression = false;

		private long keywordID;

		private string keywordName;

		private long planID;

		private string planName;

		private double rAvgPosition;

		private long rClick;

		private double rCost;

		private double rCpc;

		private long rCtr;

		private DateTime reportDate;

		private string reportUuid;

		private long rImpression;

		/// <summary>
		/// Backing delegate for the PropertyChanged event; the add and remove accessors update it
		/// with a compare-and-swap loop rather than a lock.
		/// </summary>
		private PropertyChangedEventHandler propertyChanged;

		/// <summary>
		/// Plain storage with no flag or notification, and neither Copy nor Create reads or writes
		/// it, so it keeps its value across both calls.
		/// </summary>
		private string m_CustomReportDate;

		public string CustomReportDate
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.m_CustomReportDate;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.m_CustomReportDate = value;
			}
		}

		public long DeviceType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.deviceType;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				// An equal value is a no-op: on a fresh object, setting DeviceType to 0 matches
				// the default 0, so IsDeviceType stays false and no event fires.
				if (value != this.deviceType)
				{
					this.isDeviceType = true;
					this.deviceType = value;
					this.NotifyPropertyChanged("DeviceType");
				}
			}
		}

		public long GroupID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.groupID;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if (value != this.groupID)
				{
					// The flag is raised before the field is stored and before notification, so a
					// handler reacting to the event already sees IsGroupID as true.
					this.isGroupID = true;
					this.groupID = value;
					this.NotifyPropertyChanged("GroupID");
				}
			}
		}

		public string GroupName
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.groupName;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				// String != compares contents, so assigning an equal but distinct string does
				// nothing, while null and an empty string count as different and do trigger the
				// flag and event.
				if (value != this.groupName)
				{
					this.isGroupName = true;
					this.groupName = value;
					this.NotifyPropertyChanged("GroupName");
				}
			}
		}

		/// <summary>
		/// The Is* setters only overwrite the flag; they change no data value and raise no event,
		/// which makes them the way to clear tracking after changes have been consumed.
		/// </summary>
		public bool IsDeviceType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.isDeviceType;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.isDeviceType = value;
			}
		}

		public bool IsGroupID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.isGroupID;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.isGroupID = value;
			}
		}

		public bool IsGroupName
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.isGroupName;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.isGroupName = value;
			}
		}

		public bool IsKeywordID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.isKeywordID;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.isKeywordID = value;
			}
		}

		public bool IsKeywordName
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.isKeywordName;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.isKeywordName = value;
			}
		}

		public bool IsPlanID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.isPlanID;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.isPlanID = value;
			}
		}

		public bool IsPlanName
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.isPlanName;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.isPlanName = value;
			}
		}

		public bool IsRAvgPosition
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.isRAvgPosition;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.isRAvgPosition = value;
			}
		}

		public bool IsRClick
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.isRClick;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.isRClick = value;
			}
		}

		public bool IsRCost
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.isRCost;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.isRCost = value;
			}
		}

		public bool IsRCpc
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.isRCpc;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.isRCpc = value;
			}
		}

		public bool IsRCtr
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.isRCtr;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.isRCtr = value;
			}
		}

		public bool IsReportDate
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.isReportDate;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.isReportDate = value;
			}
		}

		public bool IsReportUuid
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.isReportUuid;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.isReportUuid = value;
			}
		}

		public bool IsRImpression
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.isRImpression;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.isRImpression = value;
			}
		}

		public long KeywordID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.keywordID;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if (value != this.keywordID)
				{
					this.isKeywordID = true;
					this.keywordID = value;
					this.NotifyPropertyChanged("KeywordID");
				}
			}
		}

		public string KeywordName
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.keywordName;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if (value != this.keywordName)
				{
					this.isKeywordName = true;
					this.keywordName = value;
					this.NotifyPropertyChanged("KeywordName");
				}
			}
		}

		public long PlanID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.planID;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if (value != this.planID)
				{
					this.isPlanID = true;
					this.planID = value;
					this.NotifyPropertyChanged("PlanID");
				}
			}
		}

		public string PlanName
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.planName;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if (value != this.planName)
				{
					this.isPlanName = true;
					this.planName = value;
					this.NotifyPropertyChanged("PlanName");
				}
			}
		}

		public double RAvgPosition
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.rAvgPosition;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				// Double != is true when either side is NaN, so assigning NaN flags the field and
				// raises the event on every call even if NaN is already stored.
				if (value != this.rAvgPosition)
				{
					this.isRAvgPosition = true;
					this.rAvgPosition = value;
					this.NotifyPropertyChanged("RAvgPosition");
				}
			}
		}

		public long RClick
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.rClick;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if (value != this.rClick)
				{
					this.isRClick = true;
					this.rClick = value;
					this.NotifyPropertyChanged("RClick");
				}
			}
		}

		public double RCost
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.rCost;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if (value != this.rCost)
				{
					this.isRCost = true;
					this.rCost = value;
					this.NotifyPropertyChanged("RCost");
				}
			}
		}

		public double RCpc
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.rCpc;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if (value != this.rCpc)
				{
					this.isRCpc = true;
					this.rCpc = value;
					this.NotifyPropertyChanged("RCpc");
				}
			}
		}

		public long RCtr
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.rCtr;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if (value != this.rCtr)
				{
					this.isRCtr = true;
					this.rCtr = value;
					this.NotifyPropertyChanged("RCtr");
				}
			}
		}

		public DateTime ReportDate
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.reportDate;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				// DateTime comparison looks only at ticks and ignores Kind, so switching between
				// Local and Utc with the same ticks is treated as no change.
				if (value != this.reportDate)
				{
					this.isReportDate = true;
					this.reportDate = value;
					this.NotifyPropertyChanged("ReportDate");
				}
			}
		}

		public string ReportUuid
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.reportUuid;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if (value != this.reportUuid)
				{
					this.isReportUuid = true;
					this.reportUuid = value;
					this.NotifyPropertyChanged("ReportUuid");
				}
			}
		}

		public long RImpression
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.rImpression;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if (value != this.rImpression)
				{
					this.isRImpression = true;
					this.rImpression = value;
					this.NotifyPropertyChanged("RImpression");
				}
			}
		}

		/// <summary>
		/// The Set* methods write the backing field without comparing, flagging or notifying, so
		/// listeners and the Is* flags never learn of these writes.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetDeviceType(long devicetype)
		{
			this.deviceType = devicetype;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetGroupID(long groupid)
		{
			this.groupID = groupid;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetGroupName(string groupname)
		{
			this.groupName = groupname;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetKeywordID(long keywordid)
		{
			this.keywordID = keywordid;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetKeywordName(string keywordname)
		{
			this.keywordName = keywordname;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetPlanID(long planid)
		{
			this.planID = planid;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetPlanName(string planname)
		{
			this.planName = planname;
		}

		/// <summary>
		/// The parameter is a long that is widened to the double field, so only whole-number
		/// positions can be stored through this method; RAvgPosition or Create accept fractional
		/// values.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetRAvgPosition(long ravgposition)
		{
			this.rAvgPosition = ravgposition;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetRClick(long rclick)
		{
			this.rClick = rclick;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetRCost(double rcost)
		{
			this.rCost = rcost;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetRCpc(double rcpc)
		{
			this.rCpc = rcpc;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetRCtr(long rctr)
		{
			this.rCtr = rctr;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetReportDate(DateTime reportdate)
		{
			this.reportDate = reportdate;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetReportUuid(string reportuuid)
		{
			this.reportUuid = reportuuid;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetRImpression(long rimpression)
		{
			this.rImpression = rimpression;
		}

		/// <summary>
		/// A null source is ignored. Each assignment goes through a property setter, so each
		/// differing field raises its own event in the order listed, and a handler running mid-copy
		/// sees earlier fields updated and later ones not. The source's Is* flags and
		/// CustomReportDate are not copied; this object's flags become true for every field whose
		/// value changed.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Copy(MReportKeyword model)
		{
			if (model != null)
			{
				this.ReportUuid = model.ReportUuid;
				this.ReportDate = model.ReportDate;
				this.KeywordID = model.KeywordID;
				this.KeywordName = model.KeywordName;
				this.GroupID = model.GroupID;
				this.GroupName = model.GroupName;
				this.PlanID = model.PlanID;
				this.PlanName = model.PlanName;
				this.RCost = model.RCost;
				this.RCpc = model.RCpc;
				this.RAvgPosition = model.RAvgPosition;
				this.RClick = model.RClick;
				this.RImpression = model.RImpression;
				this.RCtr = model.RCtr;
				this.DeviceType = model.DeviceType;
			}
		}

		/// <summary>
		/// Fills every data field at once through the backing fields, so existing Is* flags keep
		/// whatever state they had and no PropertyChanged event is raised, even when values change.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Create(string reportuuid, long keywordid, long groupid, long planid, DateTime reportdate, string keywordname, string groupname, string planname, double rcost, double rcpc, double ravgposition, long rclick, long rimpression, long rctr, long devicetype)
		{
			this.reportUuid = reportuuid;
			this.keywordID = keywordid;
			this.groupID = groupid;
			this.planID = planid;
			this.reportDate = reportdate;
			this.keywordName = keywordname;
			this.groupName = groupname;
			this.planName = planname;
			this.rCost = rcost;
			this.rCpc = rcpc;
			this.rAvgPosition = ravgposition;
			this.rClick = rclick;
			this.rImpression = rimpression;
			this.rCtr = rctr;
			this.deviceType = devicetype;
		}

		/// <summary>
		/// Custom accessors keep subscribe and unsubscribe atomic against concurrent callers
		/// without a lock.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			add
			{
				// Snapshot of the current handler list; each loop pass builds a new combined
				// delegate from the snapshot it started with.
				PropertyChangedEventHandler propertyChangedEventHandler = this.propertyChanged;
				PropertyChangedEventHandler propertyChangedEventHandler2;
				do
				{
					propertyChangedEventHandler2 = propertyChangedEventHandler;
					PropertyChangedEventHandler value2 = (PropertyChangedEventHandler)Delegate.Combine(propertyChangedEventHandler2, value);
					// CompareExchange stores the new delegate only if the field still holds that
					// snapshot and returns whatever was there; if another thread changed it
					// meanwhile, the returned value differs, the loop retries with it, and no
					// subscription is lost.
					propertyChangedEventHandler = Interlocked.CompareExchange<PropertyChangedEventHandler>(ref this.propertyChanged, value2, propertyChangedEventHandler2);
				}
				while (propertyChangedEventHandler != propertyChangedEventHandler2);
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			remove
			{
				PropertyChangedEventHandler propertyChangedEventHandler = this.propertyChanged;
				PropertyChangedEventHandler propertyChangedEventHandler2;
				do
				{
					propertyChangedEventHandler2 = propertyChangedEventHandler;
					// Delegate.Remove takes out the last matching occurrence of the handler; if it
					// is not subscribed the list comes back unchanged and the swap leaves the
					// field as it was.
					PropertyChangedEventHandler value2 = (PropertyChangedEventHandler)Delegate.Remove(propertyChangedEventHandler2, value);
					propertyChangedEventHandler = Interlocked.CompareExchange<PropertyChangedEventHandler>(ref this.propertyChanged, value2, propertyChangedEventHandler2);
				}
				while (propertyChangedEventHandler != propertyChangedEventHandler2);
			}
		}

		/// <summary>
		/// Public, so callers can raise the event for any name, including names of no property
		/// here. Handlers run synchronously on the calling thread; an exception from one propagates
		/// out of the property setter after the field and its flag have already been updated.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void NotifyPropertyChanged(string info)
		{
			if (this.propertyChanged != null)
			{
				// The event sender is this instance, and each call allocates new event args
				// carrying only the property name, not the old or new value.
				this.propertyChanged(this, new PropertyChangedEventArgs(info));
			}
		}
	}
}
