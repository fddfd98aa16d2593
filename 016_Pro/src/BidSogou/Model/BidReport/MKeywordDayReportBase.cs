using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Threading;
using System.Runtime.CompilerServices;

namespace Pro.BidSogou.Model.BidReport
{
	/// <summary>
	/// MBase 的摘要说明。
	/// </summary>
	public class MKeywordDayReportBase : INotifyPropertyChanged
	{
		#region 字段

		/// <summary>
		/// 账户ID(通栏公用)
		/// </summary>
		protected long _accountid;
		/// <summary>
		/// 报表类型 1账户报表 2计划报表 3单元报表 4关键词报表 5创意报表 8地域报表  调用API时不必传入
		/// </summary>
		protected long _rtype;
		/// <summary>
		/// 展现日期 只能是系统当前日期的前30天内
		/// </summary>
		protected DateTime _rdatetime;
		/// <summary>
		/// 计划ID
		/// </summary>
		protected long _planid;
		/// <summary>
		/// 单元ID
		/// </summary>
		protected long _groupid;
		/// <summary>
		/// 关键词ID
		/// </summary>
		protected long _keywordid;
		/// <summary>
		/// 总花费
		/// </summary>
		protected double _rcost;
		/// <summary>
		/// 平均点击价格
		/// </summary>
		protected double _rcpc;
		/// <summary>
		/// 点击量
		/// </summary>
		protected long _rclick;
		/// <summary>
		/// 展现量
		/// </summary>
		protected long _rimpression;
		/// <summary>
		/// 平均点击率
		/// </summary>
		protected double _rctr;
		/// <summary>
		/// 设备类型 0:全部 1:仅数据 2:仅PC 3:移动 301:平板 302:手机
		/// </summary>
		protected int _devicetype;
		/// <summary>
		/// 平均排名
		/// </summary>
		protected double _avgrank;
		/// <summary>
		/// 账户ID(通栏公用)
		/// </summary>
		protected bool _isaccountid = false;
		/// <summary>
		/// 报表类型 1账户报表 2计划报表 3单元报表 4关键词报表 5创意报表 8地域报表  调用API时不必传入
		/// </summary>
		protected bool _isrtype = false;
		/// <summary>
		/// 展现日期 只能是系统当前日期的前30天内
		/// </summary>
		protected bool _isrdatetime = false;
		/// <summary>
		/// 计划ID
		/// </summary>
		protected bool _isplanid = false;
		/// <summary>
		/// 单元ID
		/// </summary>
		protected bool _isgroupid = false;
		/// <summary>
		/// 关键词ID
		/// </summary>
		protected bool _iskeywordid = false;
		/// <summary>
		/// 总花费
		/// </summary>
		protected bool _isrcost = false;
		/// <summary>
		/// 平均点击价格
		/// </summary>
		protected bool _isrcpc = false;
		/// <summary>
		/// 点击量
		/// </summary>
		protected bool _isrclick = false;
		/// <summary>
		/// 展现量
		/// </summary>
		protected bool _isrimpression = false;
		/// <summary>
		/// 平均点击率
		/// </summary>
		protected bool _isrctr = false;
		/// <summary>
		/// 设备类型 0:全部 1:仅数据 2:仅PC 3:移动 301:平板 302:手机
		/// </summary>
		protected bool _isdevicetype = false;
		/// <summary>
		///  平均排名
		/// </summary>
		protected bool _isavgrank = false;

		#endregion

		#region 构造函数

		#endregion

		#region 属性

		/// <summary>
		/// 账户ID(通栏公用)
		/// </summary>
		public virtual long AccountID
		{
			// NoInlining keeps each accessor a separate method call; the same attribute is on
			// every member of these models.
			[MethodImpl(MethodImplOptions.NoInlining)]
			get 
			{
				return _accountid; 
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set 
			{
				// The Is flag is set on every assignment, even when the value is unchanged, so it
				// records that the field was assigned, not that it differs.
				_isaccountid = true;
				// The notice is raised only when the value changes; assigning the same value again
				// raises nothing.
				if(value != _accountid)
				{
					_accountid = value;
					this.NotifyPropertyChanged("AccountID");
				}
			}
		}

		/// <summary>
		/// 报表类型 1账户报表 2计划报表 3单元报表 4关键词报表 5创意报表 8地域报表  调用API时不必传入
		/// </summary>
		public virtual long RType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get 
			{
				return _rtype; 
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set 
			{
				_isrtype = true;
				if(value != _rtype)
				{
					_rtype = value;
					this.NotifyPropertyChanged("RType");
				}
			}
		}

		/// <summary>
		/// 展现日期 只能是系统当前日期的前30天内
		/// </summary>
		public virtual DateTime RDateTime
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get 
			{
				return _rdatetime; 
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set 
			{
				_isrdatetime = true;
				if(value != _rdatetime)
				{
					_rdatetime = value;
					this.NotifyPropertyChanged("RDateTime");
				}
			}
		}

		/// <summary>
		/// 计划ID
		/// </summary>
		public virtual long PlanID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get 
			{
				return _planid; 
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set 
			{
				_isplanid = true;
				if(value != _planid)
				{
					_planid = value;
					this.NotifyPropertyChanged("PlanID");
				}
			}
		}

		/// <summary>
		/// 单元ID
		/// </summary>
		public virtual long GroupID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get 
			{
				return _groupid; 
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set 
			{
				_isgroupid = true;
				if(value != _groupid)
				{
					_groupid = value;
					this.NotifyPropertyChanged("GroupID");
				}
			}
		}

		/// <summary>
		/// 关键词ID
		/// </summary>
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
				_iskeywordid = true;
				if(value != _keywordid)
				{
					_keywordid = value;
					this.NotifyPropertyChanged("KeywordID");
				}
			}
		}

		/// <summary>
		/// 总花费
		/// </summary>
		public virtual double RCost
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get 
			{
				return _rcost; 
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set 
			{
				_isrcost = true;
				if(value != _rcost)
				{
					_rcost = value;
					this.NotifyPropertyChanged("RCost");
				}
			}
		}

		/// <summary>
		/// 平均点击价格
		/// </summary>
		public virtual double RCpc
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get 
			{
				return _rcpc; 
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set 
			{
				_isrcpc = true;
				if(value != _rcpc)
				{
					_rcpc = value;
					this.NotifyPropertyChanged("RCpc");
				}
			}
		}

		/// <summary>
		/// 点击量
		/// </summary>
		public virtual long RClick
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get 
			{
				return _rclick; 
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set 
			{
				_isrclick = true;
				if(value != _rclick)
				{
					_rclick = value;
					this.NotifyPropertyChanged("RClick");
				}
			}
		}

		/// <summary>
		/// 展现量
		/// </summary>
		public virtual long RImpression
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get 
			{
				return _rimpression; 
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set 
			{
				_isrimpression = true;
				if(value != _rimpression)
				{
					_rimpression = value;
					this.NotifyPropertyChanged("RImpression");
				}
			}
		}

		/// <summary>
		/// 平均点击率
		/// </summary>
		public virtual double RCtr
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get 
			{
				return _rctr; 
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set 
			{
				_isrctr = true;
				if(value != _rctr)
				{
					_rctr = value;
					this.NotifyPropertyChanged("RCtr");
				}
			}
		}

		/// <summary>
		/// 设备类型 0:全部 1:仅数据 2:仅PC 3:移动 301:平板 302:手机
		/// </summary>
		public virtual int DeviceType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get 
			{
				return _devicetype; 
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set 
			{
				_isdevicetype = true;
				if(value != _devicetype)
				{
					_devicetype = value;
					this.NotifyPropertyChanged("DeviceType");
				}
			}
		}

		/// <summary>
		///  平均排名
		/// </summary>
		public virtual double AvgRank
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get 
			{
				return _avgrank; 
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set 
			{
				_isavgrank = true;
				if(value != _avgrank)
				{
					_avgrank = value;
					this.NotifyPropertyChanged("AvgRank");
				}
			}
		}

		/// <summary>
		/// 账户ID(通栏公用)
		/// </summary>
		public bool IsAccountID
		{
			// The Is flags raise no change notice when set directly, and setting one false does
			// not reset the field it tracks.
			[MethodImpl(MethodImplOptions.NoInlining)]
			get 
			{
				return _isaccountid; 
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set 
			{
				_isaccountid = value;
			}
		}
		/// <summary>
		/// 报表类型 1账户报表 2计划报表 3单元报表 4关键词报表 5创意报表 8地域报表  调用API时不必传入
		/// </summary>
		public bool IsRType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get 
			{
				return _isrtype; 
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set 
			{
				_isrtype = value;
			}
		}
		/// <summary>
		/// 展现日期 只能是系统当前日期的前30天内
		/// </summary>
		public bool IsRDateTime
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get 
			{
				return _isrdatetime; 
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set 
			{
				_isrdatetime = value;
			}
		}
		/// <summary>
		/// 计划ID
		/// </summary>
		public bool IsPlanID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get 
			{
				return _isplanid; 
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set 
			{
				_isplanid = value;
			}
		}
		/// <summary>
		/// 单元ID
		/// </summary>
		public bool IsGroupID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get 
			{
				return _isgroupid; 
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set 
			{
				_isgroupid = value;
			}
		}
		/// <summary>
		/// 关键词ID
		/// </summary>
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
				_iskeywordid = value;
			}
		}
		/// <summary>
		/// 总花费
		/// </summary>
		public bool IsRCost
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get 
			{
				return _isrcost; 
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set 
			{
				_isrcost = value;
			}
		}
		/// <summary>
		/// 平均点击价格
		/// </summary>
		public bool IsRCpc
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get 
			{
				return _isrcpc; 
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set 
			{
				_isrcpc = value;
			}
		}
		/// <summary>
		/// 点击量
		/// </summary>
		public bool IsRClick
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get 
			{
				return _isrclick; 
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set 
			{
				_isrclick = value;
			}
		}
		/// <summary>
		/// 展现量
		/// </summary>
		public bool IsRImpression
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get 
			{
				return _isrimpression; 
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set 
			{
				_isrimpression = value;
			}
		}
		/// <summary>
		/// 平均点击率
		/// </summary>
		public bool IsRCtr
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get 
			{
				return _isrctr; 
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set 
			{
				_isrctr = value;
			}
		}
		/// <summary>
		/// 设备类型 0:全部 1:仅数据 2:仅PC 3:移动 301:平板 302:手机
		/// </summary>
		public bool IsDeviceType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get 
			{
				return _isdevicetype; 
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set 
			{
				_isdevicetype = value;
			}
		}
		/// <summary>
		///  平均排名
		/// </summary>
		public bool IsAvgRank
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get 
			{
				return _isavgrank; 
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set 
			{
				_isavgrank = value;
			}
		}
		#endregion

		#region 方法

		/// <summary>
		/// 账户ID(通栏公用)
		/// </summary>
		/// <param name="accountid">账户ID(通栏公用)</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetAccountID(long accountid)
		{
			// The Set methods write the field only: no Is flag is set and no change notice is
			// raised, unlike the property setter.
			_accountid = accountid;
		}

		/// <summary>
		/// 报表类型 1账户报表 2计划报表 3单元报表 4关键词报表 5创意报表 8地域报表  调用API时不必传入
		/// </summary>
		/// <param name="rtype">报表类型 1账户报表 2计划报表 3单元报表 4关键词报表 5创意报表 8地域报表  调用API时不必传入</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetRType(long rtype)
		{
			_rtype = rtype;
		}

		/// <summary>
		/// 展现日期 只能是系统当前日期的前30天内
		/// </summary>
		/// <param name="rdatetime">展现日期 只能是系统当前日期的前30天内</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetRDateTime(DateTime rdatetime)
		{
			_rdatetime = rdatetime;
		}

		/// <summary>
		/// 计划ID
		/// </summary>
		/// <param name="planid">计划ID</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetPlanID(long planid)
		{
			_planid = planid;
		}

		/// <summary>
		/// 单元ID
		/// </summary>
		/// <param name="groupid">单元ID</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetGroupID(long groupid)
		{
			_groupid = groupid;
		}

		/// <summary>
		/// 关键词ID
		/// </summary>
		/// <param name="keywordid">关键词ID</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetKeywordID(long keywordid)
		{
			_keywordid = keywordid;
		}

		/// <summary>
		/// 总花费
		/// </summary>
		/// <param name="rcost">总花费</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetRCost(double rcost)
		{
			_rcost = rcost;
		}

		/// <summary>
		/// 平均点击价格
		/// </summary>
		/// <param name="rcpc">平均点击价格</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetRCpc(double rcpc)
		{
			_rcpc = rcpc;
		}

		/// <summary>
		/// 点击量
		/// </summary>
		/// <param name="rclick">点击量</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetRClick(long rclick)
		{
			_rclick = rclick;
		}

		/// <summary>
		/// 展现量
		/// </summary>
		/// <param name="rimpression">展现量</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetRImpression(long rimpression)
		{
			_rimpression = rimpression;
		}

		/// <summary>
		/// 平均点击率
		/// </summary>
		/// <param name="rctr">平均点击率</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetRCtr(double rctr)
		{
			_rctr = rctr;
		}

		/// <summary>
		/// 设备类型 0:全部 1:仅数据 2:仅PC 3:移动 301:平板 302:手机
		/// </summary>
		/// <param name="devicetype">设备类型 0:全部 1:仅数据 2:仅PC 3:移动 301:平板 302:手机</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetDeviceType(int devicetype)
		{
			_devicetype = devicetype;
		}

		/// <summary>
		///  平均排名
		/// </summary>
		/// <param name="avgrank"> 平均排名</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetAvgRank(double avgrank)
		{
			_avgrank = avgrank;
		}

		#endregion

		#region 属性改变接口
		/// <summary>
		/// 变量改变的事件定义
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private PropertyChangedEventHandler _propertyChanged;
		/// <summary>
		/// INotifyPropertyChanged 成员
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			add
			{
				// Lock-free subscribe: combine the handler into a snapshot, then swap it in only
				// if the field still holds that snapshot; retry if another thread changed it in
				// between.
				PropertyChangedEventHandler copy;
				PropertyChangedEventHandler local = _propertyChanged;
				do
				{
					copy = local;
					PropertyChangedEventHandler result = (PropertyChangedEventHandler)System.Delegate.Combine(copy, value);
					local = Interlocked.CompareExchange<PropertyChangedEventHandler>(ref _propertyChanged, result, copy);
				}
				while (local != copy);
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			remove
			{
				// Same compare-exchange loop as add, using Delegate.Remove; removing a handler
				// that is not subscribed leaves the list unchanged.
				PropertyChangedEventHandler copy;
				PropertyChangedEventHandler local = _propertyChanged;
				do
				{
					copy = local;
					PropertyChangedEventHandler result = (PropertyChangedEventHandler)System.Delegate.Remove(copy, value);
					local = Interlocked.CompareExchange<PropertyChangedEventHandler>(ref _propertyChanged, result, copy);
				}
				while (local != copy);
			}
		}
		/// <summary>
		/// 属性对象改变方法定义
		/// </summary>
		/// <param name="info"></param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected void NotifyPropertyChanged(string info)
		{
			// The field is read once for the null check and again for the call, so a handler
			// removed between the two reads can still make the second read null.
			if (_propertyChanged != null)
				_propertyChanged(this, new PropertyChangedEventArgs(info));
		}
		#endregion

		#region 虚方法

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string ToString()
		{
			// The text joins type, date, keyword and device with no separator, so different field
			// values can give the same string, for example RType 1 with date text starting "2" and
			// RType 12 with date text starting without it. Date text also depends on the current
			// culture.
			return this.RType.ToString() + this.RDateTime.ToString() + this.KeywordID.ToString() + this.DeviceType.ToString();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int GetHashCode()
		{
			// The hash comes from the ToString key, so it changes when RType, RDateTime, KeywordID
			// or DeviceType change; a report used as a dictionary key or set item must not have
			// these changed afterwards.
			return this.ToString().GetHashCode();
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool Equals(object obj)
		{
			// Only an MKeywordDayReport argument can match, so a plain MKeywordDayReportBase never
			// equals anything, not even itself.
			if(obj==null || typeof(MKeywordDayReport)!=obj.GetType())
				return false;
			// Equality compares the key fields RType, RDateTime, KeywordID and DeviceType directly.
			MKeywordDayReportBase other = (MKeywordDayReportBase)obj;
			return this.RType == other.RType && this.RDateTime == other.RDateTime
				&& this.KeywordID == other.KeywordID && this.DeviceType == other.DeviceType;
		}

		/// <summary>
		/// 获取列名字符串
		/// </summary>
		/// <param name="column"></param>
		/// <returns></returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		static public string GetColumnString(ColumnName.EKeywordDayReport column)
		{
			// Maps each column enum value to the property name of the same spelling.
			switch (column)
            {
				case ColumnName.EKeywordDayReport.AccountID:
					return "AccountID";
				case ColumnName.EKeywordDayReport.RType:
					return "RType";
				case ColumnName.EKeywordDayReport.RDateTime:
					return "RDateTime";
				case ColumnName.EKeywordDayReport.PlanID:
					return "PlanID";
				case ColumnName.EKeywordDayReport.GroupID:
					return "GroupID";
				case ColumnName.EKeywordDayReport.KeywordID:
					return "KeywordID";
				case ColumnName.EKeywordDayReport.RCost:
					return "RCost";
				case ColumnName.EKeywordDayReport.RCpc:
					return "RCpc";
				case ColumnName.EKeywordDayReport.RClick:
					return "RClick";
				case ColumnName.EKeywordDayReport.RImpression:
					return "RImpression";
				case ColumnName.EKeywordDayReport.RCtr:
					return "RCtr";
				case ColumnName.EKeywordDayReport.DeviceType:
					return "DeviceType";
				case ColumnName.EKeywordDayReport.AvgRank:
					return "AvgRank";

				default:
					// Any enum value not listed here, including one added later, throws.
					throw new Exception("错误的报表列名！");
			}

		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public MKeywordDayReportBase Copy()
		{
			MKeywordDayReportBase ret = new MKeywordDayReportBase();
			// Copying through the properties sets every Is flag on the copy, even for fields the
			// source never assigned, and the copy starts with no subscribers.
			ret.AccountID = this.AccountID;
			ret.RType = this.RType;
			ret.RDateTime = this.RDateTime;
			ret.PlanID = this.PlanID;
			ret.GroupID = this.GroupID;
			ret.KeywordID = this.KeywordID;
			ret.RCost = this.RCost;
			ret.RCpc = this.RCpc;
			ret.RClick = this.RClick;
			ret.RImpression = this.RImpression;
			ret.RCtr = this.RCtr;
			ret.DeviceType = this.DeviceType;
			ret.AvgRank = this.AvgRank;
			return ret;
		}

		#endregion
	}
}
