/*
 * Holds one per-day conversion row for a keyword: plan, group and idea IDs, report date, device
 * type, conversion count and last update time. Each public setter marks its Is flag true and
 * raises PropertyChanged only when the stored value actually changes, while the Set methods write
 * fields without either. Identity rests on four key fields (KeywordID, IdeaID, ReportDate and
 * DeviceType), which ToString joins into the hash text and Equals compares; PlanID, GroupID, Conv
 * and LastUpdateTime play no part in it. GetColumnString turns the EKeywordDayConvReport enum into
 * the matching property name, and Copy clones a row through the setters.
 */
using System;
using System.Diagnostics;
using System.ComponentModel;
using System.Windows;
using Pro.BidSogou.Model.BidReport.ColumnName;

namespace Pro.BidSogou.Model.BidReport
{
	/// <summary>
	/// 基础按天计转化数据
	/// </summary>
	public class MKeywordDayConvReportBase : INotifyPropertyChanged
	{		
		/// <summary>
		/// Backing fields; changing any of the four key fields alters ToString, the hash and
		/// equality.
		/// </summary>
		protected Int64 _keywordid;
		protected Int64 _planid;
		protected Int64 _groupid;
		protected Int64 _ideaid;
		protected DateTime _reportdate;
		protected Int32 _devicetype;
		protected Int64 _conv;		
		protected DateTime _lastupdatetime;		
		
		/// <summary>
		/// Assignment markers, one per property, false until the matching public setter runs.
		/// </summary>
		protected Boolean _iskeywordid;
		protected Boolean _isplanid;
		protected Boolean _isgroupid;
		protected Boolean _isideaid;
		protected Boolean _isreportdate;
		protected Boolean _isdevicetype;
		protected Boolean _isconv;
		protected Boolean _islastupdatetime;
		
		/// <summary>
		/// 关键词编号
		/// </summary>
		public virtual Int64 KeywordID
		{
			get
			{
				return _keywordid;
			}
			set
			{
				// The flag is set before the comparison, so writing KeywordID 7 over an existing 7
				// still marks it assigned but raises no event.
				IsKeywordID = true;
				if (value != _keywordid)
				{
					_keywordid = value;
					NotifyPropertyChanged("KeywordID");
				}								
			}
		}
		
		/// <summary>
		/// 推广计划编号
		/// </summary>
		public virtual Int64 PlanID
		{
			get
			{
				return _planid;
			}
			set
			{
				IsPlanID = true;
				if (value != _planid)
				{
					_planid = value;
					NotifyPropertyChanged("PlanID");
				}								
			}
		}
		
		/// <summary>
		/// 推广组编号
		/// </summary>
		public virtual Int64 GroupID
		{
			get
			{
				return _groupid;
			}
			set
			{
				IsGroupID = true;
				if (value != _groupid)
				{
					_groupid = value;
					NotifyPropertyChanged("GroupID");
				}								
			}
		}
		
		/// <summary>
		/// 创意编号
		/// </summary>
		public virtual Int64 IdeaID
		{
			get
			{
				return _ideaid;
			}
			set
			{
				IsIdeaID = true;
				if (value != _ideaid)
				{
					_ideaid = value;
					NotifyPropertyChanged("IdeaID");
				}								
			}
		}
		
		/// <summary>
		/// 报告日期
		/// </summary>
		public virtual DateTime ReportDate
		{
			get
			{
				return _reportdate;
			}
			set
			{
				IsReportDate = true;
				if (value != _reportdate)
				{
					_reportdate = value;
					NotifyPropertyChanged("ReportDate");
				}								
			}
		}
		
		/// <summary>
		/// 设备类型
		/// </summary>
		public virtual Int32 DeviceType
		{
			get
			{
				return _devicetype;
			}
			set
			{
				IsDeviceType = true;
				if (value != _devicetype)
				{
					_devicetype = value;
					NotifyPropertyChanged("DeviceType");
				}								
			}
		}
		
		/// <summary>
		/// 转化数
		/// </summary>
		public virtual Int64 Conv
		{
			get
			{
				return _conv;
			}
			set
			{
				IsConv = true;
				if (value != _conv)
				{
					_conv = value;
					NotifyPropertyChanged("Conv");
				}								
			}
		}
		
		/// <summary>
		/// 最后更新时间
		/// </summary>
		public virtual DateTime LastUpdateTime
		{
			get
			{
				return _lastupdatetime;
			}
			set
			{
				IsLastUpdateTime = true;
				if (value != _lastupdatetime)
				{
					_lastupdatetime = value;
					NotifyPropertyChanged("LastUpdateTime");
				}								
			}
		}
		
		public Boolean IsKeywordID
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
		
		public Boolean IsPlanID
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
		
		public Boolean IsGroupID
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
		
		public Boolean IsIdeaID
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
		
		public Boolean IsReportDate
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
		
		public Boolean IsDeviceType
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
		
		public Boolean IsConv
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
		
		public Boolean IsLastUpdateTime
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
		/// Direct field writes: the Is flag stays as it was and no PropertyChanged is sent.
		/// </summary>
		public void SetKeywordID(Int64 keywordid)
		{
			this._keywordid = keywordid;
		}		
		public void SetPlanID(Int64 planid)
		{
			this._planid = planid;
		}		
		public void SetGroupID(Int64 groupid)
		{
			this._groupid = groupid;
		}		
		public void SetIdeaID(Int64 ideaid)
		{
			this._ideaid = ideaid;
		}		
		public void SetReportDate(DateTime reportdate)
		{
			this._reportdate = reportdate;
		}		
		public void SetDeviceType(Int32 devicetype)
		{
			this._devicetype = devicetype;
		}		
		public void SetConv(Int64 conv)
		{
			this._conv = conv;
		}		
		public void SetLastUpdateTime(DateTime lastupdatetime)
		{
			this._lastupdatetime = lastupdatetime;
		}		
				
		#region INotifyPropertyChanged 成员
		[field: DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public event PropertyChangedEventHandler PropertyChanged;
		protected void NotifyPropertyChanged(string info)
		{
			// With no subscribers the event is null and the call does nothing.
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(info));
			}
		}
		#endregion
		
		public override String ToString()
		{
			// The parts are joined with no separator, so different keys can give the same text:
			// KeywordID 12 with IdeaID 3 and KeywordID 1 with IdeaID 23 both begin with 123.
			// ReportDate uses the current culture's default DateTime format.
			return KeywordID.ToString() + IdeaID.ToString() + ReportDate.ToString() + DeviceType.ToString()  ;
		}
		
		public override Int32 GetHashCode()
		{
			// Equal rows yield equal text and so equal hashes; colliding texts like the example
			// above are still told apart by Equals.
			return ToString().GetHashCode();
		}
		
		/// <summary>
		/// Exact-type check only; equality is decided by comparing the key fields one by one.
		/// </summary>
		public override Boolean Equals(Object obj)
		{
			if (obj == null || GetType() != obj.GetType())
				return false;
			
			MKeywordDayConvReportBase other = (MKeywordDayConvReportBase)obj;
			// Dates are compared by their string form, matching ToString, so two dates that differ
			// only below the precision of the default format, such as by milliseconds, count as
			// the same date.
			return KeywordID == other.KeywordID && IdeaID == other.IdeaID
				&& ReportDate.ToString() == other.ReportDate.ToString() && DeviceType == other.DeviceType;
		}
		
		#region GetColumnString
		
		/// <summary>
		/// Returns the name the property raises in its change event; values outside the eight cases
		/// throw.
		/// </summary>
		public static String GetColumnString(EKeywordDayConvReport column)
		{
			switch (column)
			{
				case EKeywordDayConvReport.KeywordID:
					return "KeywordID";
				case EKeywordDayConvReport.PlanID:
					return "PlanID";
				case EKeywordDayConvReport.GroupID:
					return "GroupID";
				case EKeywordDayConvReport.IdeaID:
					return "IdeaID";
				case EKeywordDayConvReport.ReportDate:
					return "ReportDate";
				case EKeywordDayConvReport.DeviceType:
					return "DeviceType";
				case EKeywordDayConvReport.Conv:
					return "Conv";
				case EKeywordDayConvReport.LastUpdateTime:
					return "LastUpdateTime";
				default :
					throw(new Exception("GetColumnString中列名错误"));
			}
		}
		#endregion
								
		public MKeywordDayConvReportBase Copy()
		{
			// The new row gets every field through its setter, which leaves all eight Is flags
			// true; it has no subscribers of its own.
			MKeywordDayConvReportBase entity = new MKeywordDayConvReportBase();
			
		 entity.KeywordID=KeywordID;
		 entity.PlanID=PlanID;
		 entity.GroupID=GroupID;
		 entity.IdeaID=IdeaID;
		 entity.ReportDate=ReportDate;
		 entity.DeviceType=DeviceType;
		 entity.Conv=Conv;
		 entity.LastUpdateTime=LastUpdateTime;
		
			return entity;
		} 
		#region Constructor
		
		public MKeywordDayConvReportBase()
		{
			// Clears all assignment flags; the data fields keep their defaults, such as zero IDs
			// and DateTime.MinValue.
			_iskeywordid = false;
			_isplanid = false;
			_isgroupid = false;
			_isideaid = false;
			_isreportdate = false;
			_isdevicetype = false;
			_isconv = false;
			_islastupdatetime = false;
		}
		#endregion
	}
}
