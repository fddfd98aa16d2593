/*
 * Holds one report record's seven values and tracks, for each value, whether it was assigned
 * through its property. Each property setter always marks its field as assigned but raises
 * PropertyChanged only when the value actually differs. The Set methods write the fields with
 * neither the mark nor the event. ToString, GetHashCode and Equals all rest on the Reportuuid
 * text. GetColumnString maps the column enum to property names, and Copy rebuilds a record through
 * the property setters.
 */
using System;
using System.ComponentModel;

namespace Pro.BidSogou.Model.BidData
{
	public class MReportBase:INotifyPropertyChanged
	{
	public MReportBase()
	{
						// The flags start false, so a new instance reports no field as assigned
						// until a property setter runs.
						this._isreportuuid = false;
				this._isaccountid = false;
				this._isreporttype = false;
				this._isstartdate = false;
				this._isenddata = false;
				this._isupdatetime = false;
				this._iscreatetime = false;

	}

		protected string _reportuuid;
		public virtual string Reportuuid
		{
			get {	return this._reportuuid;	}
			// The flag is set before the comparison, so assigning an equal value still marks the
			// field. For example, setting "a" twice marks the field both times but raises only one
			// event.
			set {this._isreportuuid = true; if (value != this._reportuuid){this._reportuuid = value; this.NotifyPropertyChanged("Reportuuid");}}
		}
		protected long _accountid;
		public virtual long AccountID
		{
			get {	return this._accountid;	}
			set {this._isaccountid = true; if (value != this._accountid){this._accountid = value; this.NotifyPropertyChanged("AccountID");}}
		}
		protected long _reporttype;
		public virtual long ReportType
		{
			get {	return this._reporttype;	}
			set {this._isreporttype = true; if (value != this._reporttype){this._reporttype = value; this.NotifyPropertyChanged("ReportType");}}
		}
		protected DateTime _startdate;
		public virtual DateTime StartDate
		{
			get {	return this._startdate;	}
			set {this._isstartdate = true; if (value != this._startdate){this._startdate = value; this.NotifyPropertyChanged("StartDate");}}
		}
		protected DateTime _enddata;
		public virtual DateTime EndData
		{
			get {	return this._enddata;	}
			set {this._isenddata = true; if (value != this._enddata){this._enddata = value; this.NotifyPropertyChanged("EndData");}}
		}
		protected DateTime _updatetime;
		public virtual DateTime UpdateTime
		{
			get {	return this._updatetime;	}
			set {this._isupdatetime = true; if (value != this._updatetime){this._updatetime = value; this.NotifyPropertyChanged("UpdateTime");}}
		}
		protected DateTime _createtime;
		public virtual DateTime CreateTime
		{
			get {	return this._createtime;	}
			set {this._iscreatetime = true; if (value != this._createtime){this._createtime = value; this.NotifyPropertyChanged("CreateTime");}}
		}

	/// <summary>
	/// These flags record which fields were assigned through their property. Their own setters
	/// change only the flag, never the value, and raise no event.
	/// </summary>
	protected bool _isreportuuid;
		public bool IsReportuuid
		{
			get {	return this._isreportuuid;	}
			set { this._isreportuuid = value;}
		}
		protected bool _isaccountid;
		public bool IsAccountID
		{
			get {	return this._isaccountid;	}
			set { this._isaccountid = value;}
		}
		protected bool _isreporttype;
		public bool IsReportType
		{
			get {	return this._isreporttype;	}
			set { this._isreporttype = value;}
		}
		protected bool _isstartdate;
		public bool IsStartDate
		{
			get {	return this._isstartdate;	}
			set { this._isstartdate = value;}
		}
		protected bool _isenddata;
		public bool IsEndData
		{
			get {	return this._isenddata;	}
			set { this._isenddata = value;}
		}
		protected bool _isupdatetime;
		public bool IsUpdateTime
		{
			get {	return this._isupdatetime;	}
			set { this._isupdatetime = value;}
		}
		protected bool _iscreatetime;
		public bool IsCreateTime
		{
			get {	return this._iscreatetime;	}
			set { this._iscreatetime = value;}
		}


		/// <summary>
		/// Each Set method writes straight to its backing field. It leaves the matching flag
		/// untouched and raises no PropertyChanged, so neither the flags nor any listeners see the
		/// change.
		/// </summary>
		public void SetReportuuid(string reportuuid)
		{
			this._reportuuid = reportuuid;		
		}
		public void SetAccountID(long accountid)
		{
			this._accountid = accountid;		
		}
		public void SetReportType(long reporttype)
		{
			this._reporttype = reporttype;		
		}
		public void SetStartDate(DateTime startdate)
		{
			this._startdate = startdate;		
		}
		public void SetEndData(DateTime enddata)
		{
			this._enddata = enddata;		
		}
		public void SetUpdateTime(DateTime updatetime)
		{
			this._updatetime = updatetime;		
		}
		public void SetCreateTime(DateTime createtime)
		{
			this._createtime = createtime;		
		}

		public event PropertyChangedEventHandler PropertyChanged;
		/// <summary>
		/// Raises the event with the name exactly as the caller passes it. Nothing happens when no
		/// handler is attached.
		/// </summary>
		protected void NotifyPropertyChanged(String info)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(info));
			}
		}
		public override string ToString()
		{
			// A null Reportuuid gives an empty string, so GetHashCode and Equals still work.
			return this.Reportuuid ?? string.Empty;
		}
		/// <summary>
		/// Records with the same Reportuuid text hash alike, and a null Reportuuid hashes like an
		/// empty one. Since the hash follows Reportuuid, that value must not change while the
		/// record sits in a hashed collection.
		/// </summary>
		public override int GetHashCode()
		{
			return this.ToString().GetHashCode();
		}
		public override bool Equals(object obj)
		{
			if(obj == null) return false;
			// The runtime types must match exactly, so a subclass instance never equals a plain
			// MReportBase, even with the same Reportuuid.
			if(this.GetType() != obj.GetType()) return false;
			// Equality rests on the Reportuuid text.
			return this.ToString() == obj.ToString();
		}
		/// <summary>
		/// Returns the property name for each of the seven EReport members. Any other enum value
		/// falls to the default case and throws.
		/// </summary>
		public static string GetColumnString(ColumnName.EReport column)
		{
			switch (column)
			{
                case ColumnName.EReport.Reportuuid: return "Reportuuid";
                case ColumnName.EReport.AccountID: return "AccountID";
                case ColumnName.EReport.ReportType: return "ReportType";
                case ColumnName.EReport.StartDate: return "StartDate";
                case ColumnName.EReport.EndData: return "EndData";
                case ColumnName.EReport.UpdateTime: return "UpdateTime";
                case ColumnName.EReport.CreateTime: return "CreateTime";
                default: throw new Exception("没有找到该枚举");
			}

		}
				/// <summary>
		/// 克隆自己
		/// </summary>
		public MReportBase Copy()
		{
			// Always builds a plain MReportBase, even when called on a subclass. Because every
			// value is copied through its property, all seven flags on the copy end up true,
			// whatever they were on the source. The copy starts with no PropertyChanged
			// subscribers.
			MReportBase _m = new MReportBase();
			_m.Reportuuid = this.Reportuuid;
			_m.AccountID = this.AccountID;
			_m.ReportType = this.ReportType;
			_m.StartDate = this.StartDate;
			_m.EndData = this.EndData;
			_m.UpdateTime = this.UpdateTime;
			_m.CreateTime = this.CreateTime;
			return _m;
		}

	}
}
