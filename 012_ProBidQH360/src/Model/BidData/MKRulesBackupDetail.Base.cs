/*
 * Holds one backup-detail record as observable properties, each backed by a protected field and
 * paired with a flag that records whether the property was assigned through its public setter.
 * Setters raise PropertyChanged only when the value really changes, while the SetX methods write
 * fields silently and leave flags and listeners untouched. Identity comes from Backupuuid and
 * KeywordID: ToString joins them, GetHashCode hashes that text, and Equals compares the hashes.
 * GetColumnString turns a column enum member into the same property name used in change
 * notifications, and Copy builds a new base instance through the setters.
 */
using System;
using System.ComponentModel;
using Pro.BidQH360.Model.BidData;
using Pro.BidQH360.BidManager.Enum;
using EDeviceType = Pro.Bidding.Enum.BidEnum.EDeviceType;
using EBiddingPause = Pro.Bidding.Enum.BidEnum.EBiddingPause;
using EFixedBidType = Pro.Bidding.Enum.BidEnum.EFixedBidType;
using ERegionType = Pro.Bidding.Enum.BidEnum.ERegionType;
using EBiddingWays = Pro.Bidding.Enum.BidEnum.EBiddingWays;
using EPriority = Pro.Bidding.Enum.BidEnum.EPriority;
using EBiddingRulesStrategy = Pro.Bidding.Enum.BidEnum.EBiddingRulesStrategy;
using EBiddingRulesType = Pro.Bidding.Enum.BidEnum.EBiddingRulesType;
using EKRulesBackupDetail = Pro.BidQH360.Model.BidData.ColumnName.EKRulesBackupDetail;

namespace Pro.BidQH360.Model.BidData
{
	/// <summary>
	/// Every data property is virtual, so a subclass can override it, and the fields and flags are
	/// protected so such overrides can share the same storage. No constructor is declared, so a new
	/// instance starts with null strings, zero numbers, DateTime.MinValue dates, the zero value of
	/// each enum, and every flag false.
	/// </summary>
	public class MKRulesBackupDetailBase:INotifyPropertyChanged
	{
		/// <summary>
		/// Backing fields for the data properties. ToString, and through it GetHashCode and Equals,
		/// reads the Backupuuid and KeywordID properties, which by default return _backupuuid and
		/// _keywordid. Any write to these two fields, whether by setter or SetX method, therefore
		/// changes the object's identity.
		/// </summary>
		protected string _backupuuid;
		protected long _keywordid;
		protected string _keyword;
		protected long _accountid;
		protected string _accountname;
		protected long _planid;
		protected string _planname;
		protected long _groupid;
		protected string _groupname;
		protected EDeviceType _device;
		protected string _replacekeyword;
		protected EBiddingPause _biddingpause;
		protected int _adrankbegin;
		protected int _adrankend;
		protected int _ranktype;
		protected double _maxbid;
		protected EFixedBidType _maxbidtype;
		protected int _isenableestimate;
		protected ERegionType _regiontype;
		protected int _region;
		protected int _defaultregion;
		protected double _minbid;
		protected EBiddingWays _ways;
		protected DateTime _startdate;
		protected DateTime _enddate;
		protected int _scheduleinterval;
		protected string _opthours;
		protected EPriority _priority;
		protected EBiddingRulesStrategy _strategy;
		protected double _restoreprice;
		protected double _virtualheight;
		protected EBiddingRulesType _type;
		protected DateTime _createtime;
		protected DateTime _updatetime;
		protected string _timeintervalrules;
		protected EOutOfTimeInterval _outoftimeinterval;
		protected EFixedBidType _minbidtype;
		/// <summary>
		/// Assignment flags, one per data property. A public setter turns its flag on even when the
		/// new value equals the old one, so a flag means "was assigned", not "was changed". In this
		/// class only the IsX properties can turn a flag back off, and the SetX methods never touch
		/// one.
		/// </summary>
		protected bool _isbackupuuid = false;
		protected bool _iskeywordid = false;
		protected bool _iskeyword = false;
		protected bool _isaccountid = false;
		protected bool _isaccountname = false;
		protected bool _isplanid = false;
		protected bool _isplanname = false;
		protected bool _isgroupid = false;
		protected bool _isgroupname = false;
		protected bool _isdevice = false;
		protected bool _isreplacekeyword = false;
		protected bool _isbiddingpause = false;
		protected bool _isadrankbegin = false;
		protected bool _isadrankend = false;
		protected bool _isranktype = false;
		protected bool _ismaxbid = false;
		protected bool _ismaxbidtype = false;
		protected bool _isisenableestimate = false;
		protected bool _isregiontype = false;
		protected bool _isregion = false;
		protected bool _isdefaultregion = false;
		protected bool _isminbid = false;
		protected bool _isways = false;
		protected bool _isstartdate = false;
		protected bool _isenddate = false;
		protected bool _isscheduleinterval = false;
		protected bool _isopthours = false;
		protected bool _ispriority = false;
		protected bool _isstrategy = false;
		protected bool _isrestoreprice = false;
		protected bool _isvirtualheight = false;
		protected bool _istype = false;
		protected bool _iscreatetime = false;
		protected bool _isupdatetime = false;
		protected bool _istimeintervalrules = false;
		protected bool _isoutoftimeinterval = false;
		protected bool _isminbidtype = false;
		/// <summary>
		/// Every data property follows this pattern. The flag is set first and unconditionally. The
		/// value is then compared with the field, and only if they differ is the field stored and
		/// PropertyChanged raised with the property's own name. For example, assigning "a" twice
		/// sets the flag both times but notifies once. String != compares by value, so an equal
		/// string from another source does not notify.
		/// </summary>
		public virtual string Backupuuid
		{
			get{return _backupuuid;}
			set
            {
            	 _isbackupuuid=true;
				 if (value != _backupuuid)
            	 {
            	     _backupuuid = value;
					NotifyPropertyChanged("Backupuuid");
            	 }
            }
		}

		/// <summary>
		/// The long comparison is exact. On a fresh instance, assigning 0 sets IsKeywordID to true
		/// but raises nothing, because the field already holds 0.
		/// </summary>
		public virtual long KeywordID
		{
			get{return _keywordid;}
			set
            {
            	 _iskeywordid=true;
				 if (value != _keywordid)
            	 {
            	     _keywordid = value;
					NotifyPropertyChanged("KeywordID");
            	 }
            }
		}

		public virtual string Keyword
		{
			get{return _keyword;}
			set
            {
            	 _iskeyword=true;
				 if (value != _keyword)
            	 {
            	     _keyword = value;
					NotifyPropertyChanged("Keyword");
            	 }
            }
		}

		public virtual long AccountID
		{
			get{return _accountid;}
			set
            {
            	 _isaccountid=true;
				 if (value != _accountid)
            	 {
            	     _accountid = value;
					NotifyPropertyChanged("AccountID");
            	 }
            }
		}

		public virtual string AccountName
		{
			get{return _accountname;}
			set
            {
            	 _isaccountname=true;
				 if (value != _accountname)
            	 {
            	     _accountname = value;
					NotifyPropertyChanged("AccountName");
            	 }
            }
		}

		public virtual long PlanID
		{
			get{return _planid;}
			set
            {
            	 _isplanid=true;
				 if (value != _planid)
            	 {
            	     _planid = value;
					NotifyPropertyChanged("PlanID");
            	 }
            }
		}

		public virtual string PlanName
		{
			get{return _planname;}
			set
            {
            	 _isplanname=true;
				 if (value != _planname)
            	 {
            	     _planname = value;
					NotifyPropertyChanged("PlanName");
            	 }
            }
		}

		public virtual long GroupID
		{
			get{return _groupid;}
			set
            {
            	 _isgroupid=true;
				 if (value != _groupid)
            	 {
            	     _groupid = value;
					NotifyPropertyChanged("GroupID");
            	 }
            }
		}

		public virtual string GroupName
		{
			get{return _groupname;}
			set
            {
            	 _isgroupname=true;
				 if (value != _groupname)
            	 {
            	     _groupname = value;
					NotifyPropertyChanged("GroupName");
            	 }
            }
		}

		/// <summary>
		/// Enum values are compared by their underlying number. A value cast from an integer that
		/// no named member has is still stored and notified like any other.
		/// </summary>
		public virtual EDeviceType Device
		{
			get{return _device;}
			set
            {
            	 _isdevice=true;
				 if (value != _device)
            	 {
            	     _device = value;
					NotifyPropertyChanged("Device");
            	 }
            }
		}

		public virtual string ReplaceKeyword
		{
			get{return _replacekeyword;}
			set
            {
            	 _isreplacekeyword=true;
				 if (value != _replacekeyword)
            	 {
            	     _replacekeyword = value;
					NotifyPropertyChanged("ReplaceKeyword");
            	 }
            }
		}

		public virtual EBiddingPause BiddingPause
		{
			get{return _biddingpause;}
			set
            {
            	 _isbiddingpause=true;
				 if (value != _biddingpause)
            	 {
            	     _biddingpause = value;
					NotifyPropertyChanged("BiddingPause");
            	 }
            }
		}

		/// <summary>
		/// Nothing here ties AdRankBegin to AdRankEnd. Any pair, including a begin larger than the
		/// end, is stored as given.
		/// </summary>
		public virtual int AdRankBegin
		{
			get{return _adrankbegin;}
			set
            {
            	 _isadrankbegin=true;
				 if (value != _adrankbegin)
            	 {
            	     _adrankbegin = value;
					NotifyPropertyChanged("AdRankBegin");
            	 }
            }
		}

		public virtual int AdRankEnd
		{
			get{return _adrankend;}
			set
            {
            	 _isadrankend=true;
				 if (value != _adrankend)
            	 {
            	     _adrankend = value;
					NotifyPropertyChanged("AdRankEnd");
            	 }
            }
		}

		public virtual int RankType
		{
			get{return _ranktype;}
			set
            {
            	 _isranktype=true;
				 if (value != _ranktype)
            	 {
            	     _ranktype = value;
					NotifyPropertyChanged("RankType");
            	 }
            }
		}

		/// <summary>
		/// Doubles are compared with !=. Setting NaN when the field already holds NaN still counts
		/// as a change and notifies again each time. Setting -0.0 over 0.0 compares equal, so it
		/// neither stores the value nor notifies.
		/// </summary>
		public virtual double MaxBid
		{
			get{return _maxbid;}
			set
            {
            	 _ismaxbid=true;
				 if (value != _maxbid)
            	 {
            	     _maxbid = value;
					NotifyPropertyChanged("MaxBid");
            	 }
            }
		}

		public virtual EFixedBidType MaxBidType
		{
			get{return _maxbidtype;}
			set
            {
            	 _ismaxbidtype=true;
				 if (value != _maxbidtype)
            	 {
            	     _maxbidtype = value;
					NotifyPropertyChanged("MaxBidType");
            	 }
            }
		}

		/// <summary>
		/// This is an int, not a bool, so any number is accepted. Its flag field takes the same _is
		/// prefix as the others, giving _isisenableestimate.
		/// </summary>
		public virtual int IsEnableEstimate
		{
			get{return _isenableestimate;}
			set
            {
            	 _isisenableestimate=true;
				 if (value != _isenableestimate)
            	 {
            	     _isenableestimate = value;
					NotifyPropertyChanged("IsEnableEstimate");
            	 }
            }
		}

		public virtual ERegionType RegionType
		{
			get{return _regiontype;}
			set
            {
            	 _isregiontype=true;
				 if (value != _regiontype)
            	 {
            	     _regiontype = value;
					NotifyPropertyChanged("RegionType");
            	 }
            }
		}

		public virtual int Region
		{
			get{return _region;}
			set
            {
            	 _isregion=true;
				 if (value != _region)
            	 {
            	     _region = value;
					NotifyPropertyChanged("Region");
            	 }
            }
		}

		public virtual int DefaultRegion
		{
			get{return _defaultregion;}
			set
            {
            	 _isdefaultregion=true;
				 if (value != _defaultregion)
            	 {
            	     _defaultregion = value;
					NotifyPropertyChanged("DefaultRegion");
            	 }
            }
		}

		/// <summary>
		/// MinBid and MaxBid are stored independently, and no ordering between them is checked
		/// here.
		/// </summary>
		public virtual double MinBid
		{
			get{return _minbid;}
			set
            {
            	 _isminbid=true;
				 if (value != _minbid)
            	 {
            	     _minbid = value;
					NotifyPropertyChanged("MinBid");
            	 }
            }
		}

		public virtual EBiddingWays Ways
		{
			get{return _ways;}
			set
            {
            	 _isways=true;
				 if (value != _ways)
            	 {
            	     _ways = value;
					NotifyPropertyChanged("Ways");
            	 }
            }
		}

		/// <summary>
		/// DateTime != compares ticks only. A value with the same ticks but a different Kind counts
		/// as equal, so the stored Kind stays as it was and no event fires. The flag is still set.
		/// </summary>
		public virtual DateTime StartDate
		{
			get{return _startdate;}
			set
            {
            	 _isstartdate=true;
				 if (value != _startdate)
            	 {
            	     _startdate = value;
					NotifyPropertyChanged("StartDate");
            	 }
            }
		}

		public virtual DateTime EndDate
		{
			get{return _enddate;}
			set
            {
            	 _isenddate=true;
				 if (value != _enddate)
            	 {
            	     _enddate = value;
					NotifyPropertyChanged("EndDate");
            	 }
            }
		}

		public virtual int ScheduleInterval
		{
			get{return _scheduleinterval;}
			set
            {
            	 _isscheduleinterval=true;
				 if (value != _scheduleinterval)
            	 {
            	     _scheduleinterval = value;
					NotifyPropertyChanged("ScheduleInterval");
            	 }
            }
		}

		public virtual string OptHours
		{
			get{return _opthours;}
			set
            {
            	 _isopthours=true;
				 if (value != _opthours)
            	 {
            	     _opthours = value;
					NotifyPropertyChanged("OptHours");
            	 }
            }
		}

		public virtual EPriority Priority
		{
			get{return _priority;}
			set
            {
            	 _ispriority=true;
				 if (value != _priority)
            	 {
            	     _priority = value;
					NotifyPropertyChanged("Priority");
            	 }
            }
		}

		public virtual EBiddingRulesStrategy Strategy
		{
			get{return _strategy;}
			set
            {
            	 _isstrategy=true;
				 if (value != _strategy)
            	 {
            	     _strategy = value;
					NotifyPropertyChanged("Strategy");
            	 }
            }
		}

		public virtual double RestorePrice
		{
			get{return _restoreprice;}
			set
            {
            	 _isrestoreprice=true;
				 if (value != _restoreprice)
            	 {
            	     _restoreprice = value;
					NotifyPropertyChanged("RestorePrice");
            	 }
            }
		}

		public virtual double VirtualHeight
		{
			get{return _virtualheight;}
			set
            {
            	 _isvirtualheight=true;
				 if (value != _virtualheight)
            	 {
            	     _virtualheight = value;
					NotifyPropertyChanged("VirtualHeight");
            	 }
            }
		}

		public virtual EBiddingRulesType Type
		{
			get{return _type;}
			set
            {
            	 _istype=true;
				 if (value != _type)
            	 {
            	     _type = value;
					NotifyPropertyChanged("Type");
            	 }
            }
		}

		/// <summary>
		/// CreateTime and UpdateTime are plain stored values. Nothing in this class stamps them
		/// with the current time.
		/// </summary>
		public virtual DateTime CreateTime
		{
			get{return _createtime;}
			set
            {
            	 _iscreatetime=true;
				 if (value != _createtime)
            	 {
            	     _createtime = value;
					NotifyPropertyChanged("CreateTime");
            	 }
            }
		}

		public virtual DateTime UpdateTime
		{
			get{return _updatetime;}
			set
            {
            	 _isupdatetime=true;
				 if (value != _updatetime)
            	 {
            	     _updatetime = value;
					NotifyPropertyChanged("UpdateTime");
            	 }
            }
		}

		/// <summary>
		/// Held as raw text. No parsing or validation of the rule string happens here.
		/// </summary>
		public virtual string TimeIntervalRules
		{
			get{return _timeintervalrules;}
			set
            {
            	 _istimeintervalrules=true;
				 if (value != _timeintervalrules)
            	 {
            	     _timeintervalrules = value;
					NotifyPropertyChanged("TimeIntervalRules");
            	 }
            }
		}

		public virtual EOutOfTimeInterval OutOfTimeInterval
		{
			get{return _outoftimeinterval;}
			set
            {
            	 _isoutoftimeinterval=true;
				 if (value != _outoftimeinterval)
            	 {
            	     _outoftimeinterval = value;
					NotifyPropertyChanged("OutOfTimeInterval");
            	 }
            }
		}

		public virtual EFixedBidType MinBidType
		{
			get{return _minbidtype;}
			set
            {
            	 _isminbidtype=true;
				 if (value != _minbidtype)
            	 {
            	     _minbidtype = value;
					NotifyPropertyChanged("MinBidType");
            	 }
            }
		}

		/// <summary>
		/// The IsX properties read and write the assignment flags directly, with no comparison and
		/// no notification. Setting one to false clears the mark so a later setter call can be
		/// detected again. Setting one to true marks a property as assigned without touching its
		/// value.
		/// </summary>
		public bool IsBackupuuid
		{
			get{return _isbackupuuid;}
			set{_isbackupuuid=value;}
		}
		public bool IsKeywordID
		{
			get{return _iskeywordid;}
			set{_iskeywordid=value;}
		}
		public bool IsKeyword
		{
			get{return _iskeyword;}
			set{_iskeyword=value;}
		}
		public bool IsAccountID
		{
			get{return _isaccountid;}
			set{_isaccountid=value;}
		}
		public bool IsAccountName
		{
			get{return _isaccountname;}
			set{_isaccountname=value;}
		}
		public bool IsPlanID
		{
			get{return _isplanid;}
			set{_isplanid=value;}
		}
		public bool IsPlanName
		{
			get{return _isplanname;}
			set{_isplanname=value;}
		}
		public bool IsGroupID
		{
			get{return _isgroupid;}
			set{_isgroupid=value;}
		}
		public bool IsGroupName
		{
			get{return _isgroupname;}
			set{_isgroupname=value;}
		}
		public bool IsDevice
		{
			get{return _isdevice;}
			set{_isdevice=value;}
		}
		public bool IsReplaceKeyword
		{
			get{return _isreplacekeyword;}
			set{_isreplacekeyword=value;}
		}
		public bool IsBiddingPause
		{
			get{return _isbiddingpause;}
			set{_isbiddingpause=value;}
		}
		public bool IsAdRankBegin
		{
			get{return _isadrankbegin;}
			set{_isadrankbegin=value;}
		}
		public bool IsAdRankEnd
		{
			get{return _isadrankend;}
			set{_isadrankend=value;}
		}
		public bool IsRankType
		{
			get{return _isranktype;}
			set{_isranktype=value;}
		}
		public bool IsMaxBid
		{
			get{return _ismaxbid;}
			set{_ismaxbid=value;}
		}
		public bool IsMaxBidType
		{
			get{return _ismaxbidtype;}
			set{_ismaxbidtype=value;}
		}
		/// <summary>
		/// Tracks the IsEnableEstimate property, so its name carries a doubled Is.
		/// </summary>
		public bool IsIsEnableEstimate
		{
			get{return _isisenableestimate;}
			set{_isisenableestimate=value;}
		}
		public bool IsRegionType
		{
			get{return _isregiontype;}
			set{_isregiontype=value;}
		}
		public bool IsRegion
		{
			get{return _isregion;}
			set{_isregion=value;}
		}
		public bool IsDefaultRegion
		{
			get{return _isdefaultregion;}
			set{_isdefaultregion=value;}
		}
		public bool IsMinBid
		{
			get{return _isminbid;}
			set{_isminbid=value;}
		}
		public bool IsWays
		{
			get{return _isways;}
			set{_isways=value;}
		}
		public bool IsStartDate
		{
			get{return _isstartdate;}
			set{_isstartdate=value;}
		}
		public bool IsEndDate
		{
			get{return _isenddate;}
			set{_isenddate=value;}
		}
		public bool IsScheduleInterval
		{
			get{return _isscheduleinterval;}
			set{_isscheduleinterval=value;}
		}
		public bool IsOptHours
		{
			get{return _isopthours;}
			set{_isopthours=value;}
		}
		public bool IsPriority
		{
			get{return _ispriority;}
			set{_ispriority=value;}
		}
		public bool IsStrategy
		{
			get{return _isstrategy;}
			set{_isstrategy=value;}
		}
		public bool IsRestorePrice
		{
			get{return _isrestoreprice;}
			set{_isrestoreprice=value;}
		}
		public bool IsVirtualHeight
		{
			get{return _isvirtualheight;}
			set{_isvirtualheight=value;}
		}
		public bool IsType
		{
			get{return _istype;}
			set{_istype=value;}
		}
		public bool IsCreateTime
		{
			get{return _iscreatetime;}
			set{_iscreatetime=value;}
		}
		public bool IsUpdateTime
		{
			get{return _isupdatetime;}
			set{_isupdatetime=value;}
		}
		public bool IsTimeIntervalRules
		{
			get{return _istimeintervalrules;}
			set{_istimeintervalrules=value;}
		}
		public bool IsOutOfTimeInterval
		{
			get{return _isoutoftimeinterval;}
			set{_isoutoftimeinterval=value;}
		}
		public bool IsMinBidType
		{
			get{return _isminbidtype;}
			set{_isminbidtype=value;}
		}

		/// <summary>
		/// The SetX methods assign the field directly: no flag is set, no comparison is made, and
		/// no PropertyChanged event is raised. Being non-virtual, they also bypass any override of
		/// the matching property. A value loaded this way leaves IsBackupuuid as it was.
		/// </summary>
		public void SetBackupuuid(string backupuuid)
		{
			_backupuuid=backupuuid;
		}
		/// <summary>
		/// This changes half of the identity silently. ToString, the hash and Equals results change
		/// at once, yet no listener is told and IsKeywordID is unchanged.
		/// </summary>
		public void SetKeywordID(long keywordid)
		{
			_keywordid=keywordid;
		}
		public void SetKeyword(string keyword)
		{
			_keyword=keyword;
		}
		public void SetAccountID(long accountid)
		{
			_accountid=accountid;
		}
		public void SetAccountName(string accountname)
		{
			_accountname=accountname;
		}
		public void SetPlanID(long planid)
		{
			_planid=planid;
		}
		public void SetPlanName(string planname)
		{
			_planname=planname;
		}
		public void SetGroupID(long groupid)
		{
			_groupid=groupid;
		}
		public void SetGroupName(string groupname)
		{
			_groupname=groupname;
		}
		public void SetDevice(EDeviceType device)
		{
			_device=device;
		}
		public void SetReplaceKeyword(string replacekeyword)
		{
			_replacekeyword=replacekeyword;
		}
		public void SetBiddingPause(EBiddingPause biddingpause)
		{
			_biddingpause=biddingpause;
		}
		public void SetAdRankBegin(int adrankbegin)
		{
			_adrankbegin=adrankbegin;
		}
		public void SetAdRankEnd(int adrankend)
		{
			_adrankend=adrankend;
		}
		public void SetRankType(int ranktype)
		{
			_ranktype=ranktype;
		}
		public void SetMaxBid(double maxbid)
		{
			_maxbid=maxbid;
		}
		public void SetMaxBidType(EFixedBidType maxbidtype)
		{
			_maxbidtype=maxbidtype;
		}
		public void SetIsEnableEstimate(int isenableestimate)
		{
			_isenableestimate=isenableestimate;
		}
		public void SetRegionType(ERegionType regiontype)
		{
			_regiontype=regiontype;
		}
		public void SetRegion(int region)
		{
			_region=region;
		}
		public void SetDefaultRegion(int defaultregion)
		{
			_defaultregion=defaultregion;
		}
		public void SetMinBid(double minbid)
		{
			_minbid=minbid;
		}
		public void SetWays(EBiddingWays ways)
		{
			_ways=ways;
		}
		public void SetStartDate(DateTime startdate)
		{
			_startdate=startdate;
		}
		public void SetEndDate(DateTime enddate)
		{
			_enddate=enddate;
		}
		public void SetScheduleInterval(int scheduleinterval)
		{
			_scheduleinterval=scheduleinterval;
		}
		public void SetOptHours(string opthours)
		{
			_opthours=opthours;
		}
		public void SetPriority(EPriority priority)
		{
			_priority=priority;
		}
		public void SetStrategy(EBiddingRulesStrategy strategy)
		{
			_strategy=strategy;
		}
		public void SetRestorePrice(double restoreprice)
		{
			_restoreprice=restoreprice;
		}
		public void SetVirtualHeight(double virtualheight)
		{
			_virtualheight=virtualheight;
		}
		public void SetType(EBiddingRulesType type)
		{
			_type=type;
		}
		public void SetCreateTime(DateTime createtime)
		{
			_createtime=createtime;
		}
		public void SetUpdateTime(DateTime updatetime)
		{
			_updatetime=updatetime;
		}
		public void SetTimeIntervalRules(string timeintervalrules)
		{
			_timeintervalrules=timeintervalrules;
		}
		public void SetOutOfTimeInterval(EOutOfTimeInterval outoftimeinterval)
		{
			_outoftimeinterval=outoftimeinterval;
		}
		public void SetMinBidType(EFixedBidType minbidtype)
		{
			_minbidtype=minbidtype;
		}

		/// <summary>
		/// 属性修改通知
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// 属性修改通知实现
		/// </summary>
		/// <param name="info"></param>
		protected void NotifyPropertyChanged(string info)
        {
            // The event is raised only when at least one handler is attached. With no subscribers,
            // as on a fresh instance or on the object Copy returns, the call does nothing. The
            // sender is always this object, and the name passed matches the text GetColumnString
            // returns for the same column.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

		/// <summary>
		/// 重写toString()方法
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
				// Concatenates the backup id and the keyword id with no separator, so different
				// pairs can give the same text. For example, "ab" with 12 and "ab1" with 2 both
				// produce "ab12". A null Backupuuid is treated as empty text.
				return Backupuuid + KeywordID.ToString();
		}

		 /// <summary>
		/// 重写hashcode
		/// </summary>
		/// <returns></returns>
		public override int GetHashCode()
		{
			// The hash comes from the ToString text, so it changes whenever Backupuuid or
			// KeywordID changes. Don't change either field while the object sits in a hash-based
			// collection, or the object can no longer be found there. A null Backupuuid hashes
			// the same as an empty one, because ToString treats it as empty text.
			return ToString().GetHashCode();
		}

		 /// <summary>
		/// 重写equal方法
		/// </summary>
		/// <param name="obj"></param>
		/// <returns></returns>
		public override bool Equals(object obj)
		{
			// Only an obj whose runtime type is exactly MKRulesBackupDetail gets past this check.
			// A plain MKRulesBackupDetailBase, including one returned by Copy, or any further
			// subclass yields false. The check looks at obj's type alone, not at the type of this.
			if(obj == null || typeof(MKRulesBackupDetail) != obj.GetType())
				return false;
			// Equality is decided by comparing hash codes built from the Backupuuid-plus-KeywordID
			// text. For example, Backupuuid "x" with KeywordID 70 and Backupuuid "x7" with
			// KeywordID 0 both give "x70", so they compare equal. None of the other properties
			// take part.
			return this.GetHashCode() == obj.GetHashCode();
		}

		/// <summary>
		/// 根据字段名称获取属性的字段现实名称字符串
		/// </summary>
		/// <param name="column"></param>
		/// <returns></returns>
		public static string GetColumnString(EKRulesBackupDetail column)
		{
			// Maps each column enum member to its exact property name, the same string
			// NotifyPropertyChanged receives. A caller can therefore compare a column against
			// PropertyChangedEventArgs.PropertyName.
			switch (column)
			{
				case EKRulesBackupDetail.Backupuuid:
					return "Backupuuid";
				case EKRulesBackupDetail.KeywordID:
					return "KeywordID";
				case EKRulesBackupDetail.Keyword:
					return "Keyword";
				case EKRulesBackupDetail.AccountID:
					return "AccountID";
				case EKRulesBackupDetail.AccountName:
					return "AccountName";
				case EKRulesBackupDetail.PlanID:
					return "PlanID";
				case EKRulesBackupDetail.PlanName:
					return "PlanName";
				case EKRulesBackupDetail.GroupID:
					return "GroupID";
				case EKRulesBackupDetail.GroupName:
					return "GroupName";
				case EKRulesBackupDetail.Device:
					return "Device";
				case EKRulesBackupDetail.ReplaceKeyword:
					return "ReplaceKeyword";
				case EKRulesBackupDetail.BiddingPause:
					return "BiddingPause";
				case EKRulesBackupDetail.AdRankBegin:
					return "AdRankBegin";
				case EKRulesBackupDetail.AdRankEnd:
					return "AdRankEnd";
				case EKRulesBackupDetail.RankType:
					return "RankType";
				case EKRulesBackupDetail.MaxBid:
					return "MaxBid";
				case EKRulesBackupDetail.MaxBidType:
					return "MaxBidType";
				case EKRulesBackupDetail.IsEnableEstimate:
					return "IsEnableEstimate";
				case EKRulesBackupDetail.RegionType:
					return "RegionType";
				case EKRulesBackupDetail.Region:
					return "Region";
				case EKRulesBackupDetail.DefaultRegion:
					return "DefaultRegion";
				case EKRulesBackupDetail.MinBid:
					return "MinBid";
				case EKRulesBackupDetail.Ways:
					return "Ways";
				case EKRulesBackupDetail.StartDate:
					return "StartDate";
				case EKRulesBackupDetail.EndDate:
					return "EndDate";
				case EKRulesBackupDetail.ScheduleInterval:
					return "ScheduleInterval";
				case EKRulesBackupDetail.OptHours:
					return "OptHours";
				case EKRulesBackupDetail.Priority:
					return "Priority";
				case EKRulesBackupDetail.Strategy:
					return "Strategy";
				case EKRulesBackupDetail.RestorePrice:
					return "RestorePrice";
				case EKRulesBackupDetail.VirtualHeight:
					return "VirtualHeight";
				case EKRulesBackupDetail.Type:
					return "Type";
				case EKRulesBackupDetail.CreateTime:
					return "CreateTime";
				case EKRulesBackupDetail.UpdateTime:
					return "UpdateTime";
				case EKRulesBackupDetail.TimeIntervalRules:
					return "TimeIntervalRules";
				case EKRulesBackupDetail.OutOfTimeInterval:
					return "OutOfTimeInterval";
				case EKRulesBackupDetail.MinBidType:
					return "MinBidType";
				// Any value with no case above, such as an integer cast to the enum, throws a
				// plain Exception instead of returning a string. Callers must pass a listed member
				// or catch the exception.
				default:
					throw new Exception("传入不存在的属性！");
			}
		}

		/// <summary>
		/// 拷贝对象
		/// </summary>
		/// <returns></returns>
		public MKRulesBackupDetailBase Copy()
		{
			// Always builds an MKRulesBackupDetailBase, even when called on a subclass, so state
			// added by a subclass is not carried over. Calling Equals on the source with the copy
			// as argument returns false, because the copy's type is not MKRulesBackupDetail.
			MKRulesBackupDetailBase mkrulesbackupdetailbase = new MKRulesBackupDetailBase();
			// Values are read through the virtual getters and written through the public setters.
			// On the copy, every assignment flag therefore ends up true, whatever the source's
			// flags were, and the source's flags are not copied. The new object has no handlers
			// yet, so no event reaches anyone. Strings are shared references, but since .NET
			// strings are immutable, later assignments on one object do not affect the other.
			mkrulesbackupdetailbase.Backupuuid = this.Backupuuid;
			mkrulesbackupdetailbase.KeywordID = this.KeywordID;
			mkrulesbackupdetailbase.Keyword = this.Keyword;
			mkrulesbackupdetailbase.AccountID = this.AccountID;
			mkrulesbackupdetailbase.AccountName = this.AccountName;
			mkrulesbackupdetailbase.PlanID = this.PlanID;
			mkrulesbackupdetailbase.PlanName = this.PlanName;
			mkrulesbackupdetailbase.GroupID = this.GroupID;
			mkrulesbackupdetailbase.GroupName = this.GroupName;
			mkrulesbackupdetailbase.Device = this.Device;
			mkrulesbackupdetailbase.ReplaceKeyword = this.ReplaceKeyword;
			mkrulesbackupdetailbase.BiddingPause = this.BiddingPause;
			mkrulesbackupdetailbase.AdRankBegin = this.AdRankBegin;
			mkrulesbackupdetailbase.AdRankEnd = this.AdRankEnd;
			mkrulesbackupdetailbase.RankType = this.RankType;
			mkrulesbackupdetailbase.MaxBid = this.MaxBid;
			mkrulesbackupdetailbase.MaxBidType = this.MaxBidType;
			mkrulesbackupdetailbase.IsEnableEstimate = this.IsEnableEstimate;
			mkrulesbackupdetailbase.RegionType = this.RegionType;
			mkrulesbackupdetailbase.Region = this.Region;
			mkrulesbackupdetailbase.DefaultRegion = this.DefaultRegion;
			mkrulesbackupdetailbase.MinBid = this.MinBid;
			mkrulesbackupdetailbase.Ways = this.Ways;
			mkrulesbackupdetailbase.StartDate = this.StartDate;
			mkrulesbackupdetailbase.EndDate = this.EndDate;
			mkrulesbackupdetailbase.ScheduleInterval = this.ScheduleInterval;
			mkrulesbackupdetailbase.OptHours = this.OptHours;
			mkrulesbackupdetailbase.Priority = this.Priority;
			mkrulesbackupdetailbase.Strategy = this.Strategy;
			mkrulesbackupdetailbase.RestorePrice = this.RestorePrice;
			mkrulesbackupdetailbase.VirtualHeight = this.VirtualHeight;
			mkrulesbackupdetailbase.Type = this.Type;
			mkrulesbackupdetailbase.CreateTime = this.CreateTime;
			mkrulesbackupdetailbase.UpdateTime = this.UpdateTime;
			mkrulesbackupdetailbase.TimeIntervalRules = this.TimeIntervalRules;
			mkrulesbackupdetailbase.OutOfTimeInterval = this.OutOfTimeInterval;
			mkrulesbackupdetailbase.MinBidType = this.MinBidType;
			// The returned object is independent of the source. Later setter or SetX calls on
			// either one change only that object's fields and flags.
			return mkrulesbackupdetailbase;
		}
	}
}
