using System;
using System.ComponentModel;
using Pro.BidShenma.BidManager.Enum;
using Pro.Bidding.Enum;

namespace Pro.BidShenma.Model.BidData
{
    /// <summary>
    /// 关键词竞价规则. Each property carries an "Is" flag that records whether it was assigned, so an update writes
    /// only the assigned columns; the Set methods fill a field from the database without raising the flag.
    /// </summary>
    public class MBidKeywordRulesBase : INotifyPropertyChanged
    {
        public const string TableName = "BidKeywordRules";

        protected long _keywordid;
        protected bool _iskeywordid;
        protected BidEnum.EDeviceType _device;
        protected bool _isdevice;
        protected BidEnum.ERegionType _regiontype;
        protected bool _isregiontype;
        protected int _region;
        protected bool _isregion;
        protected int _defaultregion;
        protected bool _isdefaultregion;
        protected BidEnum.EBiddingWays _ways;
        protected bool _isways;
        protected int _step;
        protected bool _isstep;
        protected double _bidstepsize;
        protected bool _isbidstepsize;
        protected BidEnum.EBiddingRulesType _type;
        protected bool _istype;
        protected BidEnum.EPriority _priority;
        protected bool _ispriority;
        protected double _minbid;
        protected bool _isminbid;
        protected double _maxbid;
        protected bool _ismaxbid;
        protected int _adrankbegin;
        protected bool _isadrankbegin;
        protected int _adrankend;
        protected bool _isadrankend;
        protected int _ranktype;
        protected bool _isranktype;
        protected string _rivalurl;
        protected bool _isrivalurl;
        protected int _rivaltype;
        protected bool _isrivaltype;
        protected int _scheduleinterval;
        protected bool _isscheduleinterval;
        protected BidEnum.EBiddingRulesStrategy _strategy;
        protected bool _isstrategy;
        protected BidEnum.EFixedBidType _maxbidtype;
        protected bool _ismaxbidtype;
        protected double _maxbidpcprice;
        protected bool _ismaxbidpcprice;
        protected double _restoreprice;
        protected bool _isrestoreprice;
        protected int _keywordlevel;
        protected bool _iskeywordlevel;
        protected double _virtualheight;
        protected bool _isvirtualheight;
        protected BidEnum.EVirtualType _virtualheighttype;
        protected bool _isvirtualheighttype;
        protected BidEnum.EBiddingPause _biddingpause;
        protected bool _isbiddingpause;
        protected BidEnum.ECompleteStatus _completestatus;
        protected bool _iscompletestatus;
        protected BidEnum.EBiddingStatus _biddingstatus;
        protected bool _isbiddingstatus;
        protected int _orgpostion;
        protected bool _isorgpostion;
        protected int _orgrank;
        protected bool _isorgrank;
        protected BidEnum.EPostionType _currentpostion;
        protected bool _iscurrentpostion;
        protected int _currentrank;
        protected bool _iscurrentrank;
        protected BidEnum.EPostionType _orgmobilepostion;
        protected bool _isorgmobilepostion;
        protected double _maxbidmbprice;
        protected bool _ismaxbidmbprice;
        protected int _orgmobilerank;
        protected bool _isorgmobilerank;
        protected BidEnum.EPostionType _currentmobilepostion;
        protected bool _iscurrentmobilepostion;
        protected int _currentmobilerank;
        protected bool _iscurrentmobilerank;
        protected string _preadurl;
        protected bool _ispreadurl;
        protected string _lastadurl;
        protected bool _islastadurl;
        protected string _bidurl;
        protected bool _isbidurl;
        protected int _postionchange;
        protected bool _ispostionchange;
        protected string _pcsnapshotpath;
        protected bool _ispcsnapshotpath;
        protected string _mbsnapshotpath;
        protected bool _ismbsnapshotpath;
        protected string _seodomains;
        protected bool _isseodomains;
        protected int _seoposition;
        protected bool _isseoposition;
        protected int _seostrategy;
        protected bool _isseostrategy;
        protected DateTime _startdate;
        protected bool _isstartdate;
        protected DateTime _enddate;
        protected bool _isenddate;
        protected string _opthours;
        protected bool _isopthours;
        protected int _isenableestimate;
        protected bool _isisenableestimate;
        protected string _replacekeyword;
        protected bool _isreplacekeyword;
        protected string _ruledescript;
        protected bool _isruledescript;
        protected long _repeattag;
        protected bool _isrepeattag;
        protected string _folderuuid;
        protected bool _isfolderuuid;
        protected string _finishtaskuuid;
        protected bool _isfinishtaskuuid;
        protected DateTime _finishdate;
        protected bool _isfinishdate;
        protected string _dbindex;
        protected bool _isdbindex;
        protected string _firstadurl;
        protected bool _isfirstadurl;
        protected string _secadurl;
        protected bool _issecadurl;
        protected string _thdadurl;
        protected bool _isthdadurl;
        protected string _fouradurl;
        protected bool _isfouradurl;
        protected string _fifadurl;
        protected bool _isfifadurl;
        protected string _otheradurl;
        protected bool _isotheradurl;
        protected DateTime _createtime;
        protected bool _iscreatetime;
        protected DateTime _updatetime;
        protected bool _isupdatetime;
        protected long _tabs;
        protected bool _istabs;
        protected int _tabnum;
        protected bool _istabnum;
        protected EOutOfTimeInterval _outoftimeinterval;
        protected bool _isoutoftimeinterval;
        protected ERuleMode _rulemode;
        protected bool _isrulemode;
        protected BidEnum.EFixedBidType _minbidtype;
        protected bool _isminbidtype;

        public virtual long KeyWordID
        {
            get { return _keywordid; }
            set { _iskeywordid = true; if (!Equals(value, _keywordid)) { _keywordid = value; NotifyPropertyChanged("KeyWordID"); } }
        }
        public virtual BidEnum.EDeviceType Device
        {
            get { return _device; }
            set { _isdevice = true; if (!Equals(value, _device)) { _device = value; NotifyPropertyChanged("Device"); } }
        }
        public virtual BidEnum.ERegionType RegionType
        {
            get { return _regiontype; }
            set { _isregiontype = true; if (!Equals(value, _regiontype)) { _regiontype = value; NotifyPropertyChanged("RegionType"); } }
        }
        public virtual int Region
        {
            get { return _region; }
            set { _isregion = true; if (!Equals(value, _region)) { _region = value; NotifyPropertyChanged("Region"); } }
        }
        public virtual int DefaultRegion
        {
            get { return _defaultregion; }
            set { _isdefaultregion = true; if (!Equals(value, _defaultregion)) { _defaultregion = value; NotifyPropertyChanged("DefaultRegion"); } }
        }
        public virtual BidEnum.EBiddingWays Ways
        {
            get { return _ways; }
            set { _isways = true; if (!Equals(value, _ways)) { _ways = value; NotifyPropertyChanged("Ways"); } }
        }
        public virtual int Step
        {
            get { return _step; }
            set { _isstep = true; if (!Equals(value, _step)) { _step = value; NotifyPropertyChanged("Step"); } }
        }
        public virtual double BidStepSize
        {
            get { return _bidstepsize; }
            set { _isbidstepsize = true; if (!Equals(value, _bidstepsize)) { _bidstepsize = value; NotifyPropertyChanged("BidStepSize"); } }
        }
        public virtual BidEnum.EBiddingRulesType Type
        {
            get { return _type; }
            set { _istype = true; if (!Equals(value, _type)) { _type = value; NotifyPropertyChanged("Type"); } }
        }
        public virtual BidEnum.EPriority Priority
        {
            get { return _priority; }
            set { _ispriority = true; if (!Equals(value, _priority)) { _priority = value; NotifyPropertyChanged("Priority"); } }
        }
        public virtual double MinBid
        {
            get { return _minbid; }
            set { _isminbid = true; if (!Equals(value, _minbid)) { _minbid = value; NotifyPropertyChanged("MinBid"); } }
        }
        public virtual double MaxBid
        {
            get { return _maxbid; }
            set { _ismaxbid = true; if (!Equals(value, _maxbid)) { _maxbid = value; NotifyPropertyChanged("MaxBid"); } }
        }
        public virtual int AdRankBegin
        {
            get { return _adrankbegin; }
            set { _isadrankbegin = true; if (!Equals(value, _adrankbegin)) { _adrankbegin = value; NotifyPropertyChanged("AdRankBegin"); } }
        }
        public virtual int AdRankEnd
        {
            get { return _adrankend; }
            set { _isadrankend = true; if (!Equals(value, _adrankend)) { _adrankend = value; NotifyPropertyChanged("AdRankEnd"); } }
        }
        public virtual int RankType
        {
            get { return _ranktype; }
            set { _isranktype = true; if (!Equals(value, _ranktype)) { _ranktype = value; NotifyPropertyChanged("RankType"); } }
        }
        public virtual string RivalUrl
        {
            get { return _rivalurl; }
            set { _isrivalurl = true; if (!Equals(value, _rivalurl)) { _rivalurl = value; NotifyPropertyChanged("RivalUrl"); } }
        }
        public virtual int RivalType
        {
            get { return _rivaltype; }
            set { _isrivaltype = true; if (!Equals(value, _rivaltype)) { _rivaltype = value; NotifyPropertyChanged("RivalType"); } }
        }
        public virtual int ScheduleInterval
        {
            get { return _scheduleinterval; }
            set { _isscheduleinterval = true; if (!Equals(value, _scheduleinterval)) { _scheduleinterval = value; NotifyPropertyChanged("ScheduleInterval"); } }
        }
        public virtual BidEnum.EBiddingRulesStrategy Strategy
        {
            get { return _strategy; }
            set { _isstrategy = true; if (!Equals(value, _strategy)) { _strategy = value; NotifyPropertyChanged("Strategy"); } }
        }
        public virtual BidEnum.EFixedBidType MaxBidType
        {
            get { return _maxbidtype; }
            set { _ismaxbidtype = true; if (!Equals(value, _maxbidtype)) { _maxbidtype = value; NotifyPropertyChanged("MaxBidType"); } }
        }
        public virtual double MaxBidPCPrice
        {
            get { return _maxbidpcprice; }
            set { _ismaxbidpcprice = true; if (!Equals(value, _maxbidpcprice)) { _maxbidpcprice = value; NotifyPropertyChanged("MaxBidPCPrice"); } }
        }
        public virtual double RestorePrice
        {
            get { return _restoreprice; }
            set { _isrestoreprice = true; if (!Equals(value, _restoreprice)) { _restoreprice = value; NotifyPropertyChanged("RestorePrice"); } }
        }
        public virtual int KeywordLevel
        {
            get { return _keywordlevel; }
            set { _iskeywordlevel = true; if (!Equals(value, _keywordlevel)) { _keywordlevel = value; NotifyPropertyChanged("KeywordLevel"); } }
        }
        public virtual double VirtualHeight
        {
            get { return _virtualheight; }
            set { _isvirtualheight = true; if (!Equals(value, _virtualheight)) { _virtualheight = value; NotifyPropertyChanged("VirtualHeight"); } }
        }
        public virtual BidEnum.EVirtualType VirtualHeightType
        {
            get { return _virtualheighttype; }
            set { _isvirtualheighttype = true; if (!Equals(value, _virtualheighttype)) { _virtualheighttype = value; NotifyPropertyChanged("VirtualHeightType"); } }
        }
        public virtual BidEnum.EBiddingPause BiddingPause
        {
            get { return _biddingpause; }
            set { _isbiddingpause = true; if (!Equals(value, _biddingpause)) { _biddingpause = value; NotifyPropertyChanged("BiddingPause"); } }
        }
        public virtual BidEnum.ECompleteStatus CompleteStatus
        {
            get { return _completestatus; }
            set { _iscompletestatus = true; if (!Equals(value, _completestatus)) { _completestatus = value; NotifyPropertyChanged("CompleteStatus"); } }
        }
        public virtual BidEnum.EBiddingStatus BiddingStatus
        {
            get { return _biddingstatus; }
            set { _isbiddingstatus = true; if (!Equals(value, _biddingstatus)) { _biddingstatus = value; NotifyPropertyChanged("BiddingStatus"); } }
        }
        public virtual int OrgPostion
        {
            get { return _orgpostion; }
            set { _isorgpostion = true; if (!Equals(value, _orgpostion)) { _orgpostion = value; NotifyPropertyChanged("OrgPostion"); } }
        }
        public virtual int OrgRank
        {
            get { return _orgrank; }
            set { _isorgrank = true; if (!Equals(value, _orgrank)) { _orgrank = value; NotifyPropertyChanged("OrgRank"); } }
        }
        public virtual BidEnum.EPostionType CurrentPostion
        {
            get { return _currentpostion; }
            set { _iscurrentpostion = true; if (!Equals(value, _currentpostion)) { _currentpostion = value; NotifyPropertyChanged("CurrentPostion"); } }
        }
        public virtual int CurrentRank
        {
            get { return _currentrank; }
            set { _iscurrentrank = true; if (!Equals(value, _currentrank)) { _currentrank = value; NotifyPropertyChanged("CurrentRank"); } }
        }
        public virtual BidEnum.EPostionType OrgMobilePostion
        {
            get { return _orgmobilepostion; }
            set { _isorgmobilepostion = true; if (!Equals(value, _orgmobilepostion)) { _orgmobilepostion = value; NotifyPropertyChanged("OrgMobilePostion"); } }
        }
        public virtual double MaxBidMBPrice
        {
            get { return _maxbidmbprice; }
            set { _ismaxbidmbprice = true; if (!Equals(value, _maxbidmbprice)) { _maxbidmbprice = value; NotifyPropertyChanged("MaxBidMBPrice"); } }
        }
        public virtual int OrgMobileRank
        {
            get { return _orgmobilerank; }
            set { _isorgmobilerank = true; if (!Equals(value, _orgmobilerank)) { _orgmobilerank = value; NotifyPropertyChanged("OrgMobileRank"); } }
        }
        public virtual BidEnum.EPostionType CurrentMobilePostion
        {
            get { return _currentmobilepostion; }
            set { _iscurrentmobilepostion = true; if (!Equals(value, _currentmobilepostion)) { _currentmobilepostion = value; NotifyPropertyChanged("CurrentMobilePostion"); } }
        }
        public virtual int CurrentMobileRank
        {
            get { return _currentmobilerank; }
            set { _iscurrentmobilerank = true; if (!Equals(value, _currentmobilerank)) { _currentmobilerank = value; NotifyPropertyChanged("CurrentMobileRank"); } }
        }
        public virtual string PreAdUrl
        {
            get { return _preadurl; }
            set { _ispreadurl = true; if (!Equals(value, _preadurl)) { _preadurl = value; NotifyPropertyChanged("PreAdUrl"); } }
        }
        public virtual string LastAdUrl
        {
            get { return _lastadurl; }
            set { _islastadurl = true; if (!Equals(value, _lastadurl)) { _lastadurl = value; NotifyPropertyChanged("LastAdUrl"); } }
        }
        public virtual string BidUrl
        {
            get { return _bidurl; }
            set { _isbidurl = true; if (!Equals(value, _bidurl)) { _bidurl = value; NotifyPropertyChanged("BidUrl"); } }
        }
        public virtual int PostionChange
        {
            get { return _postionchange; }
            set { _ispostionchange = true; if (!Equals(value, _postionchange)) { _postionchange = value; NotifyPropertyChanged("PostionChange"); } }
        }
        public virtual string PCSnapShotPath
        {
            get { return _pcsnapshotpath; }
            set { _ispcsnapshotpath = true; if (!Equals(value, _pcsnapshotpath)) { _pcsnapshotpath = value; NotifyPropertyChanged("PCSnapShotPath"); } }
        }
        public virtual string MBSnapShotPath
        {
            get { return _mbsnapshotpath; }
            set { _ismbsnapshotpath = true; if (!Equals(value, _mbsnapshotpath)) { _mbsnapshotpath = value; NotifyPropertyChanged("MBSnapShotPath"); } }
        }
        public virtual string SeoDomains
        {
            get { return _seodomains; }
            set { _isseodomains = true; if (!Equals(value, _seodomains)) { _seodomains = value; NotifyPropertyChanged("SeoDomains"); } }
        }
        public virtual int SeoPosition
        {
            get { return _seoposition; }
            set { _isseoposition = true; if (!Equals(value, _seoposition)) { _seoposition = value; NotifyPropertyChanged("SeoPosition"); } }
        }
        public virtual int SeoStrategy
        {
            get { return _seostrategy; }
            set { _isseostrategy = true; if (!Equals(value, _seostrategy)) { _seostrategy = value; NotifyPropertyChanged("SeoStrategy"); } }
        }
        public virtual DateTime StartDate
        {
            get { return _startdate; }
            set { _isstartdate = true; if (!Equals(value, _startdate)) { _startdate = value; NotifyPropertyChanged("StartDate"); } }
        }
        public virtual DateTime EndDate
        {
            get { return _enddate; }
            set { _isenddate = true; if (!Equals(value, _enddate)) { _enddate = value; NotifyPropertyChanged("EndDate"); } }
        }
        public virtual string OptHours
        {
            get { return _opthours; }
            set { _isopthours = true; if (!Equals(value, _opthours)) { _opthours = value; NotifyPropertyChanged("OptHours"); } }
        }
        public virtual int IsEnableEstimate
        {
            get { return _isenableestimate; }
            set { _isisenableestimate = true; if (!Equals(value, _isenableestimate)) { _isenableestimate = value; NotifyPropertyChanged("IsEnableEstimate"); } }
        }
        public virtual string ReplaceKeyword
        {
            get { return _replacekeyword; }
            set { _isreplacekeyword = true; if (!Equals(value, _replacekeyword)) { _replacekeyword = value; NotifyPropertyChanged("ReplaceKeyword"); } }
        }
        public virtual string RuleDescript
        {
            get { return _ruledescript; }
            set { _isruledescript = true; if (!Equals(value, _ruledescript)) { _ruledescript = value; NotifyPropertyChanged("RuleDescript"); } }
        }
        public virtual long RepeatTag
        {
            get { return _repeattag; }
            set { _isrepeattag = true; if (!Equals(value, _repeattag)) { _repeattag = value; NotifyPropertyChanged("RepeatTag"); } }
        }
        public virtual string Folderuuid
        {
            get { return _folderuuid; }
            set { _isfolderuuid = true; if (!Equals(value, _folderuuid)) { _folderuuid = value; NotifyPropertyChanged("Folderuuid"); } }
        }
        public virtual string FinishTaskuuid
        {
            get { return _finishtaskuuid; }
            set { _isfinishtaskuuid = true; if (!Equals(value, _finishtaskuuid)) { _finishtaskuuid = value; NotifyPropertyChanged("FinishTaskuuid"); } }
        }
        public virtual DateTime FinishDate
        {
            get { return _finishdate; }
            set { _isfinishdate = true; if (!Equals(value, _finishdate)) { _finishdate = value; NotifyPropertyChanged("FinishDate"); } }
        }
        public virtual string DBIndex
        {
            get { return _dbindex; }
            set { _isdbindex = true; if (!Equals(value, _dbindex)) { _dbindex = value; NotifyPropertyChanged("DBIndex"); } }
        }
        public virtual string FirstAdUrl
        {
            get { return _firstadurl; }
            set { _isfirstadurl = true; if (!Equals(value, _firstadurl)) { _firstadurl = value; NotifyPropertyChanged("FirstAdUrl"); } }
        }
        public virtual string SecAdUrl
        {
            get { return _secadurl; }
            set { _issecadurl = true; if (!Equals(value, _secadurl)) { _secadurl = value; NotifyPropertyChanged("SecAdUrl"); } }
        }
        public virtual string ThdAdUrl
        {
            get { return _thdadurl; }
            set { _isthdadurl = true; if (!Equals(value, _thdadurl)) { _thdadurl = value; NotifyPropertyChanged("ThdAdUrl"); } }
        }
        public virtual string FourAdUrl
        {
            get { return _fouradurl; }
            set { _isfouradurl = true; if (!Equals(value, _fouradurl)) { _fouradurl = value; NotifyPropertyChanged("FourAdUrl"); } }
        }
        public virtual string FifAdUrl
        {
            get { return _fifadurl; }
            set { _isfifadurl = true; if (!Equals(value, _fifadurl)) { _fifadurl = value; NotifyPropertyChanged("FifAdUrl"); } }
        }
        public virtual string OtherAdUrl
        {
            get { return _otheradurl; }
            set { _isotheradurl = true; if (!Equals(value, _otheradurl)) { _otheradurl = value; NotifyPropertyChanged("OtherAdUrl"); } }
        }
        public virtual DateTime CreateTime
        {
            get { return _createtime; }
            set { _iscreatetime = true; if (!Equals(value, _createtime)) { _createtime = value; NotifyPropertyChanged("CreateTime"); } }
        }
        public virtual DateTime UpdateTime
        {
            get { return _updatetime; }
            set { _isupdatetime = true; if (!Equals(value, _updatetime)) { _updatetime = value; NotifyPropertyChanged("UpdateTime"); } }
        }
        public virtual long Tabs
        {
            get { return _tabs; }
            set { _istabs = true; if (!Equals(value, _tabs)) { _tabs = value; NotifyPropertyChanged("Tabs"); } }
        }
        public virtual int TabNum
        {
            get { return _tabnum; }
            set { _istabnum = true; if (!Equals(value, _tabnum)) { _tabnum = value; NotifyPropertyChanged("TabNum"); } }
        }
        public virtual EOutOfTimeInterval OutOfTimeInterval
        {
            get { return _outoftimeinterval; }
            set { _isoutoftimeinterval = true; if (!Equals(value, _outoftimeinterval)) { _outoftimeinterval = value; NotifyPropertyChanged("OutOfTimeInterval"); } }
        }
        public virtual ERuleMode RuleMode
        {
            get { return _rulemode; }
            set { _isrulemode = true; if (!Equals(value, _rulemode)) { _rulemode = value; NotifyPropertyChanged("RuleMode"); } }
        }
        public virtual BidEnum.EFixedBidType MinBidType
        {
            get { return _minbidtype; }
            set { _isminbidtype = true; if (!Equals(value, _minbidtype)) { _minbidtype = value; NotifyPropertyChanged("MinBidType"); } }
        }

        public bool IsKeyWordID { get { return _iskeywordid; } set { _iskeywordid = value; } }
        public bool IsDevice { get { return _isdevice; } set { _isdevice = value; } }
        public bool IsRegionType { get { return _isregiontype; } set { _isregiontype = value; } }
        public bool IsRegion { get { return _isregion; } set { _isregion = value; } }
        public bool IsDefaultRegion { get { return _isdefaultregion; } set { _isdefaultregion = value; } }
        public bool IsWays { get { return _isways; } set { _isways = value; } }
        public bool IsStep { get { return _isstep; } set { _isstep = value; } }
        public bool IsBidStepSize { get { return _isbidstepsize; } set { _isbidstepsize = value; } }
        public bool IsType { get { return _istype; } set { _istype = value; } }
        public bool IsPriority { get { return _ispriority; } set { _ispriority = value; } }
        public bool IsMinBid { get { return _isminbid; } set { _isminbid = value; } }
        public bool IsMaxBid { get { return _ismaxbid; } set { _ismaxbid = value; } }
        public bool IsAdRankBegin { get { return _isadrankbegin; } set { _isadrankbegin = value; } }
        public bool IsAdRankEnd { get { return _isadrankend; } set { _isadrankend = value; } }
        public bool IsRankType { get { return _isranktype; } set { _isranktype = value; } }
        public bool IsRivalUrl { get { return _isrivalurl; } set { _isrivalurl = value; } }
        public bool IsRivalType { get { return _isrivaltype; } set { _isrivaltype = value; } }
        public bool IsScheduleInterval { get { return _isscheduleinterval; } set { _isscheduleinterval = value; } }
        public bool IsStrategy { get { return _isstrategy; } set { _isstrategy = value; } }
        public bool IsMaxBidType { get { return _ismaxbidtype; } set { _ismaxbidtype = value; } }
        public bool IsMaxBidPCPrice { get { return _ismaxbidpcprice; } set { _ismaxbidpcprice = value; } }
        public bool IsRestorePrice { get { return _isrestoreprice; } set { _isrestoreprice = value; } }
        public bool IsKeywordLevel { get { return _iskeywordlevel; } set { _iskeywordlevel = value; } }
        public bool IsVirtualHeight { get { return _isvirtualheight; } set { _isvirtualheight = value; } }
        public bool IsVirtualHeightType { get { return _isvirtualheighttype; } set { _isvirtualheighttype = value; } }
        public bool IsBiddingPause { get { return _isbiddingpause; } set { _isbiddingpause = value; } }
        public bool IsCompleteStatus { get { return _iscompletestatus; } set { _iscompletestatus = value; } }
        public bool IsBiddingStatus { get { return _isbiddingstatus; } set { _isbiddingstatus = value; } }
        public bool IsOrgPostion { get { return _isorgpostion; } set { _isorgpostion = value; } }
        public bool IsOrgRank { get { return _isorgrank; } set { _isorgrank = value; } }
        public bool IsCurrentPostion { get { return _iscurrentpostion; } set { _iscurrentpostion = value; } }
        public bool IsCurrentRank { get { return _iscurrentrank; } set { _iscurrentrank = value; } }
        public bool IsOrgMobilePostion { get { return _isorgmobilepostion; } set { _isorgmobilepostion = value; } }
        public bool IsMaxBidMBPrice { get { return _ismaxbidmbprice; } set { _ismaxbidmbprice = value; } }
        public bool IsOrgMobileRank { get { return _isorgmobilerank; } set { _isorgmobilerank = value; } }
        public bool IsCurrentMobilePostion { get { return _iscurrentmobilepostion; } set { _iscurrentmobilepostion = value; } }
        public bool IsCurrentMobileRank { get { return _iscurrentmobilerank; } set { _iscurrentmobilerank = value; } }
        public bool IsPreAdUrl { get { return _ispreadurl; } set { _ispreadurl = value; } }
        public bool IsLastAdUrl { get { return _islastadurl; } set { _islastadurl = value; } }
        public bool IsBidUrl { get { return _isbidurl; } set { _isbidurl = value; } }
        public bool IsPostionChange { get { return _ispostionchange; } set { _ispostionchange = value; } }
        public bool IsPCSnapShotPath { get { return _ispcsnapshotpath; } set { _ispcsnapshotpath = value; } }
        public bool IsMBSnapShotPath { get { return _ismbsnapshotpath; } set { _ismbsnapshotpath = value; } }
        public bool IsSeoDomains { get { return _isseodomains; } set { _isseodomains = value; } }
        public bool IsSeoPosition { get { return _isseoposition; } set { _isseoposition = value; } }
        public bool IsSeoStrategy { get { return _isseostrategy; } set { _isseostrategy = value; } }
        public bool IsStartDate { get { return _isstartdate; } set { _isstartdate = value; } }
        public bool IsEndDate { get { return _isenddate; } set { _isenddate = value; } }
        public bool IsOptHours { get { return _isopthours; } set { _isopthours = value; } }
        public bool IsIsEnableEstimate { get { return _isisenableestimate; } set { _isisenableestimate = value; } }
        public bool IsReplaceKeyword { get { return _isreplacekeyword; } set { _isreplacekeyword = value; } }
        public bool IsRuleDescript { get { return _isruledescript; } set { _isruledescript = value; } }
        public bool IsRepeatTag { get { return _isrepeattag; } set { _isrepeattag = value; } }
        public bool IsFolderuuid { get { return _isfolderuuid; } set { _isfolderuuid = value; } }
        public bool IsFinishTaskuuid { get { return _isfinishtaskuuid; } set { _isfinishtaskuuid = value; } }
        public bool IsFinishDate { get { return _isfinishdate; } set { _isfinishdate = value; } }
        public bool IsDBIndex { get { return _isdbindex; } set { _isdbindex = value; } }
        public bool IsFirstAdUrl { get { return _isfirstadurl; } set { _isfirstadurl = value; } }
        public bool IsSecAdUrl { get { return _issecadurl; } set { _issecadurl = value; } }
        public bool IsThdAdUrl { get { return _isthdadurl; } set { _isthdadurl = value; } }
        public bool IsFourAdUrl { get { return _isfouradurl; } set { _isfouradurl = value; } }
        public bool IsFifAdUrl { get { return _isfifadurl; } set { _isfifadurl = value; } }
        public bool IsOtherAdUrl { get { return _isotheradurl; } set { _isotheradurl = value; } }
        public bool IsCreateTime { get { return _iscreatetime; } set { _iscreatetime = value; } }
        public bool IsUpdateTime { get { return _isupdatetime; } set { _isupdatetime = value; } }
        public bool IsTabs { get { return _istabs; } set { _istabs = value; } }
        public bool IsTabNum { get { return _istabnum; } set { _istabnum = value; } }
        public bool IsOutOfTimeInterval { get { return _isoutoftimeinterval; } set { _isoutoftimeinterval = value; } }
        public bool IsRuleMode { get { return _isrulemode; } set { _isrulemode = value; } }
        public bool IsMinBidType { get { return _isminbidtype; } set { _isminbidtype = value; } }
        public void SetKeyWordID(long keywordid) { _keywordid = keywordid; }
        public void SetDevice(BidEnum.EDeviceType device) { _device = device; }
        public void SetRegionType(BidEnum.ERegionType regiontype) { _regiontype = regiontype; }
        public void SetRegion(int region) { _region = region; }
        public void SetDefaultRegion(int defaultregion) { _defaultregion = defaultregion; }
        public void SetWays(BidEnum.EBiddingWays ways) { _ways = ways; }
        public void SetStep(int step) { _step = step; }
        public void SetBidStepSize(double bidstepsize) { _bidstepsize = bidstepsize; }
        public void SetType(BidEnum.EBiddingRulesType type) { _type = type; }
        public void SetPriority(BidEnum.EPriority priority) { _priority = priority; }
        public void SetMinBid(double minbid) { _minbid = minbid; }
        public void SetMaxBid(double maxbid) { _maxbid = maxbid; }
        public void SetAdRankBegin(int adrankbegin) { _adrankbegin = adrankbegin; }
        public void SetAdRankEnd(int adrankend) { _adrankend = adrankend; }
        public void SetRankType(int ranktype) { _ranktype = ranktype; }
        public void SetRivalUrl(string rivalurl) { _rivalurl = rivalurl; }
        public void SetRivalType(int rivaltype) { _rivaltype = rivaltype; }
        public void SetScheduleInterval(int scheduleinterval) { _scheduleinterval = scheduleinterval; }
        public void SetStrategy(BidEnum.EBiddingRulesStrategy strategy) { _strategy = strategy; }
        public void SetMaxBidType(BidEnum.EFixedBidType maxbidtype) { _maxbidtype = maxbidtype; }
        public void SetMaxBidPCPrice(double maxbidpcprice) { _maxbidpcprice = maxbidpcprice; }
        public void SetRestorePrice(double restoreprice) { _restoreprice = restoreprice; }
        public void SetKeywordLevel(int keywordlevel) { _keywordlevel = keywordlevel; }
        public void SetVirtualHeight(double virtualheight) { _virtualheight = virtualheight; }
        public void SetVirtualHeightType(BidEnum.EVirtualType virtualheighttype) { _virtualheighttype = virtualheighttype; }
        public void SetBiddingPause(BidEnum.EBiddingPause biddingpause) { _biddingpause = biddingpause; }
        public void SetCompleteStatus(BidEnum.ECompleteStatus completestatus) { _completestatus = completestatus; }
        public void SetBiddingStatus(BidEnum.EBiddingStatus biddingstatus) { _biddingstatus = biddingstatus; }
        public void SetOrgPostion(int orgpostion) { _orgpostion = orgpostion; }
        public void SetOrgRank(int orgrank) { _orgrank = orgrank; }
        public void SetCurrentPostion(BidEnum.EPostionType currentpostion) { _currentpostion = currentpostion; }
        public void SetCurrentRank(int currentrank) { _currentrank = currentrank; }
        public void SetOrgMobilePostion(BidEnum.EPostionType orgmobilepostion) { _orgmobilepostion = orgmobilepostion; }
        public void SetMaxBidMBPrice(double maxbidmbprice) { _maxbidmbprice = maxbidmbprice; }
        public void SetOrgMobileRank(int orgmobilerank) { _orgmobilerank = orgmobilerank; }
        public void SetCurrentMobilePostion(BidEnum.EPostionType currentmobilepostion) { _currentmobilepostion = currentmobilepostion; }
        public void SetCurrentMobileRank(int currentmobilerank) { _currentmobilerank = currentmobilerank; }
        public void SetPreAdUrl(string preadurl) { _preadurl = preadurl; }
        public void SetLastAdUrl(string lastadurl) { _lastadurl = lastadurl; }
        public void SetBidUrl(string bidurl) { _bidurl = bidurl; }
        public void SetPostionChange(int postionchange) { _postionchange = postionchange; }
        public void SetPCSnapShotPath(string pcsnapshotpath) { _pcsnapshotpath = pcsnapshotpath; }
        public void SetMBSnapShotPath(string mbsnapshotpath) { _mbsnapshotpath = mbsnapshotpath; }
        public void SetSeoDomains(string seodomains) { _seodomains = seodomains; }
        public void SetSeoPosition(int seoposition) { _seoposition = seoposition; }
        public void SetSeoStrategy(int seostrategy) { _seostrategy = seostrategy; }
        public void SetStartDate(DateTime startdate) { _startdate = startdate; }
        public void SetEndDate(DateTime enddate) { _enddate = enddate; }
        public void SetOptHours(string opthours) { _opthours = opthours; }
        public void SetIsEnableEstimate(int isenableestimate) { _isenableestimate = isenableestimate; }
        public void SetReplaceKeyword(string replacekeyword) { _replacekeyword = replacekeyword; }
        public void SetRuleDescript(string ruledescript) { _ruledescript = ruledescript; }
        public void SetRepeatTag(long repeattag) { _repeattag = repeattag; }
        public void SetFolderuuid(string folderuuid) { _folderuuid = folderuuid; }
        public void SetFinishTaskuuid(string finishtaskuuid) { _finishtaskuuid = finishtaskuuid; }
        public void SetFinishDate(DateTime finishdate) { _finishdate = finishdate; }
        public void SetDBIndex(string dbindex) { _dbindex = dbindex; }
        public void SetFirstAdUrl(string firstadurl) { _firstadurl = firstadurl; }
        public void SetSecAdUrl(string secadurl) { _secadurl = secadurl; }
        public void SetThdAdUrl(string thdadurl) { _thdadurl = thdadurl; }
        public void SetFourAdUrl(string fouradurl) { _fouradurl = fouradurl; }
        public void SetFifAdUrl(string fifadurl) { _fifadurl = fifadurl; }
        public void SetOtherAdUrl(string otheradurl) { _otheradurl = otheradurl; }
        public void SetCreateTime(DateTime createtime) { _createtime = createtime; }
        public void SetUpdateTime(DateTime updatetime) { _updatetime = updatetime; }
        public void SetTabs(long tabs) { _tabs = tabs; }
        public void SetTabNum(int tabnum) { _tabnum = tabnum; }
        public void SetOutOfTimeInterval(EOutOfTimeInterval outoftimeinterval) { _outoftimeinterval = outoftimeinterval; }
        public void SetRuleMode(ERuleMode rulemode) { _rulemode = rulemode; }
        public void SetMinBidType(BidEnum.EFixedBidType minbidtype) { _minbidtype = minbidtype; }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void NotifyPropertyChanged(String info)
        {
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(info));
        }

        public static string GetColumnString(ColumnName.EBidKeywordRules column)
        {
            switch (column)
            {
                case ColumnName.EBidKeywordRules.KeyWordID: return "KeyWordID";
                case ColumnName.EBidKeywordRules.Device: return "Device";
                case ColumnName.EBidKeywordRules.RegionType: return "RegionType";
                case ColumnName.EBidKeywordRules.Region: return "Region";
                case ColumnName.EBidKeywordRules.DefaultRegion: return "DefaultRegion";
                case ColumnName.EBidKeywordRules.Ways: return "Ways";
                case ColumnName.EBidKeywordRules.Step: return "Step";
                case ColumnName.EBidKeywordRules.BidStepSize: return "BidStepSize";
                case ColumnName.EBidKeywordRules.Type: return "Type";
                case ColumnName.EBidKeywordRules.Priority: return "Priority";
                case ColumnName.EBidKeywordRules.MinBid: return "MinBid";
                case ColumnName.EBidKeywordRules.MaxBid: return "MaxBid";
                case ColumnName.EBidKeywordRules.AdRankBegin: return "AdRankBegin";
                case ColumnName.EBidKeywordRules.AdRankEnd: return "AdRankEnd";
                case ColumnName.EBidKeywordRules.RankType: return "RankType";
                case ColumnName.EBidKeywordRules.RivalUrl: return "RivalUrl";
                case ColumnName.EBidKeywordRules.RivalType: return "RivalType";
                case ColumnName.EBidKeywordRules.ScheduleInterval: return "ScheduleInterval";
                case ColumnName.EBidKeywordRules.Strategy: return "Strategy";
                case ColumnName.EBidKeywordRules.MaxBidType: return "MaxBidType";
                case ColumnName.EBidKeywordRules.MaxBidPCPrice: return "MaxBidPCPrice";
                case ColumnName.EBidKeywordRules.RestorePrice: return "RestorePrice";
                case ColumnName.EBidKeywordRules.KeywordLevel: return "KeywordLevel";
                case ColumnName.EBidKeywordRules.VirtualHeight: return "VirtualHeight";
                case ColumnName.EBidKeywordRules.VirtualHeightType: return "VirtualHeightType";
                case ColumnName.EBidKeywordRules.BiddingPause: return "BiddingPause";
                case ColumnName.EBidKeywordRules.CompleteStatus: return "CompleteStatus";
                case ColumnName.EBidKeywordRules.BiddingStatus: return "BiddingStatus";
                case ColumnName.EBidKeywordRules.OrgPostion: return "OrgPostion";
                case ColumnName.EBidKeywordRules.OrgRank: return "OrgRank";
                case ColumnName.EBidKeywordRules.CurrentPostion: return "CurrentPostion";
                case ColumnName.EBidKeywordRules.CurrentRank: return "CurrentRank";
                case ColumnName.EBidKeywordRules.OrgMobilePostion: return "OrgMobilePostion";
                case ColumnName.EBidKeywordRules.MaxBidMBPrice: return "MaxBidMBPrice";
                case ColumnName.EBidKeywordRules.OrgMobileRank: return "OrgMobileRank";
                case ColumnName.EBidKeywordRules.CurrentMobilePostion: return "CurrentMobilePostion";
                case ColumnName.EBidKeywordRules.CurrentMobileRank: return "CurrentMobileRank";
                case ColumnName.EBidKeywordRules.PreAdUrl: return "PreAdUrl";
                case ColumnName.EBidKeywordRules.LastAdUrl: return "LastAdUrl";
                case ColumnName.EBidKeywordRules.BidUrl: return "BidUrl";
                case ColumnName.EBidKeywordRules.PostionChange: return "PostionChange";
                case ColumnName.EBidKeywordRules.PCSnapShotPath: return "PCSnapShotPath";
                case ColumnName.EBidKeywordRules.MBSnapShotPath: return "MBSnapShotPath";
                case ColumnName.EBidKeywordRules.SeoDomains: return "SeoDomains";
                case ColumnName.EBidKeywordRules.SeoPosition: return "SeoPosition";
                case ColumnName.EBidKeywordRules.SeoStrategy: return "SeoStrategy";
                case ColumnName.EBidKeywordRules.StartDate: return "StartDate";
                case ColumnName.EBidKeywordRules.EndDate: return "EndDate";
                case ColumnName.EBidKeywordRules.OptHours: return "OptHours";
                case ColumnName.EBidKeywordRules.IsEnableEstimate: return "IsEnableEstimate";
                case ColumnName.EBidKeywordRules.ReplaceKeyword: return "ReplaceKeyword";
                case ColumnName.EBidKeywordRules.RuleDescript: return "RuleDescript";
                case ColumnName.EBidKeywordRules.RepeatTag: return "RepeatTag";
                case ColumnName.EBidKeywordRules.Folderuuid: return "Folderuuid";
                case ColumnName.EBidKeywordRules.FinishTaskuuid: return "FinishTaskuuid";
                case ColumnName.EBidKeywordRules.FinishDate: return "FinishDate";
                case ColumnName.EBidKeywordRules.DBIndex: return "DBIndex";
                case ColumnName.EBidKeywordRules.FirstAdUrl: return "FirstAdUrl";
                case ColumnName.EBidKeywordRules.SecAdUrl: return "SecAdUrl";
                case ColumnName.EBidKeywordRules.ThdAdUrl: return "ThdAdUrl";
                case ColumnName.EBidKeywordRules.FourAdUrl: return "FourAdUrl";
                case ColumnName.EBidKeywordRules.FifAdUrl: return "FifAdUrl";
                case ColumnName.EBidKeywordRules.OtherAdUrl: return "OtherAdUrl";
                case ColumnName.EBidKeywordRules.CreateTime: return "CreateTime";
                case ColumnName.EBidKeywordRules.UpdateTime: return "UpdateTime";
                case ColumnName.EBidKeywordRules.Tabs: return "Tabs";
                case ColumnName.EBidKeywordRules.TabNum: return "TabNum";
                case ColumnName.EBidKeywordRules.OutOfTimeInterval: return "OutOfTimeInterval";
                case ColumnName.EBidKeywordRules.RuleMode: return "RuleMode";
                case ColumnName.EBidKeywordRules.MinBidType: return "MinBidType";
                default: throw new Exception("unknow field");
            }
        }
    }
}
