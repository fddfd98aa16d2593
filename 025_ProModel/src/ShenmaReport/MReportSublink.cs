/*
 * Holds a set of values (identifiers, names, click, impression and cost figures, a date and a
 * text) and pairs each value except CustomReportDate with a flag that records whether the value
 * was changed through its property setter. Property setters compare the new value with the stored
 * one, set the flag, store the value and then raise PropertyChanged. The Set* methods and Create
 * write the fields directly, so they neither mark nor announce anything. Copy goes through the
 * property setters, so only values that differ from this instance's end up flagged and announced.
 * Subscribers are kept in one delegate field that the event accessors update without locks.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading;

namespace Pro.Model.ShenmaReport
{
	public class MReportSublink : INotifyPropertyChanged
	{
		private long deviceType;

		private long groupID;

		private string groupName;

		/// <summary>
		/// Each is-flag pairs with the value field of the same stem. A property setter sets it to
		/// true on a real change, and nothing in this class sets it back to false except the public
		/// Is* setters.
		/// </summary>
		private bool isDeviceType;

		private bool isGroupID;

		private bool isGroupName;

		private bool isPlanID;

		private bool isPlanName;

		private bool isRClick;

		private bool isRCost;

		private bool isRCpc;

		private bool isRCtr;

		private bool isReportDate;

		private bool isReportUuid;

		private bool isRImpression;

		private bool isSublinkID;

		private bool isSublinkTitle;

		private bool isSublinkUrl;

		private long planID;

		private string planName;

		private long rClick;

		private double rCost;

		private double rCpc;

		private long rCtr;

		private DateTime reportDate;

		private string reportUuid;

		private long rImpression;

		private long sublinkID;

		private string sublinkTitle;

		private string sublinkUrl;

		/// <summary>
		/// Backing delegate for the PropertyChanged event: the combined list of subscribers, or
		/// null when there are none.
		/// </summary>
		private PropertyChangedEventHandler propertyChanged;

		/// <summary>
		/// Has no flag and raises no event, and neither Copy nor Create touches it, so it keeps its
		/// value across both.
		/// </summary>
		private string customReportDate;

		public string CustomReportDate
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return customReportDate;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				customReportDate = value;
			}
		}

		public long DeviceType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return deviceType;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				// Assigning the value already stored leaves the flag as it is and raises nothing.
				// The flag is set before the field and the event, so a handler that reads
				// IsDeviceType during the event already sees true.
				if (value != deviceType)
				{
					// The flag only ever goes to true here. A second change leaves it true, and
					// setting the old value back does not clear it.
					isDeviceType = true;
					deviceType = value;
					// The string built by this call is passed to the event as its property name.
					NotifyPropertyChanged(dSYlwkhhkC2kGKGtyZ.W6yHQwMR1lcklT5OyI.OiOUrYQ6p9r(23492));
				}
			}
		}

		public long GroupID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return groupID;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if (value != groupID)
				{
					isGroupID = true;
					groupID = value;
					NotifyPropertyChanged(dSYlwkhhkC2kGKGtyZ.W6yHQwMR1lcklT5OyI.OiOUrYQ6p9r(23516));
				}
			}
		}

		public string GroupName
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return groupName;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				// For strings, != compares contents, so a different string object with the same
				// text is not a change. Going from null to an empty string is a change.
				if (value != groupName)
				{
					isGroupName = true;
					groupName = value;
					NotifyPropertyChanged(dSYlwkhhkC2kGKGtyZ.W6yHQwMR1lcklT5OyI.OiOUrYQ6p9r(23534));
				}
			}
		}

		/// <summary>
		/// The Is* setters write only the flag, so a caller can clear a flag after handling the
		/// change without touching the value or raising an event.
		/// </summary>
		public bool IsDeviceType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return isDeviceType;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				isDeviceType = value;
			}
		}

		public bool IsGroupID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return isGroupID;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				isGroupID = value;
			}
		}

		public bool IsGroupName
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return isGroupName;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				isGroupName = value;
			}
		}

		public bool IsPlanID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return isPlanID;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				isPlanID = value;
			}
		}

		public bool IsPlanName
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return isPlanName;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				isPlanName = value;
			}
		}

		public bool IsRClick
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return isRClick;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				isRClick = value;
			}
		}

		public bool IsRCost
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return isRCost;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				isRCost = value;
			}
		}

		public bool IsRCpc
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return isRCpc;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				isRCpc = value;
			}
		}

		public bool IsRCtr
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return isRCtr;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				isRCtr = value;
			}
		}

		public bool IsReportDate
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return isReportDate;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				isReportDate = value;
			}
		}

		public bool IsReportUuid
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return isReportUuid;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				isReportUuid = value;
			}
		}

		public bool IsRImpression
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return isRImpression;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				isRImpression = value;
			}
		}

		public bool IsSublinkID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return isSublinkID;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				isSublinkID = value;
			}
		}

		public bool IsSublinkTitle
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return isSublinkTitle;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				isSublinkTitle = value;
			}
		}

		public bool IsSublinkUrl
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return isSublinkUrl;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				isSublinkUrl = value;
			}
		}

		public long PlanID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return planID;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if (value != planID)
				{
					isPlanID = true;
					planID = value;
					// Same pattern as the other setters: compare, flag, store, notify. Assigning 0
					// to a fresh instance raises nothing, because a new long field already holds
					// 0.
					NotifyPropertyChanged(dSYlwkhhkC2kGKGtyZ.W6yHQwMR1lcklT5OyI.OiOUrYQ6p9r(23556));
				}
			}
		}

		public string PlanName
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return planName;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if (value != planName)
				{
					isPlanName = true;
					planName = value;
					NotifyPropertyChanged(dSYlwkhhkC2kGKGtyZ.W6yHQwMR1lcklT5OyI.OiOUrYQ6p9r(23572));
				}
			}
		}

		public long RClick
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return rClick;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if (value != rClick)
				{
					isRClick = true;
					rClick = value;
					NotifyPropertyChanged(dSYlwkhhkC2kGKGtyZ.W6yHQwMR1lcklT5OyI.OiOUrYQ6p9r(23592));
				}
			}
		}

		public double RCost
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return rCost;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				// For doubles, NaN never equals itself, so assigning NaN when rCost already holds
				// NaN still counts as a change and raises the event each time. By contrast,
				// assigning 1.5 twice raises the event once.
				if (value != rCost)
				{
					isRCost = true;
					rCost = value;
					NotifyPropertyChanged(dSYlwkhhkC2kGKGtyZ.W6yHQwMR1lcklT5OyI.OiOUrYQ6p9r(23608));
				}
			}
		}

		public double RCpc
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return rCpc;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				// 0.0 and -0.0 compare equal, so switching between them is not treated as a change
				// and the stored sign stays as it was.
				if (value != rCpc)
				{
					isRCpc = true;
					rCpc = value;
					NotifyPropertyChanged(dSYlwkhhkC2kGKGtyZ.W6yHQwMR1lcklT5OyI.OiOUrYQ6p9r(23622));
				}
			}
		}

		public long RCtr
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return rCtr;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if (value != rCtr)
				{
					isRCtr = true;
					rCtr = value;
					NotifyPropertyChanged(dSYlwkhhkC2kGKGtyZ.W6yHQwMR1lcklT5OyI.OiOUrYQ6p9r(23634));
				}
			}
		}

		public DateTime ReportDate
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return reportDate;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				// DateTime != compares ticks only, so the same instant given with a different
				// DateTimeKind counts as unchanged, and the stored Kind is kept.
				if (value != reportDate)
				{
					isReportDate = true;
					reportDate = value;
					NotifyPropertyChanged(dSYlwkhhkC2kGKGtyZ.W6yHQwMR1lcklT5OyI.OiOUrYQ6p9r(23646));
				}
			}
		}

		public string ReportUuid
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return reportUuid;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				// Uses the same content comparison as the other string setters. Changing only the
				// letter case counts as a change.
				if (value != reportUuid)
				{
					isReportUuid = true;
					reportUuid = value;
					NotifyPropertyChanged(dSYlwkhhkC2kGKGtyZ.W6yHQwMR1lcklT5OyI.OiOUrYQ6p9r(23670));
				}
			}
		}

		public long RImpression
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return rImpression;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if (value != rImpression)
				{
					isRImpression = true;
					rImpression = value;
					NotifyPropertyChanged(dSYlwkhhkC2kGKGtyZ.W6yHQwMR1lcklT5OyI.OiOUrYQ6p9r(23694));
				}
			}
		}

		public long SublinkID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return sublinkID;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if (value != sublinkID)
				{
					isSublinkID = true;
					sublinkID = value;
					NotifyPropertyChanged(dSYlwkhhkC2kGKGtyZ.W6yHQwMR1lcklT5OyI.OiOUrYQ6p9r(23720));
				}
			}
		}

		public string SublinkTitle
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return sublinkTitle;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if (value != sublinkTitle)
				{
					isSublinkTitle = true;
					sublinkTitle = value;
					NotifyPropertyChanged(dSYlwkhhkC2kGKGtyZ.W6yHQwMR1lcklT5OyI.OiOUrYQ6p9r(23742));
				}
			}
		}

		public string SublinkUrl
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return sublinkUrl;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if (value != sublinkUrl)
				{
					isSublinkUrl = true;
					sublinkUrl = value;
					NotifyPropertyChanged(dSYlwkhhkC2kGKGtyZ.W6yHQwMR1lcklT5OyI.OiOUrYQ6p9r(23770));
				}
			}
		}

		/// <summary>
		/// The Set* methods store straight into the field with no comparison, flag or event. A
		/// value written this way does not show up as changed in its Is* property, and bound
		/// listeners are not told about it.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetDeviceType(long devicetype)
		{
			deviceType = devicetype;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetGroupID(long groupid)
		{
			groupID = groupid;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetGroupName(string groupname)
		{
			groupName = groupname;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetPlanID(long planid)
		{
			planID = planid;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetPlanName(string planname)
		{
			planName = planname;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetRClick(long rclick)
		{
			rClick = rclick;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetRCost(double rcost)
		{
			rCost = rcost;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetRCpc(double rcpc)
		{
			rCpc = rcpc;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetRCtr(long rctr)
		{
			rCtr = rctr;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetReportDate(DateTime reportdate)
		{
			reportDate = reportdate;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetReportUuid(string reportuuid)
		{
			reportUuid = reportuuid;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetRImpression(long rimpression)
		{
			rImpression = rimpression;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetSublinkID(long sublinkid)
		{
			sublinkID = sublinkid;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetSublinkTitle(string sublinktitle)
		{
			sublinkTitle = sublinktitle;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetSublinkUrl(string sublinkurl)
		{
			sublinkUrl = sublinkurl;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Copy(MReportSublink model)
		{
			// Does nothing when this first check returns true or when model is null. Otherwise
			// each value goes through its property setter.
			if (dSYlwkhhkC2kGKGtyZ.W6yHQwMR1lcklT5OyI.WSmUr0EZO9x(328))
			{
			}
			else if (model != null)
			{
				// The setters run in this order, so events arrive in this order. For example, if
				// only RCost and RClick differ from model, exactly two events fire, RCost's before
				// RClick's, and only IsRCost and IsRClick become true. Model's own flags are not
				// copied.
				ReportUuid = model.ReportUuid;
				ReportDate = model.ReportDate;
				SublinkID = model.SublinkID;
				SublinkTitle = model.SublinkTitle;
				SublinkUrl = model.SublinkUrl;
				GroupID = model.GroupID;
				GroupName = model.GroupName;
				PlanID = model.PlanID;
				PlanName = model.PlanName;
				RCost = model.RCost;
				RCpc = model.RCpc;
				RClick = model.RClick;
				RImpression = model.RImpression;
				RCtr = model.RCtr;
				// Copy copies fifteen values in all. CustomReportDate is not among them.
				DeviceType = model.DeviceType;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Create(string reportuuid, long sublinkid, long groupid, long planid, DateTime reportdate, string sublinktitle, string sublinkurl, string groupname, string planname, double rcost, double rcpc, long rclick, long rimpression, long rctr, long devicetype)
		{
			// Create writes every field except customReportDate directly. It leaves each flag in
			// its current state and raises no event, even when values change.
			reportUuid = reportuuid;
			sublinkID = sublinkid;
			groupID = groupid;
			planID = planid;
			reportDate = reportdate;
			sublinkTitle = sublinktitle;
			sublinkUrl = sublinkurl;
			groupName = groupname;
			planName = planname;
			rCost = rcost;
			rCpc = rcpc;
			rClick = rclick;
			rImpression = rimpression;
			rCtr = rctr;
			deviceType = devicetype;
		}

		public event PropertyChangedEventHandler PropertyChanged
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			add
			{
				// Lock-free add: take a snapshot, combine the new handler onto it, and publish the
				// result only if the field still holds that snapshot.
				PropertyChangedEventHandler propertyChangedEventHandler = propertyChanged;
				PropertyChangedEventHandler propertyChangedEventHandler2;
				do
				{
					propertyChangedEventHandler2 = propertyChangedEventHandler;
					PropertyChangedEventHandler value2 = (PropertyChangedEventHandler)System.Delegate.Combine(propertyChangedEventHandler2, value);
					// CompareExchange returns what the field held before. If another thread
					// changed the field meanwhile, that value differs from the snapshot, and the
					// loop retries with it, so concurrent subscriptions are not lost.
					propertyChangedEventHandler = Interlocked.CompareExchange(ref propertyChanged, value2, propertyChangedEventHandler2);
				}
				while ((object)propertyChangedEventHandler != propertyChangedEventHandler2);
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			remove
			{
				PropertyChangedEventHandler propertyChangedEventHandler = propertyChanged;
				PropertyChangedEventHandler propertyChangedEventHandler2;
				do
				{
					propertyChangedEventHandler2 = propertyChangedEventHandler;
					// Delegate.Remove takes away the last occurrence of value. If value is not in
					// the list, the list stays the same. If value was the only entry, the result
					// is null, which the null check in NotifyPropertyChanged relies on.
					PropertyChangedEventHandler value2 = (PropertyChangedEventHandler)System.Delegate.Remove(propertyChangedEventHandler2, value);
					propertyChangedEventHandler = Interlocked.CompareExchange(ref propertyChanged, value2, propertyChangedEventHandler2);
				}
				while ((object)propertyChangedEventHandler != propertyChangedEventHandler2);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void NotifyPropertyChanged(string info)
		{
			// With no subscribers the call does nothing. Otherwise each handler gets this instance
			// as sender and info as the property name.
			if (propertyChanged != null)
			{
				// Handlers run synchronously on the thread that called the setter. An exception in
				// one handler stops the remaining handlers and propagates out of the setter, after
				// the value and the flag have already been updated.
				propertyChanged(this, new PropertyChangedEventArgs(info));
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public MReportSublink()
		{
			eeNhRy3EgbKv8ukm1k.dplFNhDLZnZJwGfwAj.VO3cAK3zFpZpm();
		}
	}
}
