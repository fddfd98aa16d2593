/*
 * Holds one daily conversion count for a keyword and idea on a report date and device type,
 * together with plan and group IDs and a last-update time. Each public setter sets its Is flag and
 * raises PropertyChanged only on a real change, while the Set methods write fields without either.
 * A record's identity is the combination of KeywordID, IdeaID, ReportDate and DeviceType, which
 * ToString, GetHashCode and Equals all build on. GetColumnString maps an EKeywordDayConvReport
 * value to its column name.
 */
using System;
using System.ComponentModel;        
using Pro.BidQH360.Model.BidReport.ColumnName;
using static Pro.Bidding.Enum.BidEnum;

namespace Pro.BidQH360.Model.BidReport
{
	public class MKeywordDayConvReportBase : INotifyPropertyChanged
	{
		protected long _keywordid;

		protected long _planid;

		protected long _groupid;

		protected long _ideaid;

		protected DateTime _reportdate;

		protected Pro.Bidding.Enum.BidEnum.EDeviceType _devicetype;

		protected long _conv;

		protected DateTime _lastupdatetime;

	
		/// <summary>
		/// Assignment flags: each property setter turns its flag on whether or not the value
		/// changed, and only the Is properties can turn one off.
		/// </summary>
		protected bool _iskeywordid;

		protected bool _isplanid;

		protected bool _isgroupid;

		protected bool _isideaid;

		protected bool _isreportdate;

		protected bool _isdevicetype;

		protected bool _isconv;

		protected bool _islastupdatetime;

		public event PropertyChangedEventHandler PropertyChanged;

		public virtual long KeywordID
		{
			get
			{
				return _keywordid;
			}
			set
			{
				// The flag is set first and the value compared second, so writing the same
				// KeywordID again sets IsKeywordID but raises no event.
				_iskeywordid = true;
				if (value != _keywordid)
				{
					_keywordid = value;
					NotifyPropertyChanged("KeywordID");
				}
			}
		}

		public virtual long PlanID
		{
			get
			{
				return _planid;
			}
			set
			{
				_isplanid = true;
				if (value != _planid)
				{
					_planid = value;
					NotifyPropertyChanged("PlanID");
				}
			}
		}

		public virtual long GroupID
		{
			get
			{
				return _groupid;
			}
			set
			{
				_isgroupid = true;
				if (value != _groupid)
				{
					_groupid = value;
					NotifyPropertyChanged("GroupID");
				}
			}
		}

		public virtual long IdeaID
		{
			get
			{
				return _ideaid;
			}
			set
			{
				_isideaid = true;
				if (value != _ideaid)
				{
					_ideaid = value;
					NotifyPropertyChanged("IdeaID");
				}
			}
		}

		public virtual DateTime ReportDate
		{
			get
			{
				return _reportdate;
			}
			set
			{
				_isreportdate = true;
				if (value != _reportdate)
				{
					_reportdate = value;
					NotifyPropertyChanged("ReportDate");
				}
			}
		}

		public virtual Pro.Bidding.Enum.BidEnum.EDeviceType DeviceType
		{
			get
			{
				return _devicetype;
			}
			set
			{
				_isdevicetype = true;
				// Enum values compare by their underlying value, so only a different device type
				// raises the DeviceType notification.
				if (value != _devicetype)
				{
					_devicetype = value;
					NotifyPropertyChanged("DeviceType");
				}
			}
		}

		public virtual long Conv
		{
			get
			{
				return _conv;
			}
			set
			{
				_isconv = true;
				if (value != _conv)
				{
					_conv = value;
					NotifyPropertyChanged("Conv");
				}
			}
		}

		public virtual DateTime LastUpdateTime
		{
			get
			{
				return _lastupdatetime;
			}
			set
			{
				_islastupdatetime = true;
				if (value != _lastupdatetime)
				{
					_lastupdatetime = value;
					NotifyPropertyChanged("LastUpdateTime");
				}
			}
		}
		
		
		
		
		public bool IsKeywordID
		{
			get
			{
				return _iskeywordid;
			}
			set
			{
				_iskeywordid = value;
			}
		}

		public bool IsPlanID
		{
			get
			{
				return _isplanid;
			}
			set
			{
				_isplanid = value;
			}
		}

		public bool IsGroupID
		{
			get
			{
				return _isgroupid;
			}
			set
			{
				_isgroupid = value;
			}
		}

		public bool IsIdeaID
		{
			get
			{
				return _isideaid;
			}
			set
			{
				_isideaid = value;
			}
		}

		public bool IsReportDate
		{
			get
			{
				return _isreportdate;
			}
			set
			{
				_isreportdate = value;
			}
		}

		public bool IsDeviceType
		{
			get
			{
				return _isdevicetype;
			}
			set
			{
				_isdevicetype = value;
			}
		}

		public bool IsConv
		{
			get
			{
				return _isconv;
			}
			set
			{
				_isconv = value;
			}
		}

		public bool IsLastUpdateTime
		{
			get
			{
				return _islastupdatetime;
			}
			set
			{
				_islastupdatetime = value;
			}
		}

		
		/// <summary>
		/// Bypasses IsKeywordID and PropertyChanged, and every Set method below does the same for
		/// its own field.
		/// </summary>
		public void SetKeywordID(long keywordid)
		{
			_keywordid = keywordid;
		}

		public void SetPlanID(long planid)
		{
			_planid = planid;
		}

		public void SetGroupID(long groupid)
		{
			_groupid = groupid;
		}

		public void SetIdeaID(long ideaid)
		{
			_ideaid = ideaid;
		}

		public void SetReportDate(DateTime reportdate)
		{
			_reportdate = reportdate;
		}

		public void SetDeviceType(Pro.Bidding.Enum.BidEnum.EDeviceType devicetype)
		{
			_devicetype = devicetype;
		}

		public void SetConv(long conv)
		{
			_conv = conv;
		}

		public void SetLastUpdateTime(DateTime lastupdatetime)
		{
			_lastupdatetime = lastupdatetime;
		}



		protected void NotifyPropertyChanged(String info)//通知属性改变
		{
			if (PropertyChanged != null)
			PropertyChanged(this, new PropertyChangedEventArgs(info));
		}

		public override string ToString()
		{
			// The parts are joined with no separator, and ReportDate is formatted with the current
			// culture. For example, KeywordID 12 with IdeaID 3 and KeywordID 1 with IdeaID 23 both
			// produce the leading text 123.
			return KeywordID.ToString() + IdeaID.ToString() + ReportDate.ToString() + DeviceType.ToString();
		}

		public override int GetHashCode()
		{
			// Records that Equals treats as equal have the same four key fields, so they produce
			// the same text and hash. Records like the two in the example above can share a hash
			// and still be unequal.
			return this.ToString().GetHashCode();
		}

		public override bool Equals(object obj)
		{
			// The type must match exactly, and records are then compared by their key fields.
			// Conv and the other non-key fields do not affect the result.
			if (obj == null || this.GetType() != obj.GetType()) return false;

			// The cast cannot fail here because the runtime types were just matched.
			MKeywordDayConvReportBase other = (MKeywordDayConvReportBase)obj;
			return KeywordID == other.KeywordID && IdeaID == other.IdeaID
				&& ReportDate == other.ReportDate && DeviceType == other.DeviceType;
		}
		
		public static string GetColumnString(EKeywordDayConvReport column)
		{
			if (column == EKeywordDayConvReport.KeywordID)
			{
				return "KeywordID";
			} 
			else if (column == EKeywordDayConvReport.PlanID)
			{
				return "PlanID";
			} 
			else if (column == EKeywordDayConvReport.GroupID)
			{
				return "GroupID";
			} 
			else if (column == EKeywordDayConvReport.IdeaID)
			{
				return "IdeaID";
			} 
			else if (column == EKeywordDayConvReport.ReportDate)
			{
				return "ReportDate";
			} 
			else if (column == EKeywordDayConvReport.DeviceType)
			{
				return "DeviceType";
			} 
			else if (column == EKeywordDayConvReport.Conv)
			{
				return "Conv";
			} 
			else if (column == EKeywordDayConvReport.LastUpdateTime)
			{
				return "LastUpdateTime";
			} 
			else
			{
				// Any column value other than the eight listed throws a plain Exception.
				throw new Exception("参数异常");	
			}
		}
		
		/// <summary>
		/// Always builds the base type and copies all eight values through the public setters, so
		/// every Is flag on the copy is true. The new object starts with no PropertyChanged
		/// subscribers, so the copy raises no events that anyone receives.
		/// </summary>
		public MKeywordDayConvReportBase Copy()
		{
			MKeywordDayConvReportBase newMKeywordDayConvReportBase = new MKeywordDayConvReportBase();
			newMKeywordDayConvReportBase.KeywordID = this.KeywordID;
			newMKeywordDayConvReportBase.PlanID = this.PlanID;
			newMKeywordDayConvReportBase.GroupID = this.GroupID;
			newMKeywordDayConvReportBase.IdeaID = this.IdeaID;
			newMKeywordDayConvReportBase.ReportDate = this.ReportDate;
			newMKeywordDayConvReportBase.DeviceType = this.DeviceType;
			newMKeywordDayConvReportBase.Conv = this.Conv;
			newMKeywordDayConvReportBase.LastUpdateTime = this.LastUpdateTime;

			return newMKeywordDayConvReportBase;
		}
	}
}
