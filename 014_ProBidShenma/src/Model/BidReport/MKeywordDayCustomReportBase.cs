/*
 * Holds one report row: keyword, plan, group and idea identifiers, a report date, a device type,
 * six counters, six reserved slots and a last-update time. Each value has a flag that records
 * whether it was assigned through its public property. Property setters set that flag and raise
 * PropertyChanged only when the value actually changes, while the Set methods write the value
 * silently. Keyword ID, report date and device type together act as the row's identity for
 * ToString, GetHashCode and Equals. GetColumnString maps an enum member to the matching property
 * name, and Copy rebuilds a row through the property setters.
 */
using System;
using System.ComponentModel;
using Pro.BidShenma.Model.BidReport.ColumnName;
using Pro.BidShenma.Model.BidReport;

namespace Pro.BidShenma.Model.BidReport
{
	/// <summary>
	/// Implements INotifyPropertyChanged so a bound view sees edits made through the public
	/// properties. The Set methods further down bypass that notification.
	/// </summary>
	public class MKeywordDayCustomReportBase : INotifyPropertyChanged
	{
		#region Model
		/// <summary>
		/// Backing values for the public properties. They are protected, so a subclass can read or
		/// write them directly without touching the matching flag or raising a change event.
		/// </summary>
		protected long _keywordid;
		protected long _planid;
		protected long _groupid;
		protected long _ideaid;
		protected DateTime _reportdate;
		protected int _devicetype;
		protected long _usefulconversation;
		protected long _sumconversation;
		protected long _usefulcustomer;
		protected long _sumcustomer;
		protected long _message;
		protected long _summessage;
		protected long _reserved1;
		protected Double _reserved2;
		protected long _reserved3;
		protected Double _reserved4;
		protected long _reserved5;
		protected Double _reserved6;
		protected DateTime _lastupdatetime;
		/// <summary>
		/// One flag per value. A flag turns true whenever the matching property setter runs, even
		/// if the value it writes is unchanged. A caller can also set or clear it through the Is
		/// properties. A flag that was never set stays false even when the value is non-zero.
		/// </summary>
		protected bool _iskeywordid = false;
		protected bool _isplanid = false;
		protected bool _isgroupid = false;
		protected bool _isideaid = false;
		protected bool _isreportdate = false;
		protected bool _isdevicetype = false;
		protected bool _isusefulconversation = false;
		protected bool _issumconversation = false;
		protected bool _isusefulcustomer = false;
		protected bool _issumcustomer = false;
		protected bool _ismessage = false;
		protected bool _issummessage = false;
		protected bool _isreserved1 = false;
		protected bool _isreserved2 = false;
		protected bool _isreserved3 = false;
		protected bool _isreserved4 = false;
		protected bool _isreserved5 = false;
		protected bool _isreserved6 = false;
		protected bool _islastupdatetime = false;

		public virtual long KeywordID
		{
		  // The flag is set before the comparison. Assigning the current value again (for example
		  // 0 to a new row) still marks KeywordID as assigned, but it raises no event.
		  set
		  {
			  _iskeywordid = true;
			  // PropertyChanged fires only when the new value differs from the stored one. Writing
			  // 7 twice notifies subscribers once. Every other property below follows the same
			  // pattern.
			  if(value != _keywordid)
			  {
				  _keywordid = value;
				  NotifyPropertyChanged("KeywordID");
			  }
		  }
		  get{return _keywordid;}
		}

		public virtual long PlanID
		{
		  set
		  {
			  _isplanid = true;
			  if(value != _planid)
			  {
				  _planid = value;
				  NotifyPropertyChanged("PlanID");
			  }
		  }
		  get{return _planid;}
		}

		public virtual long GroupID
		{
		  set
		  {
			  _isgroupid = true;
			  if(value != _groupid)
			  {
				  _groupid = value;
				  NotifyPropertyChanged("GroupID");
			  }
		  }
		  get{return _groupid;}
		}

		public virtual long IdeaID
		{
		  set
		  {
			  _isideaid = true;
			  if(value != _ideaid)
			  {
				  _ideaid = value;
				  NotifyPropertyChanged("IdeaID");
			  }
		  }
		  get{return _ideaid;}
		}

		/// <summary>
		/// Dates compare with DateTime equality, which looks at ticks only. Two dates with the same
		/// ticks but a different Kind count as unchanged, so no event is raised.
		/// </summary>
		public virtual DateTime ReportDate
		{
		  set
		  {
			  _isreportdate = true;
			  if(value != _reportdate)
			  {
				  _reportdate = value;
				  NotifyPropertyChanged("ReportDate");
			  }
		  }
		  get{return _reportdate;}
		}

		public virtual int DeviceType
		{
		  set
		  {
			  _isdevicetype = true;
			  if(value != _devicetype)
			  {
				  _devicetype = value;
				  NotifyPropertyChanged("DeviceType");
			  }
		  }
		  get{return _devicetype;}
		}

		public virtual long UsefulConversation
		{
		  set
		  {
			  _isusefulconversation = true;
			  if(value != _usefulconversation)
			  {
				  _usefulconversation = value;
				  NotifyPropertyChanged("UsefulConversation");
			  }
		  }
		  get{return _usefulconversation;}
		}

		public virtual long SumConversation
		{
		  set
		  {
			  _issumconversation = true;
			  if(value != _sumconversation)
			  {
				  _sumconversation = value;
				  NotifyPropertyChanged("SumConversation");
			  }
		  }
		  get{return _sumconversation;}
		}

		public virtual long UsefulCustomer
		{
		  set
		  {
			  _isusefulcustomer = true;
			  if(value != _usefulcustomer)
			  {
				  _usefulcustomer = value;
				  NotifyPropertyChanged("UsefulCustomer");
			  }
		  }
		  get{return _usefulcustomer;}
		}

		public virtual long SumCustomer
		{
		  set
		  {
			  _issumcustomer = true;
			  if(value != _sumcustomer)
			  {
				  _sumcustomer = value;
				  NotifyPropertyChanged("SumCustomer");
			  }
		  }
		  get{return _sumcustomer;}
		}

		public virtual long Message
		{
		  set
		  {
			  _ismessage = true;
			  if(value != _message)
			  {
				  _message = value;
				  NotifyPropertyChanged("Message");
			  }
		  }
		  get{return _message;}
		}

		public virtual long SumMessage
		{
		  set
		  {
			  _issummessage = true;
			  if(value != _summessage)
			  {
				  _summessage = value;
				  NotifyPropertyChanged("SumMessage");
			  }
		  }
		  get{return _summessage;}
		}

		public virtual long Reserved1
		{
		  set
		  {
			  _isreserved1 = true;
			  if(value != _reserved1)
			  {
				  _reserved1 = value;
				  NotifyPropertyChanged("Reserved1");
			  }
		  }
		  get{return _reserved1;}
		}

		/// <summary>
		/// Reserved2, Reserved4 and Reserved6 hold Double values, while the odd-numbered reserved
		/// slots hold long values. Their Set methods take the same types.
		/// </summary>
		public virtual Double Reserved2
		{
		  set
		  {
			  _isreserved2 = true;
			  if(value != _reserved2)
			  {
				  _reserved2 = value;
				  NotifyPropertyChanged("Reserved2");
			  }
		  }
		  get{return _reserved2;}
		}

		public virtual long Reserved3
		{
		  set
		  {
			  _isreserved3 = true;
			  if(value != _reserved3)
			  {
				  _reserved3 = value;
				  NotifyPropertyChanged("Reserved3");
			  }
		  }
		  get{return _reserved3;}
		}

		public virtual Double Reserved4
		{
		  set
		  {
			  _isreserved4 = true;
			  if(value != _reserved4)
			  {
				  _reserved4 = value;
				  NotifyPropertyChanged("Reserved4");
			  }
		  }
		  get{return _reserved4;}
		}

		public virtual long Reserved5
		{
		  set
		  {
			  _isreserved5 = true;
			  if(value != _reserved5)
			  {
				  _reserved5 = value;
				  NotifyPropertyChanged("Reserved5");
			  }
		  }
		  get{return _reserved5;}
		}

		public virtual Double Reserved6
		{
		  set
		  {
			  _isreserved6 = true;
			  if(value != _reserved6)
			  {
				  _reserved6 = value;
				  NotifyPropertyChanged("Reserved6");
			  }
		  }
		  get{return _reserved6;}
		}

		public virtual DateTime LastUpdateTime
		{
		  set
		  {
			  _islastupdatetime = true;
			  if(value != _lastupdatetime)
			  {
				  _lastupdatetime = value;
				  NotifyPropertyChanged("LastUpdateTime");
			  }
		  }
		  get{return _lastupdatetime;}
		}

		/// <summary>
		/// Writing this flag only changes the assigned marker; KeywordID keeps its value. For
		/// example, setting KeywordID to 5 and then IsKeywordID to false leaves 5 stored but marked
		/// as unassigned. The other Is properties work the same way.
		/// </summary>
		public bool IsKeywordID
		{
		  set
		  {
			  _iskeywordid = value;
		  }
		  get{return _iskeywordid;}
		}

		public bool IsPlanID
		{
		  set
		  {
			  _isplanid = value;
		  }
		  get{return _isplanid;}
		}

		public bool IsGroupID
		{
		  set
		  {
			  _isgroupid = value;
		  }
		  get{return _isgroupid;}
		}

		public bool IsIdeaID
		{
		  set
		  {
			  _isideaid = value;
		  }
		  get{return _isideaid;}
		}

		public bool IsReportDate
		{
		  set
		  {
			  _isreportdate = value;
		  }
		  get{return _isreportdate;}
		}

		public bool IsDeviceType
		{
		  set
		  {
			  _isdevicetype = value;
		  }
		  get{return _isdevicetype;}
		}

		public bool IsUsefulConversation
		{
		  set
		  {
			  _isusefulconversation = value;
		  }
		  get{return _isusefulconversation;}
		}

		public bool IsSumConversation
		{
		  set
		  {
			  _issumconversation = value;
		  }
		  get{return _issumconversation;}
		}

		public bool IsUsefulCustomer
		{
		  set
		  {
			  _isusefulcustomer = value;
		  }
		  get{return _isusefulcustomer;}
		}

		public bool IsSumCustomer
		{
		  set
		  {
			  _issumcustomer = value;
		  }
		  get{return _issumcustomer;}
		}

		public bool IsMessage
		{
		  set
		  {
			  _ismessage = value;
		  }
		  get{return _ismessage;}
		}

		public bool IsSumMessage
		{
		  set
		  {
			  _issummessage = value;
		  }
		  get{return _issummessage;}
		}

		public bool IsReserved1
		{
		  set
		  {
			  _isreserved1 = value;
		  }
		  get{return _isreserved1;}
		}

		public bool IsReserved2
		{
		  set
		  {
			  _isreserved2 = value;
		  }
		  get{return _isreserved2;}
		}

		public bool IsReserved3
		{
		  set
		  {
			  _isreserved3 = value;
		  }
		  get{return _isreserved3;}
		}

		public bool IsReserved4
		{
		  set
		  {
			  _isreserved4 = value;
		  }
		  get{return _isreserved4;}
		}

		public bool IsReserved5
		{
		  set
		  {
			  _isreserved5 = value;
		  }
		  get{return _isreserved5;}
		}

		public bool IsReserved6
		{
		  set
		  {
			  _isreserved6 = value;
		  }
		  get{return _isreserved6;}
		}

		public bool IsLastUpdateTime
		{
		  set
		  {
			  _islastupdatetime = value;
		  }
		  get{return _islastupdatetime;}
		}

		#endregion Model

		/// <summary>
		/// Writes the field directly. Unlike the KeywordID property, it leaves IsKeywordID
		/// unchanged and raises no PropertyChanged event. Every Set method below behaves the same
		/// way for its own value.
		/// </summary>
		public void SetKeywordID(long keywordid)
		{
			this._keywordid = keywordid;
		}


		public void SetPlanID(long planid)
		{
			this._planid = planid;
		}


		public void SetGroupID(long groupid)
		{
			this._groupid = groupid;
		}


		public void SetIdeaID(long ideaid)
		{
			this._ideaid = ideaid;
		}


		public void SetReportDate(DateTime reportdate)
		{
			this._reportdate = reportdate;
		}


		public void SetDeviceType(int devicetype)
		{
			this._devicetype = devicetype;
		}


		public void SetUsefulConversation(long usefulconversation)
		{
			this._usefulconversation = usefulconversation;
		}


		public void SetSumConversation(long sumconversation)
		{
			this._sumconversation = sumconversation;
		}


		public void SetUsefulCustomer(long usefulcustomer)
		{
			this._usefulcustomer = usefulcustomer;
		}


		public void SetSumCustomer(long sumcustomer)
		{
			this._sumcustomer = sumcustomer;
		}


		public void SetMessage(long message)
		{
			this._message = message;
		}


		public void SetSumMessage(long summessage)
		{
			this._summessage = summessage;
		}


		public void SetReserved1(long reserved1)
		{
			this._reserved1 = reserved1;
		}


		public void SetReserved2(Double reserved2)
		{
			this._reserved2 = reserved2;
		}


		public void SetReserved3(long reserved3)
		{
			this._reserved3 = reserved3;
		}


		public void SetReserved4(Double reserved4)
		{
			this._reserved4 = reserved4;
		}


		public void SetReserved5(long reserved5)
		{
			this._reserved5 = reserved5;
		}


		public void SetReserved6(Double reserved6)
		{
			this._reserved6 = reserved6;
		}


		public void SetLastUpdateTime(DateTime lastupdatetime)
		{
			this._lastupdatetime = lastupdatetime;
		}


		#region NotifyPropertyChanged
		public event PropertyChangedEventHandler PropertyChanged;
		/// <summary>
		/// Sends the property name as PropertyChangedEventArgs, with this object as the sender.
		/// When nothing has subscribed, the event is null and the call does nothing.
		/// </summary>
		protected void NotifyPropertyChanged(string info)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(info));
			}
		}
		#endregion


		/// <summary>
		/// Joins keyword ID, report date and device type with no separator between them. For
		/// KeywordID 12 and DeviceType 3, the result is "12", then the date text, then "3". The
		/// date part uses DateTime.ToString() with no arguments, so its format follows the current
		/// culture.
		/// </summary>
		public override string ToString()
		{
			return this.KeywordID.ToString() + this.ReportDate.ToString() + this.DeviceType.ToString();
		}


		/// <summary>
		/// Hashes the text from ToString, so it depends on the same three values that Equals
		/// compares. Because that text follows the current culture, the hash of an unchanged row
		/// can differ between cultures.
		/// </summary>
		public override int GetHashCode()
		{
			return this.ToString().GetHashCode();
		}


		/// <summary>
		/// The runtime type must be exactly MKeywordDayCustomReport. An instance of this base type
		/// or of any other subclass never compares equal, even to itself. Matching types are
		/// compared by their keyword, date and device values.
		/// </summary>
		public override bool Equals(Object obj)
		{
			if (obj == null || typeof(MKeywordDayCustomReport) != obj.GetType()) return false;
			// The exact-type check above guarantees that the cast succeeds. After it, only the
			// three identity values are compared; plan, group, counters and reserved values play
			// no part.
			MKeywordDayCustomReportBase other = (MKeywordDayCustomReportBase)obj;
			return this.KeywordID == other.KeywordID && this.ReportDate == other.ReportDate && this.DeviceType == other.DeviceType;
		}


		/// <summary>
		/// Returns the property name that matches each EKeywordDayCustomReport member, so the
		/// results line up with the names passed to NotifyPropertyChanged. Any enum value without a
		/// case, including an undefined numeric value, goes to the default branch and throws a
		/// general Exception.
		/// </summary>
		public static string GetColumnString(EKeywordDayCustomReport column)
		{
			switch(column)
			{
				case EKeywordDayCustomReport.KeywordID:
					return "KeywordID";
				case EKeywordDayCustomReport.PlanID:
					return "PlanID";
				case EKeywordDayCustomReport.GroupID:
					return "GroupID";
				case EKeywordDayCustomReport.IdeaID:
					return "IdeaID";
				case EKeywordDayCustomReport.ReportDate:
					return "ReportDate";
				case EKeywordDayCustomReport.DeviceType:
					return "DeviceType";
				case EKeywordDayCustomReport.UsefulConversation:
					return "UsefulConversation";
				case EKeywordDayCustomReport.SumConversation:
					return "SumConversation";
				case EKeywordDayCustomReport.UsefulCustomer:
					return "UsefulCustomer";
				case EKeywordDayCustomReport.SumCustomer:
					return "SumCustomer";
				case EKeywordDayCustomReport.Message:
					return "Message";
				case EKeywordDayCustomReport.SumMessage:
					return "SumMessage";
				case EKeywordDayCustomReport.Reserved1:
					return "Reserved1";
				case EKeywordDayCustomReport.Reserved2:
					return "Reserved2";
				case EKeywordDayCustomReport.Reserved3:
					return "Reserved3";
				case EKeywordDayCustomReport.Reserved4:
					return "Reserved4";
				case EKeywordDayCustomReport.Reserved5:
					return "Reserved5";
				case EKeywordDayCustomReport.Reserved6:
					return "Reserved6";
				case EKeywordDayCustomReport.LastUpdateTime:
					return "LastUpdateTime";
				default:
					throw new Exception("枚举类型EBaseCustomReport中不存在");
			}
		}


		/// <summary>
		/// Always creates a plain MKeywordDayCustomReportBase, even when called on a subclass.
		/// Because the equality check requires the exact subclass type, the copy never compares
		/// equal to its source or to itself.
		/// </summary>
		public MKeywordDayCustomReportBase Copy()
		{
			MKeywordDayCustomReportBase newModel = new MKeywordDayCustomReportBase();
			// Copying through the property setters marks every flag on the copy as true, whatever
			// the source flags were. The new object has no subscribers yet, so no change events
			// reach anyone during the copy.
			newModel.KeywordID = this.KeywordID;
			newModel.PlanID = this.PlanID;
			newModel.GroupID = this.GroupID;
			newModel.IdeaID = this.IdeaID;
			newModel.ReportDate = this.ReportDate;
			newModel.DeviceType = this.DeviceType;
			newModel.UsefulConversation = this.UsefulConversation;
			newModel.SumConversation = this.SumConversation;
			newModel.UsefulCustomer = this.UsefulCustomer;
			newModel.SumCustomer = this.SumCustomer;
			newModel.Message = this.Message;
			newModel.SumMessage = this.SumMessage;
			newModel.Reserved1 = this.Reserved1;
			newModel.Reserved2 = this.Reserved2;
			newModel.Reserved3 = this.Reserved3;
			newModel.Reserved4 = this.Reserved4;
			newModel.Reserved5 = this.Reserved5;
			newModel.Reserved6 = this.Reserved6;
			newModel.LastUpdateTime = this.LastUpdateTime;
			return newModel;
		}
	}
}
