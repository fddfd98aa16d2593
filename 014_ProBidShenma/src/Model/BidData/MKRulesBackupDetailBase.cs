/*
 * Holds one backed-up keyword bidding rule as a change-tracking model. Each field has a public
 * property whose setter first marks a matching bool flag true and then, only when the new value
 * differs, stores it and raises PropertyChanged with the property's name. The Set methods write a
 * field directly, with no flag and no event, and the Is properties let a caller read or clear the
 * flags, so a caller can see which properties went through their setters since the flags were last
 * cleared. Identity rests on Backupuuid and KeywordID alone, through ToString, GetHashCode and
 * Equals. GetColumnString maps a column enum value to the matching property name, and Copy builds
 * a new instance by assigning every property through its setter.
 */
using System.ComponentModel;
using static Pro.Bidding.Enum.BidEnum;
using System;

namespace Pro.BidShenma.Model.BidData
{
    public class MKRulesBackupDetailBase : INotifyPropertyChanged
    {
        /// <summary>
        /// Backing fields keep their type defaults until a setter or Set method runs: strings start
        /// null, numbers start at zero, dates at DateTime.MinValue and each enum at its zero value.
        /// </summary>
        protected string _backupuuid; /// <summary>备份UUID</summary>
        /// <summary>
        /// Together with _backupuuid this is the key that ToString, GetHashCode and Equals read,
        /// through the virtual properties.
        /// </summary>
        protected long _keywordid; /// <summary>关键词ID</summary>
        /// <summary>
        /// The keyword text is not part of identity, so two records with different keyword texts
        /// but equal Backupuuid and KeywordID compare equal.
        /// </summary>
        protected string _keyword; /// <summary>关键词</summary>
        protected long _accountid; /// <summary>账户ID</summary>
        protected string _accountname; /// <summary>账户名称</summary>
        /// <summary>
        /// Account, plan and group each keep an ID and a name side by side; nothing here ties one
        /// to the other, so they can disagree if only one of the pair is assigned.
        /// </summary>
        protected long _planid; /// <summary>推广计划ID</summary>
        protected string _planname; /// <summary>推广计划名称</summary>
        protected long _groupid; /// <summary>推广组ID</summary>
        protected string _groupname; /// <summary>推广组名称</summary>
        protected EDeviceType _device; /// <summary>设备类型</summary>
        /// <summary>
        /// _replacekeyword is independent of _keyword; this class never fills one from the other.
        /// </summary>
        protected string _replacekeyword; /// <summary>替换词</summary>
        protected EBiddingPause _biddingpause; /// <summary>出价暂停</summary>
        /// <summary>
        /// Nothing in this class checks that the begin position is at most the end position, and
        /// either may be zero or negative.
        /// </summary>
        protected int _adrankbegin; /// <summary>位置开始</summary>
        protected int _adrankend; /// <summary>位置结束</summary>
        /// <summary>
        /// _ranktype is a bare int while most other kinds here are enums, so any int can be stored
        /// with no range check.
        /// </summary>
        protected int _ranktype; /// <summary>位置类型</summary>
        /// <summary>
        /// The price fields are doubles compared with != in their setters, so even a tiny rounding
        /// difference counts as a change and raises an event.
        /// </summary>
        protected double _maxbid; /// <summary>最高价</summary>
        protected EFixedBidType _maxbidtype; /// <summary>最高出价类型</summary>
        protected int _isenableestimate; /// <summary>科学溢价</summary>
        /// <summary>
        /// _regiontype, _region and _defaultregion are stored separately, with no check that the
        /// region ID fits the chosen region type.
        /// </summary>
        protected ERegionType _regiontype; /// <summary>地域选择【按省份、城市、重点城市模式】</summary>
        protected int _region; /// <summary>地域ID</summary>
        protected int _defaultregion; /// <summary>默认城市编码</summary>
        /// <summary>
        /// _minbid and _maxbid are not checked against each other, so a minimum above the maximum
        /// is stored as given.
        /// </summary>
        protected double _minbid; /// <summary>最低价</summary>
        protected EBiddingWays _ways; /// <summary>方式 （二维）</summary>
        protected DateTime _startdate; /// <summary>规则开始日期</summary>
        protected DateTime _enddate; /// <summary>规则结束日期</summary>
        protected int _scheduleinterval; /// <summary>调度间隔（分钟）</summary>
        /// <summary>
        /// _opthours, _timeintervalrules and _backupuuid are free-form strings; this class neither
        /// parses nor validates them.
        /// </summary>
        protected string _opthours; /// <summary>操作小时字符串</summary>
        protected EPriority _priority; /// <summary>优先级</summary>
        protected EBiddingRulesStrategy _strategy; /// <summary>策略</summary>
        /// <summary>
        /// _restoreprice and _virtualheight are plain doubles with no range check.
        /// </summary>
        protected double _restoreprice; /// <summary>预估价格相关字段</summary>
        protected double _virtualheight; /// <summary>虚拟竞价相关字段</summary>
        protected EBiddingRulesType _type; /// <summary>规则类型</summary>
        /// <summary>
        /// Creation and update times change only when a caller assigns them; nothing in this class
        /// stamps the current time.
        /// </summary>
        protected DateTime _createtime; /// <summary>任务规则创建时间</summary>
        protected DateTime _updatetime; /// <summary>任务规则更新时间</summary>
        protected string _timeintervalrules; /// <summary>时段规则</summary>
        /// <summary>
        /// Its type is written with the full namespace, unlike the enums imported statically from
        /// BidEnum, and the property and Set method repeat that form.
        /// </summary>
        protected Pro.BidShenma.BidManager.Enum.EOutOfTimeInterval _outoftimeinterval; /// <summary>优化不在时段中的数据</summary>
        /// <summary>
        /// _minbidtype shares the EFixedBidType enum with _maxbidtype, so the two kinds can be set
        /// independently.
        /// </summary>
        protected EFixedBidType _minbidtype; /// <summary>最低出价类型</summary>


	    /// <summary>
	    /// Each flag records that the matching property setter was called, whether or not the value
	    /// changed. For example, assigning KeywordID = 0 on a new object sets _iskeywordid to true
	    /// but raises no event, because 0 equals the default. In this class a flag is cleared only
	    /// by its Is property, and the Set methods never touch any flag.
	    /// </summary>
	    protected bool _isbackupuuid;
        protected bool _iskeywordid;
        protected bool _iskeyword;
        protected bool _isaccountid;
        protected bool _isaccountname;
        protected bool _isplanid;
        protected bool _isplanname;
        protected bool _isgroupid;
        protected bool _isgroupname;
        protected bool _isdevice;
        protected bool _isreplacekeyword;
        protected bool _isbiddingpause;
        protected bool _isadrankbegin;
        protected bool _isadrankend;
        protected bool _isranktype;
        protected bool _ismaxbid;
        protected bool _ismaxbidtype;
        /// <summary>
        /// _isisenableestimate is the flag for the IsEnableEstimate property, whose own name
        /// already begins with Is.
        /// </summary>
        protected bool _isisenableestimate;
        protected bool _isregiontype;
        protected bool _isregion;
        protected bool _isdefaultregion;
        protected bool _isminbid;
        protected bool _isways;
        protected bool _isstartdate;
        protected bool _isenddate;
        protected bool _isscheduleinterval;
        protected bool _isopthours;
        protected bool _ispriority;
        protected bool _isstrategy;
        protected bool _isrestoreprice;
        protected bool _isvirtualheight;
        protected bool _istype;
        protected bool _iscreatetime;
        protected bool _isupdatetime;
        protected bool _istimeintervalrules;
        protected bool _isoutoftimeinterval;
        protected bool _isminbidtype;
		
        ///<summary>备份UUID</summary>
        public virtual string Backupuuid
        {
            // Properties are virtual, so a subclass can override any of them. ToString, Equals and
            // Copy read through these properties rather than through the fields.
            get{ return _backupuuid; }
            set
            {
                // The flag is set before the comparison, so assigning the current value still
                // marks the property as set.
                _isbackupuuid = true;
                // For strings != compares contents, so assigning an equal string raises no event
                // and null to null is no change, while null to an empty string is a change.
                if (value!=_backupuuid)
                {
                    _backupuuid = value;
                    // The name passed must match the property's name exactly, because listeners
                    // match on this string; renaming the property without updating the literal
                    // leaves listeners waiting for a name that is never raised.
                    NotifyPropertyChanged("Backupuuid");
                }
            }
        }
        ///<summary>关键词ID</summary>
        public virtual long KeywordID
        {
            get{ return _keywordid; }
            set
            {
                _iskeywordid = true;
                if (value!=_keywordid)
                {
                    _keywordid = value;
                    NotifyPropertyChanged("KeywordID");
                }
            }
        }
        ///<summary>关键词</summary>
        public virtual string Keyword
        {
            get{ return _keyword; }
            set
            {
                _iskeyword = true;
                if (value!=_keyword)
                {
                    _keyword = value;
                    NotifyPropertyChanged("Keyword");
                }
            }
        }
        ///<summary>账户ID</summary>
        public virtual long AccountID
        {
            get{ return _accountid; }
            set
            {
                _isaccountid = true;
                if (value!=_accountid)
                {
                    _accountid = value;
                    NotifyPropertyChanged("AccountID");
                }
            }
        }
        ///<summary>账户名称</summary>
        public virtual string AccountName
        {
            get{ return _accountname; }
            set
            {
                _isaccountname = true;
                if (value!=_accountname)
                {
                    _accountname = value;
                    NotifyPropertyChanged("AccountName");
                }
            }
        }
        ///<summary>推广计划ID</summary>
        public virtual long PlanID
        {
            get{ return _planid; }
            set
            {
                _isplanid = true;
                if (value!=_planid)
                {
                    _planid = value;
                    NotifyPropertyChanged("PlanID");
                }
            }
        }
        ///<summary>推广计划名称</summary>
        public virtual string PlanName
        {
            get{ return _planname; }
            set
            {
                _isplanname = true;
                if (value!=_planname)
                {
                    _planname = value;
                    NotifyPropertyChanged("PlanName");
                }
            }
        }
        ///<summary>推广组ID</summary>
        public virtual long GroupID
        {
            get{ return _groupid; }
            set
            {
                _isgroupid = true;
                if (value!=_groupid)
                {
                    _groupid = value;
                    NotifyPropertyChanged("GroupID");
                }
            }
        }
        ///<summary>推广组名称</summary>
        public virtual string GroupName
        {
            get{ return _groupname; }
            set
            {
                _isgroupname = true;
                if (value!=_groupname)
                {
                    _groupname = value;
                    NotifyPropertyChanged("GroupName");
                }
            }
        }
        ///<summary>设备类型</summary>
        public virtual EDeviceType Device
        {
            get{ return _device; }
            set
            {
                _isdevice = true;
                // Enums compare by their underlying number, so an int cast to EDeviceType that
                // names no member is stored and reported like any other value.
                if (value!=_device)
                {
                    _device = value;
                    NotifyPropertyChanged("Device");
                }
            }
        }
        ///<summary>替换词</summary>
        public virtual string ReplaceKeyword
        {
            get{ return _replacekeyword; }
            set
            {
                _isreplacekeyword = true;
                if (value!=_replacekeyword)
                {
                    _replacekeyword = value;
                    NotifyPropertyChanged("ReplaceKeyword");
                }
            }
        }
        ///<summary>出价暂停</summary>
        public virtual EBiddingPause BiddingPause
        {
            get{ return _biddingpause; }
            set
            {
                _isbiddingpause = true;
                if (value!=_biddingpause)
                {
                    _biddingpause = value;
                    NotifyPropertyChanged("BiddingPause");
                }
            }
        }
        ///<summary>位置开始</summary>
        public virtual int AdRankBegin
        {
            get{ return _adrankbegin; }
            set
            {
                _isadrankbegin = true;
                // AdRankBegin and AdRankEnd raise separate events, so a listener that watches the
                // range sees one end change before the other.
                if (value!=_adrankbegin)
                {
                    _adrankbegin = value;
                    NotifyPropertyChanged("AdRankBegin");
                }
            }
        }
        ///<summary>位置结束</summary>
        public virtual int AdRankEnd
        {
            get{ return _adrankend; }
            set
            {
                _isadrankend = true;
                if (value!=_adrankend)
                {
                    _adrankend = value;
                    NotifyPropertyChanged("AdRankEnd");
                }
            }
        }
        ///<summary>位置类型</summary>
        public virtual int RankType
        {
            get{ return _ranktype; }
            set
            {
                _isranktype = true;
                if (value!=_ranktype)
                {
                    _ranktype = value;
                    NotifyPropertyChanged("RankType");
                }
            }
        }
        ///<summary>最高价</summary>
        public virtual double MaxBid
        {
            get{ return _maxbid; }
            set
            {
                _ismaxbid = true;
                // NaN never equals itself, so assigning NaN when the field already holds NaN still
                // stores it and raises MaxBid's event every time.
                if (value!=_maxbid)
                {
                    _maxbid = value;
                    NotifyPropertyChanged("MaxBid");
                }
            }
        }
        ///<summary>最高出价类型</summary>
        public virtual EFixedBidType MaxBidType
        {
            get{ return _maxbidtype; }
            set
            {
                _ismaxbidtype = true;
                if (value!=_maxbidtype)
                {
                    _maxbidtype = value;
                    NotifyPropertyChanged("MaxBidType");
                }
            }
        }
        ///<summary>科学溢价</summary>
        public virtual int IsEnableEstimate
        {
            get{ return _isenableestimate; }
            set
            {
                _isisenableestimate = true;
                if (value!=_isenableestimate)
                {
                    _isenableestimate = value;
                    NotifyPropertyChanged("IsEnableEstimate");
                }
            }
        }
        ///<summary>地域选择【按省份、城市、重点城市模式】</summary>
        public virtual ERegionType RegionType
        {
            get{ return _regiontype; }
            set
            {
                // RegionType, Region and DefaultRegion are assigned one at a time with their own
                // events, so between assignments a listener can see a region that does not yet
                // match its type.
                _isregiontype = true;
                if (value!=_regiontype)
                {
                    _regiontype = value;
                    NotifyPropertyChanged("RegionType");
                }
            }
        }
        ///<summary>地域ID</summary>
        public virtual int Region
        {
            get{ return _region; }
            set
            {
                _isregion = true;
                if (value!=_region)
                {
                    _region = value;
                    NotifyPropertyChanged("Region");
                }
            }
        }
        ///<summary>默认城市编码</summary>
        public virtual int DefaultRegion
        {
            get{ return _defaultregion; }
            set
            {
                _isdefaultregion = true;
                if (value!=_defaultregion)
                {
                    _defaultregion = value;
                    NotifyPropertyChanged("DefaultRegion");
                }
            }
        }
        ///<summary>最低价</summary>
        public virtual double MinBid
        {
            get{ return _minbid; }
            set
            {
                _isminbid = true;
                if (value!=_minbid)
                {
                    _minbid = value;
                    NotifyPropertyChanged("MinBid");
                }
            }
        }
        ///<summary>方式 （二维）</summary>
        public virtual EBiddingWays Ways
        {
            get{ return _ways; }
            set
            {
                _isways = true;
                if (value!=_ways)
                {
                    _ways = value;
                    NotifyPropertyChanged("Ways");
                }
            }
        }
        ///<summary>规则开始日期</summary>
        public virtual DateTime StartDate
        {
            get{ return _startdate; }
            set
            {
                _isstartdate = true;
                // DateTime equality compares ticks only and ignores Kind, so assigning the same
                // moment with a different Kind counts as no change: the field keeps its old Kind
                // and no event is raised. EndDate, CreateTime and UpdateTime behave the same way.
                if (value!=_startdate)
                {
                    _startdate = value;
                    NotifyPropertyChanged("StartDate");
                }
            }
        }
        ///<summary>规则结束日期</summary>
        public virtual DateTime EndDate
        {
            get{ return _enddate; }
            set
            {
                _isenddate = true;
                if (value!=_enddate)
                {
                    _enddate = value;
                    NotifyPropertyChanged("EndDate");
                }
            }
        }
        ///<summary>调度间隔（分钟）</summary>
        public virtual int ScheduleInterval
        {
            get{ return _scheduleinterval; }
            set
            {
                _isscheduleinterval = true;
                // An interval of zero or less is accepted and raises the event like any other
                // change.
                if (value!=_scheduleinterval)
                {
                    _scheduleinterval = value;
                    NotifyPropertyChanged("ScheduleInterval");
                }
            }
        }
        ///<summary>操作小时字符串</summary>
        public virtual string OptHours
        {
            get{ return _opthours; }
            set
            {
                _isopthours = true;
                if (value!=_opthours)
                {
                    _opthours = value;
                    NotifyPropertyChanged("OptHours");
                }
            }
        }
        ///<summary>优先级</summary>
        public virtual EPriority Priority
        {
            get{ return _priority; }
            set
            {
                _ispriority = true;
                if (value!=_priority)
                {
                    _priority = value;
                    NotifyPropertyChanged("Priority");
                }
            }
        }
        ///<summary>策略</summary>
        public virtual EBiddingRulesStrategy Strategy
        {
            get{ return _strategy; }
            set
            {
                _isstrategy = true;
                if (value!=_strategy)
                {
                    _strategy = value;
                    NotifyPropertyChanged("Strategy");
                }
            }
        }
        ///<summary>预估价格相关字段</summary>
        public virtual double RestorePrice
        {
            get{ return _restoreprice; }
            set
            {
                _isrestoreprice = true;
                if (value!=_restoreprice)
                {
                    _restoreprice = value;
                    NotifyPropertyChanged("RestorePrice");
                }
            }
        }
        ///<summary>虚拟竞价相关字段</summary>
        public virtual double VirtualHeight
        {
            get{ return _virtualheight; }
            set
            {
                _isvirtualheight = true;
                if (value!=_virtualheight)
                {
                    _virtualheight = value;
                    NotifyPropertyChanged("VirtualHeight");
                }
            }
        }
        ///<summary>规则类型</summary>
        public virtual EBiddingRulesType Type
        {
            get{ return _type; }
            set
            {
                _istype = true;
                // Type here is this class's rule-type property; inside the class the bare name
                // Type refers to it, not to System.Type.
                if (value!=_type)
                {
                    _type = value;
                    NotifyPropertyChanged("Type");
                }
            }
        }
        ///<summary>任务规则创建时间</summary>
        public virtual DateTime CreateTime
        {
            get{ return _createtime; }
            set
            {
                _iscreatetime = true;
                // A new CreateTime that differs from the old one only in Kind is dropped by the
                // tick-only comparison described for StartDate.
                if (value!=_createtime)
                {
                    _createtime = value;
                    NotifyPropertyChanged("CreateTime");
                }
            }
        }
        ///<summary>任务规则更新时间</summary>
        public virtual DateTime UpdateTime
        {
            get{ return _updatetime; }
            set
            {
                _isupdatetime = true;
                if (value!=_updatetime)
                {
                    _updatetime = value;
                    NotifyPropertyChanged("UpdateTime");
                }
            }
        }
        ///<summary>时段规则</summary>
        public virtual string TimeIntervalRules
        {
            get{ return _timeintervalrules; }
            set
            {
                _istimeintervalrules = true;
                if (value!=_timeintervalrules)
                {
                    _timeintervalrules = value;
                    NotifyPropertyChanged("TimeIntervalRules");
                }
            }
        }
        ///<summary>优化不在时段中的数据</summary>
        public virtual Pro.BidShenma.BidManager.Enum.EOutOfTimeInterval OutOfTimeInterval
        {
            get{ return _outoftimeinterval; }
            set
            {
                _isoutoftimeinterval = true;
                if (value!=_outoftimeinterval)
                {
                    _outoftimeinterval = value;
                    NotifyPropertyChanged("OutOfTimeInterval");
                }
            }
        }
        ///<summary>最低出价类型</summary>
        public virtual EFixedBidType MinBidType
        {
            get{ return _minbidtype; }
            set
            {
                _isminbidtype = true;
                if (value!=_minbidtype)
                {
                    _minbidtype = value;
                    NotifyPropertyChanged("MinBidType");
                }
            }
        }
        /// <summary>
        /// Each Is property reads or writes its flag directly and raises no event, so a caller can
        /// clear every flag and then see which setters run afterwards without notifying listeners.
        /// </summary>
        public bool IsBackupuuid
        {
            get{ return _isbackupuuid; }
            set{ _isbackupuuid = value; }
        }
        public bool IsKeywordID
        {
            get{ return _iskeywordid; }
            set{ _iskeywordid = value; }
        }
        public bool IsKeyword
        {
            get{ return _iskeyword; }
            set{ _iskeyword = value; }
        }
        public bool IsAccountID
        {
            get{ return _isaccountid; }
            set{ _isaccountid = value; }
        }
        public bool IsAccountName
        {
            get{ return _isaccountname; }
            set{ _isaccountname = value; }
        }
        public bool IsPlanID
        {
            get{ return _isplanid; }
            set{ _isplanid = value; }
        }
        public bool IsPlanName
        {
            get{ return _isplanname; }
            set{ _isplanname = value; }
        }
        public bool IsGroupID
        {
            get{ return _isgroupid; }
            set{ _isgroupid = value; }
        }
        public bool IsGroupName
        {
            get{ return _isgroupname; }
            set{ _isgroupname = value; }
        }
        public bool IsDevice
        {
            get{ return _isdevice; }
            set{ _isdevice = value; }
        }
        public bool IsReplaceKeyword
        {
            get{ return _isreplacekeyword; }
            set{ _isreplacekeyword = value; }
        }
        public bool IsBiddingPause
        {
            get{ return _isbiddingpause; }
            set{ _isbiddingpause = value; }
        }
        public bool IsAdRankBegin
        {
            get{ return _isadrankbegin; }
            set{ _isadrankbegin = value; }
        }
        public bool IsAdRankEnd
        {
            get{ return _isadrankend; }
            set{ _isadrankend = value; }
        }
        public bool IsRankType
        {
            get{ return _isranktype; }
            set{ _isranktype = value; }
        }
        public bool IsMaxBid
        {
            get{ return _ismaxbid; }
            set{ _ismaxbid = value; }
        }
        public bool IsMaxBidType
        {
            get{ return _ismaxbidtype; }
            set{ _ismaxbidtype = value; }
        }
        /// <summary>
        /// IsIsEnableEstimate reports whether the IsEnableEstimate setter ran, not the value of
        /// IsEnableEstimate itself.
        /// </summary>
        public bool IsIsEnableEstimate
        {
            get{ return _isisenableestimate; }
            set{ _isisenableestimate = value; }
        }
        public bool IsRegionType
        {
            get{ return _isregiontype; }
            set{ _isregiontype = value; }
        }
        public bool IsRegion
        {
            get{ return _isregion; }
            set{ _isregion = value; }
        }
        public bool IsDefaultRegion
        {
            get{ return _isdefaultregion; }
            set{ _isdefaultregion = value; }
        }
        public bool IsMinBid
        {
            get{ return _isminbid; }
            set{ _isminbid = value; }
        }
        public bool IsWays
        {
            get{ return _isways; }
            set{ _isways = value; }
        }
        public bool IsStartDate
        {
            get{ return _isstartdate; }
            set{ _isstartdate = value; }
        }
        public bool IsEndDate
        {
            get{ return _isenddate; }
            set{ _isenddate = value; }
        }
        public bool IsScheduleInterval
        {
            get{ return _isscheduleinterval; }
            set{ _isscheduleinterval = value; }
        }
        public bool IsOptHours
        {
            get{ return _isopthours; }
            set{ _isopthours = value; }
        }
        public bool IsPriority
        {
            get{ return _ispriority; }
            set{ _ispriority = value; }
        }
        public bool IsStrategy
        {
            get{ return _isstrategy; }
            set{ _isstrategy = value; }
        }
        public bool IsRestorePrice
        {
            get{ return _isrestoreprice; }
            set{ _isrestoreprice = value; }
        }
        public bool IsVirtualHeight
        {
            get{ return _isvirtualheight; }
            set{ _isvirtualheight = value; }
        }
        public bool IsType
        {
            get{ return _istype; }
            set{ _istype = value; }
        }
        public bool IsCreateTime
        {
            get{ return _iscreatetime; }
            set{ _iscreatetime = value; }
        }
        public bool IsUpdateTime
        {
            get{ return _isupdatetime; }
            set{ _isupdatetime = value; }
        }
        public bool IsTimeIntervalRules
        {
            get{ return _istimeintervalrules; }
            set{ _istimeintervalrules = value; }
        }
        public bool IsOutOfTimeInterval
        {
            get{ return _isoutoftimeinterval; }
            set{ _isoutoftimeinterval = value; }
        }
        public bool IsMinBidType
        {
            get{ return _isminbidtype; }
            set{ _isminbidtype = value; }
        }

		/// <summary>备份UUID</summary>
		public void SetBackupuuid(string backupuuid){_backupuuid=backupuuid;}
        /// <summary>关键词ID</summary>
        public void SetKeywordID(long keywordid){_keywordid=keywordid;}
        /// <summary>关键词</summary>
        public void SetKeyword(string keyword){_keyword=keyword;}
        /// <summary>账户ID</summary>
        public void SetAccountID(long accountid){_accountid=accountid;}
        /// <summary>账户名称</summary>
        public void SetAccountName(string accountname){_accountname=accountname;}
        /// <summary>推广计划ID</summary>
        public void SetPlanID(long planid){_planid=planid;}
        /// <summary>推广计划名称</summary>
        public void SetPlanName(string planname){_planname=planname;}
        /// <summary>推广组ID</summary>
        public void SetGroupID(long groupid){_groupid=groupid;}
        /// <summary>推广组名称</summary>
        public void SetGroupName(string groupname){_groupname=groupname;}
        /// <summary>设备类型</summary>
        public void SetDevice(EDeviceType device){_device=device;}
        /// <summary>替换词</summary>
        public void SetReplaceKeyword(string replacekeyword){_replacekeyword=replacekeyword;}
        /// <summary>出价暂停</summary>
        public void SetBiddingPause(EBiddingPause biddingpause){_biddingpause=biddingpause;}
        /// <summary>位置开始</summary>
        public void SetAdRankBegin(int adrankbegin){_adrankbegin=adrankbegin;}
        /// <summary>位置结束</summary>
        public void SetAdRankEnd(int adrankend){_adrankend=adrankend;}
        /// <summary>位置类型</summary>
        public void SetRankType(int ranktype){_ranktype=ranktype;}
        /// <summary>最高价</summary>
        public void SetMaxBid(double maxbid){_maxbid=maxbid;}
        /// <summary>最高出价类型</summary>
        public void SetMaxBidType(EFixedBidType maxbidtype){_maxbidtype=maxbidtype;}
        /// <summary>科学溢价</summary>
        public void SetIsEnableEstimate(int isenableestimate){_isenableestimate=isenableestimate;}
        /// <summary>地域选择【按省份、城市、重点城市模式】</summary>
        public void SetRegionType(ERegionType regiontype){_regiontype=regiontype;}
        /// <summary>地域ID</summary>
        public void SetRegion(int region){_region=region;}
        /// <summary>默认城市编码</summary>
        public void SetDefaultRegion(int defaultregion){_defaultregion=defaultregion;}
        /// <summary>最低价</summary>
        public void SetMinBid(double minbid){_minbid=minbid;}
        /// <summary>方式 （二维）</summary>
        public void SetWays(EBiddingWays ways){_ways=ways;}
        /// <summary>规则开始日期</summary>
        public void SetStartDate(DateTime startdate){_startdate=startdate;}
        /// <summary>规则结束日期</summary>
        public void SetEndDate(DateTime enddate){_enddate=enddate;}
        /// <summary>调度间隔（分钟）</summary>
        public void SetScheduleInterval(int scheduleinterval){_scheduleinterval=scheduleinterval;}
        /// <summary>操作小时字符串</summary>
        public void SetOptHours(string opthours){_opthours=opthours;}
        /// <summary>优先级</summary>
        public void SetPriority(EPriority priority){_priority=priority;}
        /// <summary>策略</summary>
        public void SetStrategy(EBiddingRulesStrategy strategy){_strategy=strategy;}
        /// <summary>预估价格相关字段</summary>
        public void SetRestorePrice(double restoreprice){_restoreprice=restoreprice;}
        /// <summary>虚拟竞价相关字段</summary>
        public void SetVirtualHeight(double virtualheight){_virtualheight=virtualheight;}
        /// <summary>规则类型</summary>
        public void SetType(EBiddingRulesType type){_type=type;}
        /// <summary>任务规则创建时间</summary>
        public void SetCreateTime(DateTime createtime){_createtime=createtime;}
        /// <summary>任务规则更新时间</summary>
        public void SetUpdateTime(DateTime updatetime){_updatetime=updatetime;}
        /// <summary>时段规则</summary>
        public void SetTimeIntervalRules(string timeintervalrules){_timeintervalrules=timeintervalrules;}
        /// <summary>优化不在时段中的数据</summary>
        public void SetOutOfTimeInterval(Pro.BidShenma.BidManager.Enum.EOutOfTimeInterval outoftimeinterval){_outoftimeinterval=outoftimeinterval;}
        /// <summary>最低出价类型</summary>
        public void SetMinBidType(EFixedBidType minbidtype){_minbidtype=minbidtype;}

        /// <summary>
        /// Only the property setters raise this event, so changes made through the Set methods, or
        /// by direct field writes in a subclass, are never reported to listeners.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Protected so that a subclass can raise the event for its own properties in the same way.
        /// </summary>
        protected void NotifyPropertyChanged(string info)
        {
            // With no subscribers the event is null and the call is skipped, so setters on a fresh
            // object notify nobody.
            if (PropertyChanged != null)
            {
                // The sender is this instance and the arguments carry only the property name, not
                // the old or new value; a listener reads the new value back from the property.
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        /// <summary>
        /// ToString reads through the virtual properties, so a subclass that overrides Backupuuid
        /// or KeywordID changes this string and the hash code built from it.
        /// </summary>
        public override string ToString()
        {
            // A null Backupuuid concatenates as empty, so the result is just the KeywordID digits,
            // e.g. null and 42 give "42". This string is the identity used by GetHashCode, so any
            // change here changes hashing.
            return Backupuuid + KeywordID;
        }

        /// <summary>
        /// Different keys can still share a hash. For example, Backupuuid "a1" with KeywordID 23
        /// and Backupuuid "a12" with KeywordID 3 both give "a123", so their hashes match while
        /// Equals still tells them apart.
        /// </summary>
        public override int GetHashCode()
        {
            // The hash is derived from the same key fields Equals compares, which keeps the two consistent
            // for dictionaries and hash sets. Changing Backupuuid or KeywordID after the object is
            // stored in such a collection changes its hash and leaves it unreachable there.
            return this.ToString().GetHashCode();
        }

        /// <summary>
        /// A null argument returns false before GetType is called, so passing null throws nothing.
        /// </summary>
        public override bool Equals(object obj)
        {
            // Equality compares Backupuuid and KeywordID directly, so two records are equal exactly
            // when both key fields match; every other field is ignored. The exact type check means a
            // subclass instance never equals a base instance, even with the same key.
            if (null == obj || typeof(MKRulesBackupDetailBase) != obj.GetType()) return false;
            // String == is ordinal and case-sensitive, so "A" and "a" differ, while two null
            // Backupuuid values compare equal and leave KeywordID to decide.
            return Backupuuid == ((MKRulesBackupDetailBase)obj).Backupuuid && KeywordID == ((MKRulesBackupDetailBase)obj).KeywordID;
        }

		/// <summary>
		/// 获取字段名称
		/// </summary>
		/// <param name="column">字段名</param>
		/// <returns></returns>
		public static string GetColumnString(Pro.BidShenma.Model.BidData.ColumnName.EKRulesBackupDetail column)
		{
			// Each case returns the property name spelled exactly like its enum member. For
			// example, ColumnName.EKRulesBackupDetail.MaxBid gives "MaxBid".
			switch (column)
				   {
						case Pro.BidShenma.Model.BidData.ColumnName.EKRulesBackupDetail.Backupuuid:return "Backupuuid";
						// Backupuuid and KeywordID name the two key properties that Equals
						// compares.
						case Pro.BidShenma.Model.BidData.ColumnName.EKRulesBackupDetail.KeywordID:return "KeywordID";
						case Pro.BidShenma.Model.BidData.ColumnName.EKRulesBackupDetail.Keyword:return "Keyword";
						case Pro.BidShenma.Model.BidData.ColumnName.EKRulesBackupDetail.AccountID:return "AccountID";
						case Pro.BidShenma.Model.BidData.ColumnName.EKRulesBackupDetail.AccountName:return "AccountName";
						case Pro.BidShenma.Model.BidData.ColumnName.EKRulesBackupDetail.PlanID:return "PlanID";
						case Pro.BidShenma.Model.BidData.ColumnName.EKRulesBackupDetail.PlanName:return "PlanName";
						case Pro.BidShenma.Model.BidData.ColumnName.EKRulesBackupDetail.GroupID:return "GroupID";
						case Pro.BidShenma.Model.BidData.ColumnName.EKRulesBackupDetail.GroupName:return "GroupName";
						case Pro.BidShenma.Model.BidData.ColumnName.EKRulesBackupDetail.Device:return "Device";
						case Pro.BidShenma.Model.BidData.ColumnName.EKRulesBackupDetail.ReplaceKeyword:return "ReplaceKeyword";
						case Pro.BidShenma.Model.BidData.ColumnName.EKRulesBackupDetail.BiddingPause:return "BiddingPause";
						case Pro.BidShenma.Model.BidData.ColumnName.EKRulesBackupDetail.AdRankBegin:return "AdRankBegin";
						case Pro.BidShenma.Model.BidData.ColumnName.EKRulesBackupDetail.AdRankEnd:return "AdRankEnd";
						case Pro.BidShenma.Model.BidData.ColumnName.EKRulesBackupDetail.RankType:return "RankType";
						case Pro.BidShenma.Model.BidData.ColumnName.EKRulesBackupDetail.MaxBid:return "MaxBid";
						case Pro.BidShenma.Model.BidData.ColumnName.EKRulesBackupDetail.MaxBidType:return "MaxBidType";
						// IsEnableEstimate maps to the value property's name, not to its flag
						// property IsIsEnableEstimate.
						case Pro.BidShenma.Model.BidData.ColumnName.EKRulesBackupDetail.IsEnableEstimate:return "IsEnableEstimate";
						case Pro.BidShenma.Model.BidData.ColumnName.EKRulesBackupDetail.RegionType:return "RegionType";
						case Pro.BidShenma.Model.BidData.ColumnName.EKRulesBackupDetail.Region:return "Region";
						case Pro.BidShenma.Model.BidData.ColumnName.EKRulesBackupDetail.DefaultRegion:return "DefaultRegion";
						case Pro.BidShenma.Model.BidData.ColumnName.EKRulesBackupDetail.MinBid:return "MinBid";
						case Pro.BidShenma.Model.BidData.ColumnName.EKRulesBackupDetail.Ways:return "Ways";
						case Pro.BidShenma.Model.BidData.ColumnName.EKRulesBackupDetail.StartDate:return "StartDate";
						case Pro.BidShenma.Model.BidData.ColumnName.EKRulesBackupDetail.EndDate:return "EndDate";
						case Pro.BidShenma.Model.BidData.ColumnName.EKRulesBackupDetail.ScheduleInterval:return "ScheduleInterval";
						case Pro.BidShenma.Model.BidData.ColumnName.EKRulesBackupDetail.OptHours:return "OptHours";
						case Pro.BidShenma.Model.BidData.ColumnName.EKRulesBackupDetail.Priority:return "Priority";
						case Pro.BidShenma.Model.BidData.ColumnName.EKRulesBackupDetail.Strategy:return "Strategy";
						case Pro.BidShenma.Model.BidData.ColumnName.EKRulesBackupDetail.RestorePrice:return "RestorePrice";
						case Pro.BidShenma.Model.BidData.ColumnName.EKRulesBackupDetail.VirtualHeight:return "VirtualHeight";
						case Pro.BidShenma.Model.BidData.ColumnName.EKRulesBackupDetail.Type:return "Type";
						case Pro.BidShenma.Model.BidData.ColumnName.EKRulesBackupDetail.CreateTime:return "CreateTime";
						case Pro.BidShenma.Model.BidData.ColumnName.EKRulesBackupDetail.UpdateTime:return "UpdateTime";
						case Pro.BidShenma.Model.BidData.ColumnName.EKRulesBackupDetail.TimeIntervalRules:return "TimeIntervalRules";
						case Pro.BidShenma.Model.BidData.ColumnName.EKRulesBackupDetail.OutOfTimeInterval:return "OutOfTimeInterval";
						case Pro.BidShenma.Model.BidData.ColumnName.EKRulesBackupDetail.MinBidType:return "MinBidType";
						// Any value not listed, such as an int cast to the enum that names no
						// member, throws a plain Exception rather than returning null, so each
						// member added to the enum needs a matching case here.
						default: throw new Exception("无法获取列名");
				   }
		}

        /// <summary>
        /// 克隆
        /// </summary>
        /// <returns></returns>
        public MKRulesBackupDetailBase Copy()
        {
            // Copy creates the base type, so calling it on a subclass instance returns a
            // MKRulesBackupDetailBase without any of the subclass's extra state.
            MKRulesBackupDetailBase item = new MKRulesBackupDetailBase();
            // Assigning through the setters on the new item raises no events, because nothing has
            // subscribed to it yet, but it sets each tracking flag to true whatever the source's
            // flags were.
            item.Backupuuid = Backupuuid;
            // Copying Backupuuid and KeywordID gives the copy the same hash as the source, and it
            // compares equal to a source of exactly this type.
            item.KeywordID = KeywordID;
            // Strings are copied as references, which keeps the copy independent because .NET
            // strings are immutable.
            item.Keyword = Keyword;
            item.AccountID = AccountID;
            item.AccountName = AccountName;
            item.PlanID = PlanID;
            item.PlanName = PlanName;
            item.GroupID = GroupID;
            item.GroupName = GroupName;
            // Enums, numbers and DateTime values are value types, so the copy holds its own values
            // and later changes to either object do not affect the other.
            item.Device = Device;
            item.ReplaceKeyword = ReplaceKeyword;
            item.BiddingPause = BiddingPause;
            item.AdRankBegin = AdRankBegin;
            item.AdRankEnd = AdRankEnd;
            item.RankType = RankType;
            // A NaN MaxBid still copies, because the setter treats NaN as a change.
            item.MaxBid = MaxBid;
            item.MaxBidType = MaxBidType;
            // The copy's flag for IsEnableEstimate is set by this assignment, not taken from
            // IsIsEnableEstimate on the source.
            item.IsEnableEstimate = IsEnableEstimate;
            item.RegionType = RegionType;
            item.Region = Region;
            item.DefaultRegion = DefaultRegion;
            item.MinBid = MinBid;
            item.Ways = Ways;
            // A source date whose ticks equal DateTime.MinValue's is seen as no change by the
            // setter, so the copy keeps its own default value and Kind instead of the source's
            // Kind.
            item.StartDate = StartDate;
            item.EndDate = EndDate;
            item.ScheduleInterval = ScheduleInterval;
            item.OptHours = OptHours;
            item.Priority = Priority;
            item.Strategy = Strategy;
            item.RestorePrice = RestorePrice;
            item.VirtualHeight = VirtualHeight;
            item.Type = Type;
            item.CreateTime = CreateTime;
            item.UpdateTime = UpdateTime;
            item.TimeIntervalRules = TimeIntervalRules;
            item.OutOfTimeInterval = OutOfTimeInterval;
            // MinBidType is the last property assigned; a property added to the class needs its
            // own line here, or the copy keeps that field's default.
            item.MinBidType = MinBidType;
            // The returned object does not carry over the source's PropertyChanged subscribers,
            // and every flag on it reads true.
            return item;
        }
    }
}
