/*
 * Holds one keyword report row for a single day and device, with 19 values: IDs, counts, six
 * reserved numbers and an update time. Each value sits in a protected field paired with a bool
 * flag. The public property setter sets that flag on every assignment and raises PropertyChanged
 * only when the value really changes. The Set* methods write the field alone, with no flag and no
 * event. Equality, hashing and the text form all use only KeywordID, ReportDate and DeviceType.
 * Copy rebuilds a row through the setters, so every flag on the copy ends up true.
 */
using System;
using System.ComponentModel;
using Pro.BidQH360.Model.BidReport.ColumnName;

namespace Pro.BidQH360.Model.BidReport
{
	/// <summary>
	/// Implements INotifyPropertyChanged so that anything bound to a row hears about value changes.
	/// Every value property is virtual, so a subclass can replace how a column is read or written.
	/// </summary>
	public class MKeywordDayCustomReportBase:INotifyPropertyChanged
	{
		/// <summary>
		/// 关键词ID
		/// </summary>
		protected long _keywordid;
		/// <summary>
		/// 推广计划ID
		/// </summary>
		protected long _planid;
		/// <summary>
		/// 推广组ID
		/// </summary>
		protected long _groupid;
		/// <summary>
		/// 创意ID
		/// </summary>
		protected long _ideaid;
		/// <summary>
		/// 报告日度
		/// </summary>
		protected DateTime _reportdate;
		/// <summary>
		/// 设备类型
		/// </summary>
		protected int _devicetype;
		/// <summary>
		/// 有效会话数
		/// </summary>
		protected long _usefulconversation;
		/// <summary>
		/// 总会话数
		/// </summary>
		protected long _sumconversation;
		/// <summary>
		/// 有效客户数
		/// </summary>
		protected long _usefulcustomer;
		/// <summary>
		/// 总客户数
		/// </summary>
		protected long _sumcustomer;
		/// <summary>
		/// 即时咨询
		/// </summary>
		protected long _message;
		/// <summary>
		/// 总即时咨询数
		/// </summary>
		protected long _summessage;
		/// <summary>
		/// 备用1
		/// </summary>
		protected long _reserved1;
		/// <summary>
		/// 备用2
		/// </summary>
		protected double _reserved2;
		/// <summary>
		/// 备用3
		/// </summary>
		protected long _reserved3;
		/// <summary>
		/// 备用4
		/// </summary>
		protected double _reserved4;
		/// <summary>
		/// 备用5
		/// </summary>
		protected long _reserved5;
		/// <summary>
		/// 备用6
		/// </summary>
		protected double _reserved6;
		/// <summary>
		/// 最后更新时间
		/// </summary>
		protected DateTime _lastupdatetime;
		/// <summary>
		/// Each flag pairs with the value field of the same name and means that column's public
		/// setter has run. The constructor sets them false. Only the property setters and the Is*
		/// properties change them; the Set* methods never do.
		/// </summary>
		protected bool _iskeywordid;
		protected bool _isplanid;
		protected bool _isgroupid;
		protected bool _isideaid;
		protected bool _isreportdate;
		protected bool _isdevicetype;
		protected bool _isusefulconversation;
		protected bool _issumconversation;
		protected bool _isusefulcustomer;
		protected bool _issumcustomer;
		protected bool _ismessage;
		protected bool _issummessage;
		protected bool _isreserved1;
		protected bool _isreserved2;
		protected bool _isreserved3;
		protected bool _isreserved4;
		protected bool _isreserved5;
		protected bool _isreserved6;
		protected bool _islastupdatetime;

		/// <summary>
		/// 关键词ID
		/// </summary>
		public virtual long KeywordID
		{
			get { return this._keywordid;}
			set 
			{				
				// The flag is set before the equality test, so assigning the same value still
				// marks the column as touched. Setting KeywordID to 0 on a new row sets
				// IsKeywordID to true but raises no event.
				this._iskeywordid = true;
				// The early return skips both the store and the event when nothing changes.
				// Listeners therefore never see an event for an assignment that leaves the value
				// as it was.
				if(value==this._keywordid)return;
				this._keywordid = value;
				// Calling ToString on an enum member gives its name, here "KeywordID", which is
				// the same as this property's name. Binding listeners use that name to find which
				// property to refresh.
				this.NotifyPropertyChanged(ColumnName.EKeywordDayCustomReport.KeywordID.ToString());
			}
		}
		/// <summary>
		/// 推广计划ID
		/// </summary>
		public virtual long PlanID
		{
			get { return this._planid;}
			set 
			{				
				this._isplanid = true;
				if(value==this._planid)return;
				this._planid = value;
				this.NotifyPropertyChanged(ColumnName.EKeywordDayCustomReport.PlanID.ToString());
			}
		}
		/// <summary>
		/// 推广组ID
		/// </summary>
		public virtual long GroupID
		{
			get { return this._groupid;}
			set 
			{				
				this._isgroupid = true;
				if(value==this._groupid)return;
				this._groupid = value;
				this.NotifyPropertyChanged(ColumnName.EKeywordDayCustomReport.GroupID.ToString());
			}
		}
		/// <summary>
		/// 创意ID
		/// </summary>
		public virtual long IdeaID
		{
			get { return this._ideaid;}
			set 
			{				
				this._isideaid = true;
				if(value==this._ideaid)return;
				this._ideaid = value;
				this.NotifyPropertyChanged(ColumnName.EKeywordDayCustomReport.IdeaID.ToString());
			}
		}
		/// <summary>
		/// 报告日度
		/// </summary>
		public virtual DateTime ReportDate
		{
			get { return this._reportdate;}
			set 
			{				
				this._isreportdate = true;
				// DateTime equality compares ticks only, so a new value that differs from the
				// stored one only in Kind is treated as unchanged. The flag is still set, but the
				// Kind is not stored and no event is raised.
				if(value==this._reportdate)return;
				this._reportdate = value;
				this.NotifyPropertyChanged(ColumnName.EKeywordDayCustomReport.ReportDate.ToString());
			}
		}
		/// <summary>
		/// 设备类型
		/// </summary>
		public virtual int DeviceType
		{
			get { return this._devicetype;}
			set 
			{				
				this._isdevicetype = true;
				if(value==this._devicetype)return;
				this._devicetype = value;
				// DeviceType is an int that is stored and compared as given; the setter checks no
				// range.
				this.NotifyPropertyChanged(ColumnName.EKeywordDayCustomReport.DeviceType.ToString());
			}
		}
		/// <summary>
		/// 有效会话数
		/// </summary>
		public virtual long UsefulConversation
		{
			get { return this._usefulconversation;}
			set 
			{				
				this._isusefulconversation = true;
				if(value==this._usefulconversation)return;
				this._usefulconversation = value;
				this.NotifyPropertyChanged(ColumnName.EKeywordDayCustomReport.UsefulConversation.ToString());
			}
		}
		/// <summary>
		/// 总会话数
		/// </summary>
		public virtual long SumConversation
		{
			get { return this._sumconversation;}
			set 
			{				
				this._issumconversation = true;
				if(value==this._sumconversation)return;
				this._sumconversation = value;
				this.NotifyPropertyChanged(ColumnName.EKeywordDayCustomReport.SumConversation.ToString());
			}
		}
		/// <summary>
		/// 有效客户数
		/// </summary>
		public virtual long UsefulCustomer
		{
			get { return this._usefulcustomer;}
			set 
			{				
				this._isusefulcustomer = true;
				if(value==this._usefulcustomer)return;
				this._usefulcustomer = value;
				this.NotifyPropertyChanged(ColumnName.EKeywordDayCustomReport.UsefulCustomer.ToString());
			}
		}
		/// <summary>
		/// 总客户数
		/// </summary>
		public virtual long SumCustomer
		{
			get { return this._sumcustomer;}
			set 
			{				
				this._issumcustomer = true;
				if(value==this._sumcustomer)return;
				this._sumcustomer = value;
				this.NotifyPropertyChanged(ColumnName.EKeywordDayCustomReport.SumCustomer.ToString());
			}
		}
		/// <summary>
		/// 即时咨询
		/// </summary>
		public virtual long Message
		{
			get { return this._message;}
			set 
			{				
				this._ismessage = true;
				if(value==this._message)return;
				this._message = value;
				this.NotifyPropertyChanged(ColumnName.EKeywordDayCustomReport.Message.ToString());
			}
		}
		/// <summary>
		/// 总即时咨询数
		/// </summary>
		public virtual long SumMessage
		{
			get { return this._summessage;}
			set 
			{				
				this._issummessage = true;
				if(value==this._summessage)return;
				this._summessage = value;
				this.NotifyPropertyChanged(ColumnName.EKeywordDayCustomReport.SumMessage.ToString());
			}
		}
		/// <summary>
		/// 备用1
		/// </summary>
		public virtual long Reserved1
		{
			get { return this._reserved1;}
			set 
			{				
				this._isreserved1 = true;
				if(value==this._reserved1)return;
				this._reserved1 = value;
				this.NotifyPropertyChanged(ColumnName.EKeywordDayCustomReport.Reserved1.ToString());
			}
		}
		/// <summary>
		/// 备用2
		/// </summary>
		public virtual double Reserved2
		{
			get { return this._reserved2;}
			set 
			{				
				this._isreserved2 = true;
				// Double comparison follows IEEE rules, so NaN never equals itself. Assigning NaN
				// again while Reserved2 already holds NaN stores it again and raises the event
				// each time. The same holds for Reserved4 and Reserved6.
				if(value==this._reserved2)return;
				this._reserved2 = value;
				this.NotifyPropertyChanged(ColumnName.EKeywordDayCustomReport.Reserved2.ToString());
			}
		}
		/// <summary>
		/// 备用3
		/// </summary>
		public virtual long Reserved3
		{
			get { return this._reserved3;}
			set 
			{				
				this._isreserved3 = true;
				if(value==this._reserved3)return;
				this._reserved3 = value;
				this.NotifyPropertyChanged(ColumnName.EKeywordDayCustomReport.Reserved3.ToString());
			}
		}
		/// <summary>
		/// 备用4
		/// </summary>
		public virtual double Reserved4
		{
			get { return this._reserved4;}
			set 
			{				
				this._isreserved4 = true;
				if(value==this._reserved4)return;
				this._reserved4 = value;
				this.NotifyPropertyChanged(ColumnName.EKeywordDayCustomReport.Reserved4.ToString());
			}
		}
		/// <summary>
		/// 备用5
		/// </summary>
		public virtual long Reserved5
		{
			get { return this._reserved5;}
			set 
			{				
				this._isreserved5 = true;
				if(value==this._reserved5)return;
				this._reserved5 = value;
				this.NotifyPropertyChanged(ColumnName.EKeywordDayCustomReport.Reserved5.ToString());
			}
		}
		/// <summary>
		/// 备用6
		/// </summary>
		public virtual double Reserved6
		{
			get { return this._reserved6;}
			set 
			{				
				this._isreserved6 = true;
				if(value==this._reserved6)return;
				this._reserved6 = value;
				this.NotifyPropertyChanged(ColumnName.EKeywordDayCustomReport.Reserved6.ToString());
			}
		}
		/// <summary>
		/// 最后更新时间
		/// </summary>
		public virtual DateTime LastUpdateTime
		{
			get { return this._lastupdatetime;}
			set 
			{				
				this._islastupdatetime = true;
				if(value==this._lastupdatetime)return;
				this._lastupdatetime = value;
				// LastUpdateTime is stored only as it is assigned; no setter in this type fills it
				// in by itself.
				this.NotifyPropertyChanged(ColumnName.EKeywordDayCustomReport.LastUpdateTime.ToString());
			}
		}
		
		/// <summary>
		/// 关键词ID 是否修改过？修改过返回true
		/// </summary>
		public bool IsKeywordID
		{
			// The Is* properties have public setters, so a caller can clear a flag, for example to
			// start tracking again. Changing a flag this way does not touch the value and raises
			// no event.
			get { return _iskeywordid;}
			set { _iskeywordid = value;}
		}
		/// <summary>
		/// 推广计划ID 是否修改过？修改过返回true
		/// </summary>
		public bool IsPlanID
		{
			get { return _isplanid;}
			set { _isplanid = value;}
		}
		/// <summary>
		/// 推广组ID 是否修改过？修改过返回true
		/// </summary>
		public bool IsGroupID
		{
			get { return _isgroupid;}
			set { _isgroupid = value;}
		}
		/// <summary>
		/// 创意ID 是否修改过？修改过返回true
		/// </summary>
		public bool IsIdeaID
		{
			get { return _isideaid;}
			set { _isideaid = value;}
		}
		/// <summary>
		/// 报告日度 是否修改过？修改过返回true
		/// </summary>
		public bool IsReportDate
		{
			get { return _isreportdate;}
			set { _isreportdate = value;}
		}
		/// <summary>
		/// 设备类型 是否修改过？修改过返回true
		/// </summary>
		public bool IsDeviceType
		{
			get { return _isdevicetype;}
			set { _isdevicetype = value;}
		}
		/// <summary>
		/// 有效会话数 是否修改过？修改过返回true
		/// </summary>
		public bool IsUsefulConversation
		{
			get { return _isusefulconversation;}
			set { _isusefulconversation = value;}
		}
		/// <summary>
		/// 总会话数 是否修改过？修改过返回true
		/// </summary>
		public bool IsSumConversation
		{
			get { return _issumconversation;}
			set { _issumconversation = value;}
		}
		/// <summary>
		/// 有效客户数 是否修改过？修改过返回true
		/// </summary>
		public bool IsUsefulCustomer
		{
			get { return _isusefulcustomer;}
			set { _isusefulcustomer = value;}
		}
		/// <summary>
		/// 总客户数 是否修改过？修改过返回true
		/// </summary>
		public bool IsSumCustomer
		{
			get { return _issumcustomer;}
			set { _issumcustomer = value;}
		}
		/// <summary>
		/// 即时咨询 是否修改过？修改过返回true
		/// </summary>
		public bool IsMessage
		{
			get { return _ismessage;}
			set { _ismessage = value;}
		}
		/// <summary>
		/// 总即时咨询数 是否修改过？修改过返回true
		/// </summary>
		public bool IsSumMessage
		{
			get { return _issummessage;}
			set { _issummessage = value;}
		}
		/// <summary>
		/// 备用1 是否修改过？修改过返回true
		/// </summary>
		public bool IsReserved1
		{
			get { return _isreserved1;}
			set { _isreserved1 = value;}
		}
		/// <summary>
		/// 备用2 是否修改过？修改过返回true
		/// </summary>
		public bool IsReserved2
		{
			get { return _isreserved2;}
			set { _isreserved2 = value;}
		}
		/// <summary>
		/// 备用3 是否修改过？修改过返回true
		/// </summary>
		public bool IsReserved3
		{
			get { return _isreserved3;}
			set { _isreserved3 = value;}
		}
		/// <summary>
		/// 备用4 是否修改过？修改过返回true
		/// </summary>
		public bool IsReserved4
		{
			get { return _isreserved4;}
			set { _isreserved4 = value;}
		}
		/// <summary>
		/// 备用5 是否修改过？修改过返回true
		/// </summary>
		public bool IsReserved5
		{
			get { return _isreserved5;}
			set { _isreserved5 = value;}
		}
		/// <summary>
		/// 备用6 是否修改过？修改过返回true
		/// </summary>
		public bool IsReserved6
		{
			get { return _isreserved6;}
			set { _isreserved6 = value;}
		}
		/// <summary>
		/// 最后更新时间 是否修改过？修改过返回true
		/// </summary>
		public bool IsLastUpdateTime
		{
			get { return _islastupdatetime;}
			set { _islastupdatetime = value;}
		}

		/// <summary>
		/// The Set* methods write the field directly. They skip the touched flag, the equality test
		/// and PropertyChanged, so a row filled only through them keeps every Is* flag false and
		/// notifies no one.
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
		public void SetReserved2(double reserved2)
		{
			this._reserved2 = reserved2;
		}
		public void SetReserved3(long reserved3)
		{
			this._reserved3 = reserved3;
		}
		public void SetReserved4(double reserved4)
		{
			this._reserved4 = reserved4;
		}
		public void SetReserved5(long reserved5)
		{
			this._reserved5 = reserved5;
		}
		public void SetReserved6(double reserved6)
		{
			this._reserved6 = reserved6;
		}
		/// <summary>
		/// Like the other Set* methods, this one leaves IsLastUpdateTime unchanged.
		/// </summary>
		public void SetLastUpdateTime(DateTime lastupdatetime)
		{
			this._lastupdatetime = lastupdatetime;
		}

		public event PropertyChangedEventHandler PropertyChanged;
		/// <summary>
		/// Raises PropertyChanged with the given column name. When nothing has subscribed, the
		/// handler is null and the call does nothing.
		/// </summary>
		protected void NotifyPropertyChanged(string info)
		{
			if (this.PropertyChanged != null)
				this.PropertyChanged(this, new PropertyChangedEventArgs(info));
		}

		/// <summary>
		/// Joins the key parts with no separator. For KeywordID 12 and DeviceType 3, the result is
		/// "12", then the date text, then "3". DateTime.ToString follows the current culture, so
		/// the same row can give different text, and different hash codes, under different
		/// cultures.
		/// </summary>
		public override string ToString()
		{
			return this.KeywordID.ToString() + this.ReportDate.ToString() + this.DeviceType.ToString();
		}
		public override int GetHashCode()
		{
			// The hash is taken from the same key text that Equals compares. Two rows that are
			// equal therefore always have the same hash, and rows can serve as dictionary or set
			// keys. The key text is computed again on every call.
			return this.ToString().GetHashCode();
		}
		public override bool Equals(object obj)
		{
			// Only an object whose runtime type is exactly the same as this row's can compare
			// equal.
			if (obj == null || obj.GetType() != this.GetType())
				return false;
			// Two rows are equal when their key texts match. Rows with the same keyword,
			// date and device but different counts are therefore equal.
			return this.ToString() == obj.ToString();
		}
		/// <summary>
		/// Returns the name text of each of the 19 columns. This is the same kind of text the
		/// setters pass to NotifyPropertyChanged.
		/// </summary>
		public static string GetColumnString(ColumnName.EKeywordDayCustomReport column)
		{
			switch (column)
			{
				case ColumnName.EKeywordDayCustomReport.KeywordID:
					return EKeywordDayCustomReport.KeywordID.ToString();
				case ColumnName.EKeywordDayCustomReport.PlanID:
					return EKeywordDayCustomReport.PlanID.ToString();
				case ColumnName.EKeywordDayCustomReport.GroupID:
					return EKeywordDayCustomReport.GroupID.ToString();
				case ColumnName.EKeywordDayCustomReport.IdeaID:
					return EKeywordDayCustomReport.IdeaID.ToString();
				case ColumnName.EKeywordDayCustomReport.ReportDate:
					return EKeywordDayCustomReport.ReportDate.ToString();
				case ColumnName.EKeywordDayCustomReport.DeviceType:
					return EKeywordDayCustomReport.DeviceType.ToString();
				case ColumnName.EKeywordDayCustomReport.UsefulConversation:
					return EKeywordDayCustomReport.UsefulConversation.ToString();
				case ColumnName.EKeywordDayCustomReport.SumConversation:
					return EKeywordDayCustomReport.SumConversation.ToString();
				case ColumnName.EKeywordDayCustomReport.UsefulCustomer:
					return EKeywordDayCustomReport.UsefulCustomer.ToString();
				case ColumnName.EKeywordDayCustomReport.SumCustomer:
					return EKeywordDayCustomReport.SumCustomer.ToString();
				case ColumnName.EKeywordDayCustomReport.Message:
					return EKeywordDayCustomReport.Message.ToString();
				case ColumnName.EKeywordDayCustomReport.SumMessage:
					return EKeywordDayCustomReport.SumMessage.ToString();
				case ColumnName.EKeywordDayCustomReport.Reserved1:
					return EKeywordDayCustomReport.Reserved1.ToString();
				case ColumnName.EKeywordDayCustomReport.Reserved2:
					return EKeywordDayCustomReport.Reserved2.ToString();
				case ColumnName.EKeywordDayCustomReport.Reserved3:
					return EKeywordDayCustomReport.Reserved3.ToString();
				case ColumnName.EKeywordDayCustomReport.Reserved4:
					return EKeywordDayCustomReport.Reserved4.ToString();
				case ColumnName.EKeywordDayCustomReport.Reserved5:
					return EKeywordDayCustomReport.Reserved5.ToString();
				case ColumnName.EKeywordDayCustomReport.Reserved6:
					return EKeywordDayCustomReport.Reserved6.ToString();
				case ColumnName.EKeywordDayCustomReport.LastUpdateTime:
					return EKeywordDayCustomReport.LastUpdateTime.ToString();
				// A value outside the 19 listed members, such as an int cast to the enum, reaches
				// this branch and throws a plain Exception rather than returning a name.
				default:
					throw new Exception("没有找到匹配的列");
			}
		}
		/// <summary>
		/// 复制出一个新的实例，包括新的引用
		/// </summary>
		/// <returns></returns>
		public MKeywordDayCustomReportBase Copy()
		{
			// The result is always exactly MKeywordDayCustomReportBase, even when Copy is called
			// on a subclass. Equals requires the same runtime type, so a copy equals its source
			// only when the source is also exactly this type.
			MKeywordDayCustomReportBase model = new MKeywordDayCustomReportBase();
			//非引用
			model.KeywordID = this.KeywordID;
			// Every assignment here goes through a public setter, so each Is* flag on the copy
			// ends up true whatever the source's flags were. The copy has no subscribers yet, so
			// the events raised while it is built reach no one.
			model.PlanID = this.PlanID;
			model.GroupID = this.GroupID;
			model.IdeaID = this.IdeaID;
			model.ReportDate = this.ReportDate;
			model.DeviceType = this.DeviceType;
			model.UsefulConversation = this.UsefulConversation;
			model.SumConversation = this.SumConversation;
			model.UsefulCustomer = this.UsefulCustomer;
			model.SumCustomer = this.SumCustomer;
			model.Message = this.Message;
			model.SumMessage = this.SumMessage;
			model.Reserved1 = this.Reserved1;
			model.Reserved2 = this.Reserved2;
			model.Reserved3 = this.Reserved3;
			model.Reserved4 = this.Reserved4;
			model.Reserved5 = this.Reserved5;
			model.Reserved6 = this.Reserved6;
			// LastUpdateTime is copied as it is rather than refreshed, so the copy keeps the
			// source's update time.
			model.LastUpdateTime = this.LastUpdateTime;
			return model;
		}

		/// <summary>
		/// Sets every flag false. These are also the default values for bool fields. The value
		/// fields keep their defaults, which are 0, 0.0 and DateTime.MinValue.
		/// </summary>
		public MKeywordDayCustomReportBase()
		{
			this._iskeywordid = false;
			this._isplanid = false;
			this._isgroupid = false;
			this._isideaid = false;
			this._isreportdate = false;
			this._isdevicetype = false;
			this._isusefulconversation = false;
			this._issumconversation = false;
			this._isusefulcustomer = false;
			this._issumcustomer = false;
			this._ismessage = false;
			this._issummessage = false;
			this._isreserved1 = false;
			this._isreserved2 = false;
			this._isreserved3 = false;
			this._isreserved4 = false;
			this._isreserved5 = false;
			this._isreserved6 = false;
			this._islastupdatetime = false;
		}
	}
}
