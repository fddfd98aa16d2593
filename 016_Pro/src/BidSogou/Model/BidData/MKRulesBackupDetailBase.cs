using System;
using System.ComponentModel;
using Pro.Bidding.Enum;
using EKRulesBackupDetail = Pro.BidSogou.Model.BidData.ColumnName.EKRulesBackupDetail;

namespace Pro.BidSogou.Model.BidData
{
    /// <summary>
    /// 表 KRulesBackupDetail（出价规则备份明细）的数据实体基类：一个关键词在一份备份里的规则，分时段规则以 JSON 存在 TimeIntervalRules。
    /// Is 标记记录属性是否经过 setter 赋值（DAL 只更新已赋值的列）；Set 方法只写字段。
    /// </summary>
    public class MKRulesBackupDetailBase : INotifyPropertyChanged
    {
        protected string _backupuuid;
        protected long _keywordid;
        protected string _keyword;
        protected long _accountid;
        protected string _accountname;
        protected long _planid;
        protected string _planname;
        protected long _groupid;
        protected string _groupname;
        protected BidEnum.EDeviceType _device;
        protected string _replacekeyword;
        protected BidEnum.EBiddingPause _biddingpause;
        protected int _adrankbegin;
        protected int _adrankend;
        protected int _ranktype;
        protected double _maxbid;
        protected BidEnum.EFixedBidType _maxbidtype;
        protected int _isenableestimate;
        protected BidEnum.ERegionType _regiontype;
        protected int _region;
        protected int _defaultregion;
        protected double _minbid;
        protected BidEnum.EBiddingWays _ways;
        protected DateTime _startdate;
        protected DateTime _enddate;
        protected int _scheduleinterval;
        protected string _opthours;
        protected BidEnum.EPriority _priority;
        protected BidEnum.EBiddingRulesStrategy _strategy;
        protected double _restoreprice;
        protected double _virtualheight;
        protected BidEnum.EBiddingRulesType _type;
        protected DateTime _createtime;
        protected DateTime _updatetime;
        protected string _timeintervalrules;
        protected int _outoftimeinterval;
        protected BidEnum.EFixedBidType _minbidtype;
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

        public virtual string Backupuuid
        {
            get { return _backupuuid; }
            set
            {
                _isbackupuuid = true;
                if (!Equals(value, _backupuuid))
                {
                    _backupuuid = value;
                    NotifyPropertyChanged("Backupuuid");
                }
            }
        }

        public virtual long KeywordID
        {
            get { return _keywordid; }
            set
            {
                _iskeywordid = true;
                if (!Equals(value, _keywordid))
                {
                    _keywordid = value;
                    NotifyPropertyChanged("KeywordID");
                }
            }
        }

        public virtual string Keyword
        {
            get { return _keyword; }
            set
            {
                _iskeyword = true;
                if (!Equals(value, _keyword))
                {
                    _keyword = value;
                    NotifyPropertyChanged("Keyword");
                }
            }
        }

        public virtual long AccountID
        {
            get { return _accountid; }
            set
            {
                _isaccountid = true;
                if (!Equals(value, _accountid))
                {
                    _accountid = value;
                    NotifyPropertyChanged("AccountID");
                }
            }
        }

        public virtual string AccountName
        {
            get { return _accountname; }
            set
            {
                _isaccountname = true;
                if (!Equals(value, _accountname))
                {
                    _accountname = value;
                    NotifyPropertyChanged("AccountName");
                }
            }
        }

        public virtual long PlanID
        {
            get { return _planid; }
            set
            {
                _isplanid = true;
                if (!Equals(value, _planid))
                {
                    _planid = value;
                    NotifyPropertyChanged("PlanID");
                }
            }
        }

        public virtual string PlanName
        {
            get { return _planname; }
            set
            {
                _isplanname = true;
                if (!Equals(value, _planname))
                {
                    _planname = value;
                    NotifyPropertyChanged("PlanName");
                }
            }
        }

        public virtual long GroupID
        {
            get { return _groupid; }
            set
            {
                _isgroupid = true;
                if (!Equals(value, _groupid))
                {
                    _groupid = value;
                    NotifyPropertyChanged("GroupID");
                }
            }
        }

        public virtual string GroupName
        {
            get { return _groupname; }
            set
            {
                _isgroupname = true;
                if (!Equals(value, _groupname))
                {
                    _groupname = value;
                    NotifyPropertyChanged("GroupName");
                }
            }
        }

        public virtual BidEnum.EDeviceType Device
        {
            get { return _device; }
            set
            {
                _isdevice = true;
                if (!Equals(value, _device))
                {
                    _device = value;
                    NotifyPropertyChanged("Device");
                }
            }
        }

        public virtual string ReplaceKeyword
        {
            get { return _replacekeyword; }
            set
            {
                _isreplacekeyword = true;
                if (!Equals(value, _replacekeyword))
                {
                    _replacekeyword = value;
                    NotifyPropertyChanged("ReplaceKeyword");
                }
            }
        }

        public virtual BidEnum.EBiddingPause BiddingPause
        {
            get { return _biddingpause; }
            set
            {
                _isbiddingpause = true;
                if (!Equals(value, _biddingpause))
                {
                    _biddingpause = value;
                    NotifyPropertyChanged("BiddingPause");
                }
            }
        }

        public virtual int AdRankBegin
        {
            get { return _adrankbegin; }
            set
            {
                _isadrankbegin = true;
                if (!Equals(value, _adrankbegin))
                {
                    _adrankbegin = value;
                    NotifyPropertyChanged("AdRankBegin");
                }
            }
        }

        public virtual int AdRankEnd
        {
            get { return _adrankend; }
            set
            {
                _isadrankend = true;
                if (!Equals(value, _adrankend))
                {
                    _adrankend = value;
                    NotifyPropertyChanged("AdRankEnd");
                }
            }
        }

        public virtual int RankType
        {
            get { return _ranktype; }
            set
            {
                _isranktype = true;
                if (!Equals(value, _ranktype))
                {
                    _ranktype = value;
                    NotifyPropertyChanged("RankType");
                }
            }
        }

        public virtual double MaxBid
        {
            get { return _maxbid; }
            set
            {
                _ismaxbid = true;
                if (!Equals(value, _maxbid))
                {
                    _maxbid = value;
                    NotifyPropertyChanged("MaxBid");
                }
            }
        }

        public virtual BidEnum.EFixedBidType MaxBidType
        {
            get { return _maxbidtype; }
            set
            {
                _ismaxbidtype = true;
                if (!Equals(value, _maxbidtype))
                {
                    _maxbidtype = value;
                    NotifyPropertyChanged("MaxBidType");
                }
            }
        }

        public virtual int IsEnableEstimate
        {
            get { return _isenableestimate; }
            set
            {
                _isisenableestimate = true;
                if (!Equals(value, _isenableestimate))
                {
                    _isenableestimate = value;
                    NotifyPropertyChanged("IsEnableEstimate");
                }
            }
        }

        public virtual BidEnum.ERegionType RegionType
        {
            get { return _regiontype; }
            set
            {
                _isregiontype = true;
                if (!Equals(value, _regiontype))
                {
                    _regiontype = value;
                    NotifyPropertyChanged("RegionType");
                }
            }
        }

        public virtual int Region
        {
            get { return _region; }
            set
            {
                _isregion = true;
                if (!Equals(value, _region))
                {
                    _region = value;
                    NotifyPropertyChanged("Region");
                }
            }
        }

        public virtual int DefaultRegion
        {
            get { return _defaultregion; }
            set
            {
                _isdefaultregion = true;
                if (!Equals(value, _defaultregion))
                {
                    _defaultregion = value;
                    NotifyPropertyChanged("DefaultRegion");
                }
            }
        }

        public virtual double MinBid
        {
            get { return _minbid; }
            set
            {
                _isminbid = true;
                if (!Equals(value, _minbid))
                {
                    _minbid = value;
                    NotifyPropertyChanged("MinBid");
                }
            }
        }

        public virtual BidEnum.EBiddingWays Ways
        {
            get { return _ways; }
            set
            {
                _isways = true;
                if (!Equals(value, _ways))
                {
                    _ways = value;
                    NotifyPropertyChanged("Ways");
                }
            }
        }

        public virtual DateTime StartDate
        {
            get { return _startdate; }
            set
            {
                _isstartdate = true;
                if (!Equals(value, _startdate))
                {
                    _startdate = value;
                    NotifyPropertyChanged("StartDate");
                }
            }
        }

        public virtual DateTime EndDate
        {
            get { return _enddate; }
            set
            {
                _isenddate = true;
                if (!Equals(value, _enddate))
                {
                    _enddate = value;
                    NotifyPropertyChanged("EndDate");
                }
            }
        }

        public virtual int ScheduleInterval
        {
            get { return _scheduleinterval; }
            set
            {
                _isscheduleinterval = true;
                if (!Equals(value, _scheduleinterval))
                {
                    _scheduleinterval = value;
                    NotifyPropertyChanged("ScheduleInterval");
                }
            }
        }

        public virtual string OptHours
        {
            get { return _opthours; }
            set
            {
                _isopthours = true;
                if (!Equals(value, _opthours))
                {
                    _opthours = value;
                    NotifyPropertyChanged("OptHours");
                }
            }
        }

        public virtual BidEnum.EPriority Priority
        {
            get { return _priority; }
            set
            {
                _ispriority = true;
                if (!Equals(value, _priority))
                {
                    _priority = value;
                    NotifyPropertyChanged("Priority");
                }
            }
        }

        public virtual BidEnum.EBiddingRulesStrategy Strategy
        {
            get { return _strategy; }
            set
            {
                _isstrategy = true;
                if (!Equals(value, _strategy))
                {
                    _strategy = value;
                    NotifyPropertyChanged("Strategy");
                }
            }
        }

        public virtual double RestorePrice
        {
            get { return _restoreprice; }
            set
            {
                _isrestoreprice = true;
                if (!Equals(value, _restoreprice))
                {
                    _restoreprice = value;
                    NotifyPropertyChanged("RestorePrice");
                }
            }
        }

        public virtual double VirtualHeight
        {
            get { return _virtualheight; }
            set
            {
                _isvirtualheight = true;
                if (!Equals(value, _virtualheight))
                {
                    _virtualheight = value;
                    NotifyPropertyChanged("VirtualHeight");
                }
            }
        }

        public virtual BidEnum.EBiddingRulesType Type
        {
            get { return _type; }
            set
            {
                _istype = true;
                if (!Equals(value, _type))
                {
                    _type = value;
                    NotifyPropertyChanged("Type");
                }
            }
        }

        public virtual DateTime CreateTime
        {
            get { return _createtime; }
            set
            {
                _iscreatetime = true;
                if (!Equals(value, _createtime))
                {
                    _createtime = value;
                    NotifyPropertyChanged("CreateTime");
                }
            }
        }

        public virtual DateTime UpdateTime
        {
            get { return _updatetime; }
            set
            {
                _isupdatetime = true;
                if (!Equals(value, _updatetime))
                {
                    _updatetime = value;
                    NotifyPropertyChanged("UpdateTime");
                }
            }
        }

        public virtual string TimeIntervalRules
        {
            get { return _timeintervalrules; }
            set
            {
                _istimeintervalrules = true;
                if (!Equals(value, _timeintervalrules))
                {
                    _timeintervalrules = value;
                    NotifyPropertyChanged("TimeIntervalRules");
                }
            }
        }

        public virtual int OutOfTimeInterval
        {
            get { return _outoftimeinterval; }
            set
            {
                _isoutoftimeinterval = true;
                if (!Equals(value, _outoftimeinterval))
                {
                    _outoftimeinterval = value;
                    NotifyPropertyChanged("OutOfTimeInterval");
                }
            }
        }

        public virtual BidEnum.EFixedBidType MinBidType
        {
            get { return _minbidtype; }
            set
            {
                _isminbidtype = true;
                if (!Equals(value, _minbidtype))
                {
                    _minbidtype = value;
                    NotifyPropertyChanged("MinBidType");
                }
            }
        }

        public bool IsBackupuuid { get { return _isbackupuuid; } set { _isbackupuuid = value; } }
        public bool IsKeywordID { get { return _iskeywordid; } set { _iskeywordid = value; } }
        public bool IsKeyword { get { return _iskeyword; } set { _iskeyword = value; } }
        public bool IsAccountID { get { return _isaccountid; } set { _isaccountid = value; } }
        public bool IsAccountName { get { return _isaccountname; } set { _isaccountname = value; } }
        public bool IsPlanID { get { return _isplanid; } set { _isplanid = value; } }
        public bool IsPlanName { get { return _isplanname; } set { _isplanname = value; } }
        public bool IsGroupID { get { return _isgroupid; } set { _isgroupid = value; } }
        public bool IsGroupName { get { return _isgroupname; } set { _isgroupname = value; } }
        public bool IsDevice { get { return _isdevice; } set { _isdevice = value; } }
        public bool IsReplaceKeyword { get { return _isreplacekeyword; } set { _isreplacekeyword = value; } }
        public bool IsBiddingPause { get { return _isbiddingpause; } set { _isbiddingpause = value; } }
        public bool IsAdRankBegin { get { return _isadrankbegin; } set { _isadrankbegin = value; } }
        public bool IsAdRankEnd { get { return _isadrankend; } set { _isadrankend = value; } }
        public bool IsRankType { get { return _isranktype; } set { _isranktype = value; } }
        public bool IsMaxBid { get { return _ismaxbid; } set { _ismaxbid = value; } }
        public bool IsMaxBidType { get { return _ismaxbidtype; } set { _ismaxbidtype = value; } }
        public bool IsIsEnableEstimate { get { return _isisenableestimate; } set { _isisenableestimate = value; } }
        public bool IsRegionType { get { return _isregiontype; } set { _isregiontype = value; } }
        public bool IsRegion { get { return _isregion; } set { _isregion = value; } }
        public bool IsDefaultRegion { get { return _isdefaultregion; } set { _isdefaultregion = value; } }
        public bool IsMinBid { get { return _isminbid; } set { _isminbid = value; } }
        public bool IsWays { get { return _isways; } set { _isways = value; } }
        public bool IsStartDate { get { return _isstartdate; } set { _isstartdate = value; } }
        public bool IsEndDate { get { return _isenddate; } set { _isenddate = value; } }
        public bool IsScheduleInterval { get { return _isscheduleinterval; } set { _isscheduleinterval = value; } }
        public bool IsOptHours { get { return _isopthours; } set { _isopthours = value; } }
        public bool IsPriority { get { return _ispriority; } set { _ispriority = value; } }
        public bool IsStrategy { get { return _isstrategy; } set { _isstrategy = value; } }
        public bool IsRestorePrice { get { return _isrestoreprice; } set { _isrestoreprice = value; } }
        public bool IsVirtualHeight { get { return _isvirtualheight; } set { _isvirtualheight = value; } }
        public bool IsType { get { return _istype; } set { _istype = value; } }
        public bool IsCreateTime { get { return _iscreatetime; } set { _iscreatetime = value; } }
        public bool IsUpdateTime { get { return _isupdatetime; } set { _isupdatetime = value; } }
        public bool IsTimeIntervalRules { get { return _istimeintervalrules; } set { _istimeintervalrules = value; } }
        public bool IsOutOfTimeInterval { get { return _isoutoftimeinterval; } set { _isoutoftimeinterval = value; } }
        public bool IsMinBidType { get { return _isminbidtype; } set { _isminbidtype = value; } }

        public void SetBackupuuid(string backupuuid) { _backupuuid = backupuuid; }
        public void SetKeywordID(long keywordid) { _keywordid = keywordid; }
        public void SetKeyword(string keyword) { _keyword = keyword; }
        public void SetAccountID(long accountid) { _accountid = accountid; }
        public void SetAccountName(string accountname) { _accountname = accountname; }
        public void SetPlanID(long planid) { _planid = planid; }
        public void SetPlanName(string planname) { _planname = planname; }
        public void SetGroupID(long groupid) { _groupid = groupid; }
        public void SetGroupName(string groupname) { _groupname = groupname; }
        public void SetDevice(BidEnum.EDeviceType device) { _device = device; }
        public void SetReplaceKeyword(string replacekeyword) { _replacekeyword = replacekeyword; }
        public void SetBiddingPause(BidEnum.EBiddingPause biddingpause) { _biddingpause = biddingpause; }
        public void SetAdRankBegin(int adrankbegin) { _adrankbegin = adrankbegin; }
        public void SetAdRankEnd(int adrankend) { _adrankend = adrankend; }
        public void SetRankType(int ranktype) { _ranktype = ranktype; }
        public void SetMaxBid(double maxbid) { _maxbid = maxbid; }
        public void SetMaxBidType(BidEnum.EFixedBidType maxbidtype) { _maxbidtype = maxbidtype; }
        public void SetIsEnableEstimate(int isenableestimate) { _isenableestimate = isenableestimate; }
        public void SetRegionType(BidEnum.ERegionType regiontype) { _regiontype = regiontype; }
        public void SetRegion(int region) { _region = region; }
        public void SetDefaultRegion(int defaultregion) { _defaultregion = defaultregion; }
        public void SetMinBid(double minbid) { _minbid = minbid; }
        public void SetWays(BidEnum.EBiddingWays ways) { _ways = ways; }
        public void SetStartDate(DateTime startdate) { _startdate = startdate; }
        public void SetEndDate(DateTime enddate) { _enddate = enddate; }
        public void SetScheduleInterval(int scheduleinterval) { _scheduleinterval = scheduleinterval; }
        public void SetOptHours(string opthours) { _opthours = opthours; }
        public void SetPriority(BidEnum.EPriority priority) { _priority = priority; }
        public void SetStrategy(BidEnum.EBiddingRulesStrategy strategy) { _strategy = strategy; }
        public void SetRestorePrice(double restoreprice) { _restoreprice = restoreprice; }
        public void SetVirtualHeight(double virtualheight) { _virtualheight = virtualheight; }
        public void SetType(BidEnum.EBiddingRulesType type) { _type = type; }
        public void SetCreateTime(DateTime createtime) { _createtime = createtime; }
        public void SetUpdateTime(DateTime updatetime) { _updatetime = updatetime; }
        public void SetTimeIntervalRules(string timeintervalrules) { _timeintervalrules = timeintervalrules; }
        public void SetOutOfTimeInterval(int outoftimeinterval) { _outoftimeinterval = outoftimeinterval; }
        public void SetMinBidType(BidEnum.EFixedBidType minbidtype) { _minbidtype = minbidtype; }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void NotifyPropertyChanged(string info)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(info));
        }

        /// <summary>
        /// 列名与枚举成员名相同。
        /// </summary>
        public static string GetColumnString(EKRulesBackupDetail column)
        {
            return column.ToString();
        }

    }
}
