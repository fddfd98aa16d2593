using System;
using System.ComponentModel;

namespace Pro.BidQH360.Model.BidData
{
    /// <summary>
    /// Row of the BidKeywordRules table: each property marks its Is flag when set, so updates write only the columns that were set.
    /// </summary>
    public class MBidKeywordRulesBase : INotifyPropertyChanged
    {
        public const string TableName = "BidKeywordRules";

        protected Int64 _keywordid;
        protected Pro.Bidding.Enum.BidEnum.EDeviceType _device;
        protected Pro.Bidding.Enum.BidEnum.ERegionType _regiontype;
        protected Int32 _region;
        protected Int32 _defaultregion;
        protected Pro.Bidding.Enum.BidEnum.EBiddingWays _ways;
        protected Int32 _step;
        protected Double _bidstepsize;
        protected Pro.Bidding.Enum.BidEnum.EBiddingRulesType _type;
        protected Pro.Bidding.Enum.BidEnum.EPriority _priority;
        protected Double _minbid;
        protected Double _maxbid;
        protected Int32 _adrankbegin;
        protected Int32 _adrankend;
        protected Int32 _ranktype;
        protected String _rivalurl;
        protected Int32 _rivaltype;
        protected Int32 _scheduleinterval;
        protected Pro.Bidding.Enum.BidEnum.EBiddingRulesStrategy _strategy;
        protected Pro.Bidding.Enum.BidEnum.EFixedBidType _maxbidtype;
        protected Double _maxbidpcprice;
        protected Double _restoreprice;
        protected Int32 _keywordlevel;
        protected Double _virtualheight;
        protected Pro.Bidding.Enum.BidEnum.EVirtualType _virtualheighttype;
        protected Pro.Bidding.Enum.BidEnum.EBiddingPause _biddingpause;
        protected Pro.Bidding.Enum.BidEnum.ECompleteStatus _completestatus;
        protected Pro.Bidding.Enum.BidEnum.EBiddingStatus _biddingstatus;
        protected Int32 _orgpostion;
        protected Int32 _orgrank;
        protected Pro.Bidding.Enum.BidEnum.EPostionType _currentpostion;
        protected Int32 _currentrank;
        protected Pro.Bidding.Enum.BidEnum.EPostionType _orgmobilepostion;
        protected Double _maxbidmbprice;
        protected Int32 _orgmobilerank;
        protected Pro.Bidding.Enum.BidEnum.EPostionType _currentmobilepostion;
        protected Int32 _currentmobilerank;
        protected String _preadurl;
        protected String _lastadurl;
        protected String _bidurl;
        protected Int32 _postionchange;
        protected String _pcsnapshotpath;
        protected String _mbsnapshotpath;
        protected String _seodomains;
        protected Int32 _seoposition;
        protected Int32 _seostrategy;
        protected DateTime _startdate;
        protected DateTime _enddate;
        protected String _opthours;
        protected Int32 _isenableestimate;
        protected String _replacekeyword;
        protected String _ruledescript;
        protected Int64 _repeattag;
        protected String _folderuuid;
        protected String _finishtaskuuid;
        protected DateTime _finishdate;
        protected String _dbindex;
        protected String _firstadurl;
        protected String _secadurl;
        protected String _thdadurl;
        protected String _fouradurl;
        protected String _fifadurl;
        protected String _otheradurl;
        protected DateTime _createtime;
        protected DateTime _updatetime;
        protected Int64 _tabs;
        protected Int32 _tabnum;
        protected Pro.BidQH360.BidManager.Enum.EOutOfTimeInterval _outoftimeinterval;
        protected Pro.BidQH360.BidManager.Enum.ERuleMode _rulemode;
        protected Pro.Bidding.Enum.BidEnum.EFixedBidType _minbidtype;
        protected bool _iskeywordid;
        protected bool _isdevice;
        protected bool _isregiontype;
        protected bool _isregion;
        protected bool _isdefaultregion;
        protected bool _isways;
        protected bool _isstep;
        protected bool _isbidstepsize;
        protected bool _istype;
        protected bool _ispriority;
        protected bool _isminbid;
        protected bool _ismaxbid;
        protected bool _isadrankbegin;
        protected bool _isadrankend;
        protected bool _isranktype;
        protected bool _isrivalurl;
        protected bool _isrivaltype;
        protected bool _isscheduleinterval;
        protected bool _isstrategy;
        protected bool _ismaxbidtype;
        protected bool _ismaxbidpcprice;
        protected bool _isrestoreprice;
        protected bool _iskeywordlevel;
        protected bool _isvirtualheight;
        protected bool _isvirtualheighttype;
        protected bool _isbiddingpause;
        protected bool _iscompletestatus;
        protected bool _isbiddingstatus;
        protected bool _isorgpostion;
        protected bool _isorgrank;
        protected bool _iscurrentpostion;
        protected bool _iscurrentrank;
        protected bool _isorgmobilepostion;
        protected bool _ismaxbidmbprice;
        protected bool _isorgmobilerank;
        protected bool _iscurrentmobilepostion;
        protected bool _iscurrentmobilerank;
        protected bool _ispreadurl;
        protected bool _islastadurl;
        protected bool _isbidurl;
        protected bool _ispostionchange;
        protected bool _ispcsnapshotpath;
        protected bool _ismbsnapshotpath;
        protected bool _isseodomains;
        protected bool _isseoposition;
        protected bool _isseostrategy;
        protected bool _isstartdate;
        protected bool _isenddate;
        protected bool _isopthours;
        protected bool _isisenableestimate;
        protected bool _isreplacekeyword;
        protected bool _isruledescript;
        protected bool _isrepeattag;
        protected bool _isfolderuuid;
        protected bool _isfinishtaskuuid;
        protected bool _isfinishdate;
        protected bool _isdbindex;
        protected bool _isfirstadurl;
        protected bool _issecadurl;
        protected bool _isthdadurl;
        protected bool _isfouradurl;
        protected bool _isfifadurl;
        protected bool _isotheradurl;
        protected bool _iscreatetime;
        protected bool _isupdatetime;
        protected bool _istabs;
        protected bool _istabnum;
        protected bool _isoutoftimeinterval;
        protected bool _isrulemode;
        protected bool _isminbidtype;

        public virtual Int64 KeyWordID
        {
            get { return _keywordid; }
            set { _iskeywordid = true; if (value != _keywordid) { _keywordid = value; NotifyPropertyChanged("KeyWordID"); } }
        }

        public virtual Pro.Bidding.Enum.BidEnum.EDeviceType Device
        {
            get { return _device; }
            set { _isdevice = true; if (value != _device) { _device = value; NotifyPropertyChanged("Device"); } }
        }

        public virtual Pro.Bidding.Enum.BidEnum.ERegionType RegionType
        {
            get { return _regiontype; }
            set { _isregiontype = true; if (value != _regiontype) { _regiontype = value; NotifyPropertyChanged("RegionType"); } }
        }

        public virtual Int32 Region
        {
            get { return _region; }
            set { _isregion = true; if (value != _region) { _region = value; NotifyPropertyChanged("Region"); } }
        }

        public virtual Int32 DefaultRegion
        {
            get { return _defaultregion; }
            set { _isdefaultregion = true; if (value != _defaultregion) { _defaultregion = value; NotifyPropertyChanged("DefaultRegion"); } }
        }

        public virtual Pro.Bidding.Enum.BidEnum.EBiddingWays Ways
        {
            get { return _ways; }
            set { _isways = true; if (value != _ways) { _ways = value; NotifyPropertyChanged("Ways"); } }
        }

        public virtual Int32 Step
        {
            get { return _step; }
            set { _isstep = true; if (value != _step) { _step = value; NotifyPropertyChanged("Step"); } }
        }

        public virtual Double BidStepSize
        {
            get { return _bidstepsize; }
            set { _isbidstepsize = true; if (value != _bidstepsize) { _bidstepsize = value; NotifyPropertyChanged("BidStepSize"); } }
        }

        public virtual Pro.Bidding.Enum.BidEnum.EBiddingRulesType Type
        {
            get { return _type; }
            set { _istype = true; if (value != _type) { _type = value; NotifyPropertyChanged("Type"); } }
        }

        public virtual Pro.Bidding.Enum.BidEnum.EPriority Priority
        {
            get { return _priority; }
            set { _ispriority = true; if (value != _priority) { _priority = value; NotifyPropertyChanged("Priority"); } }
        }

        public virtual Double MinBid
        {
            get { return _minbid; }
            set { _isminbid = true; if (value != _minbid) { _minbid = value; NotifyPropertyChanged("MinBid"); } }
        }

        public virtual Double MaxBid
        {
            get { return _maxbid; }
            set { _ismaxbid = true; if (value != _maxbid) { _maxbid = value; NotifyPropertyChanged("MaxBid"); } }
        }

        public virtual Int32 AdRankBegin
        {
            get { return _adrankbegin; }
            set { _isadrankbegin = true; if (value != _adrankbegin) { _adrankbegin = value; NotifyPropertyChanged("AdRankBegin"); } }
        }

        public virtual Int32 AdRankEnd
        {
            get { return _adrankend; }
            set { _isadrankend = true; if (value != _adrankend) { _adrankend = value; NotifyPropertyChanged("AdRankEnd"); } }
        }

        public virtual Int32 RankType
        {
            get { return _ranktype; }
            set { _isranktype = true; if (value != _ranktype) { _ranktype = value; NotifyPropertyChanged("RankType"); } }
        }

        public virtual String RivalUrl
        {
            get { return _rivalurl; }
            set { _isrivalurl = true; if (value != _rivalurl) { _rivalurl = value; NotifyPropertyChanged("RivalUrl"); } }
        }

        public virtual Int32 RivalType
        {
            get { return _rivaltype; }
            set { _isrivaltype = true; if (value != _rivaltype) { _rivaltype = value; NotifyPropertyChanged("RivalType"); } }
        }

        public virtual Int32 ScheduleInterval
        {
            get { return _scheduleinterval; }
            set { _isscheduleinterval = true; if (value != _scheduleinterval) { _scheduleinterval = value; NotifyPropertyChanged("ScheduleInterval"); } }
        }

        public virtual Pro.Bidding.Enum.BidEnum.EBiddingRulesStrategy Strategy
        {
            get { return _strategy; }
            set { _isstrategy = true; if (value != _strategy) { _strategy = value; NotifyPropertyChanged("Strategy"); } }
        }

        public virtual Pro.Bidding.Enum.BidEnum.EFixedBidType MaxBidType
        {
            get { return _maxbidtype; }
            set { _ismaxbidtype = true; if (value != _maxbidtype) { _maxbidtype = value; NotifyPropertyChanged("MaxBidType"); } }
        }

        public virtual Double MaxBidPCPrice
        {
            get { return _maxbidpcprice; }
            set { _ismaxbidpcprice = true; if (value != _maxbidpcprice) { _maxbidpcprice = value; NotifyPropertyChanged("MaxBidPCPrice"); } }
        }

        public virtual Double RestorePrice
        {
            get { return _restoreprice; }
            set { _isrestoreprice = true; if (value != _restoreprice) { _restoreprice = value; NotifyPropertyChanged("RestorePrice"); } }
        }

        public virtual Int32 KeywordLevel
        {
            get { return _keywordlevel; }
            set { _iskeywordlevel = true; if (value != _keywordlevel) { _keywordlevel = value; NotifyPropertyChanged("KeywordLevel"); } }
        }

        public virtual Double VirtualHeight
        {
            get { return _virtualheight; }
            set { _isvirtualheight = true; if (value != _virtualheight) { _virtualheight = value; NotifyPropertyChanged("VirtualHeight"); } }
        }

        public virtual Pro.Bidding.Enum.BidEnum.EVirtualType VirtualHeightType
        {
            get { return _virtualheighttype; }
            set { _isvirtualheighttype = true; if (value != _virtualheighttype) { _virtualheighttype = value; NotifyPropertyChanged("VirtualHeightType"); } }
        }

        public virtual Pro.Bidding.Enum.BidEnum.EBiddingPause BiddingPause
        {
            get { return _biddingpause; }
            set { _isbiddingpause = true; if (value != _biddingpause) { _biddingpause = value; NotifyPropertyChanged("BiddingPause"); } }
        }

        public virtual Pro.Bidding.Enum.BidEnum.ECompleteStatus CompleteStatus
        {
            get { return _completestatus; }
            set { _iscompletestatus = true; if (value != _completestatus) { _completestatus = value; NotifyPropertyChanged("CompleteStatus"); } }
        }

        public virtual Pro.Bidding.Enum.BidEnum.EBiddingStatus BiddingStatus
        {
            get { return _biddingstatus; }
            set { _isbiddingstatus = true; if (value != _biddingstatus) { _biddingstatus = value; NotifyPropertyChanged("BiddingStatus"); } }
        }

        public virtual Int32 OrgPostion
        {
            get { return _orgpostion; }
            set { _isorgpostion = true; if (value != _orgpostion) { _orgpostion = value; NotifyPropertyChanged("OrgPostion"); } }
        }

        public virtual Int32 OrgRank
        {
            get { return _orgrank; }
            set { _isorgrank = true; if (value != _orgrank) { _orgrank = value; NotifyPropertyChanged("OrgRank"); } }
        }

        public virtual Pro.Bidding.Enum.BidEnum.EPostionType CurrentPostion
        {
            get { return _currentpostion; }
            set { _iscurrentpostion = true; if (value != _currentpostion) { _currentpostion = value; NotifyPropertyChanged("CurrentPostion"); } }
        }

        public virtual Int32 CurrentRank
        {
            get { return _currentrank; }
            set { _iscurrentrank = true; if (value != _currentrank) { _currentrank = value; NotifyPropertyChanged("CurrentRank"); } }
        }

        public virtual Pro.Bidding.Enum.BidEnum.EPostionType OrgMobilePostion
        {
            get { return _orgmobilepostion; }
            set { _isorgmobilepostion = true; if (value != _orgmobilepostion) { _orgmobilepostion = value; NotifyPropertyChanged("OrgMobilePostion"); } }
        }

        public virtual Double MaxBidMBPrice
        {
            get { return _maxbidmbprice; }
            set { _ismaxbidmbprice = true; if (value != _maxbidmbprice) { _maxbidmbprice = value; NotifyPropertyChanged("MaxBidMBPrice"); } }
        }

        public virtual Int32 OrgMobileRank
        {
            get { return _orgmobilerank; }
            set { _isorgmobilerank = true; if (value != _orgmobilerank) { _orgmobilerank = value; NotifyPropertyChanged("OrgMobileRank"); } }
        }

        public virtual Pro.Bidding.Enum.BidEnum.EPostionType CurrentMobilePostion
        {
            get { return _currentmobilepostion; }
            set { _iscurrentmobilepostion = true; if (value != _currentmobilepostion) { _currentmobilepostion = value; NotifyPropertyChanged("CurrentMobilePostion"); } }
        }

        public virtual Int32 CurrentMobileRank
        {
            get { return _currentmobilerank; }
            set { _iscurrentmobilerank = true; if (value != _currentmobilerank) { _currentmobilerank = value; NotifyPropertyChanged("CurrentMobileRank"); } }
        }

        public virtual String PreAdUrl
        {
            get { return _preadurl; }
            set { _ispreadurl = true; if (value != _preadurl) { _preadurl = value; NotifyPropertyChanged("PreAdUrl"); } }
        }

        public virtual String LastAdUrl
        {
            get { return _lastadurl; }
            set { _islastadurl = true; if (value != _lastadurl) { _lastadurl = value; NotifyPropertyChanged("LastAdUrl"); } }
        }

        public virtual String BidUrl
        {
            get { return _bidurl; }
            set { _isbidurl = true; if (value != _bidurl) { _bidurl = value; NotifyPropertyChanged("BidUrl"); } }
        }

        public virtual Int32 PostionChange
        {
            get { return _postionchange; }
            set { _ispostionchange = true; if (value != _postionchange) { _postionchange = value; NotifyPropertyChanged("PostionChange"); } }
        }

        public virtual String PCSnapShotPath
        {
            get { return _pcsnapshotpath; }
            set { _ispcsnapshotpath = true; if (value != _pcsnapshotpath) { _pcsnapshotpath = value; NotifyPropertyChanged("PCSnapShotPath"); } }
        }

        public virtual String MBSnapShotPath
        {
            get { return _mbsnapshotpath; }
            set { _ismbsnapshotpath = true; if (value != _mbsnapshotpath) { _mbsnapshotpath = value; NotifyPropertyChanged("MBSnapShotPath"); } }
        }

        public virtual String SeoDomains
        {
            get { return _seodomains; }
            set { _isseodomains = true; if (value != _seodomains) { _seodomains = value; NotifyPropertyChanged("SeoDomains"); } }
        }

        public virtual Int32 SeoPosition
        {
            get { return _seoposition; }
            set { _isseoposition = true; if (value != _seoposition) { _seoposition = value; NotifyPropertyChanged("SeoPosition"); } }
        }

        public virtual Int32 SeoStrategy
        {
            get { return _seostrategy; }
            set { _isseostrategy = true; if (value != _seostrategy) { _seostrategy = value; NotifyPropertyChanged("SeoStrategy"); } }
        }

        public virtual DateTime StartDate
        {
            get { return _startdate; }
            set { _isstartdate = true; if (value != _startdate) { _startdate = value; NotifyPropertyChanged("StartDate"); } }
        }

        public virtual DateTime EndDate
        {
            get { return _enddate; }
            set { _isenddate = true; if (value != _enddate) { _enddate = value; NotifyPropertyChanged("EndDate"); } }
        }

        public virtual String OptHours
        {
            get { return _opthours; }
            set { _isopthours = true; if (value != _opthours) { _opthours = value; NotifyPropertyChanged("OptHours"); } }
        }

        public virtual Int32 IsEnableEstimate
        {
            get { return _isenableestimate; }
            set { _isisenableestimate = true; if (value != _isenableestimate) { _isenableestimate = value; NotifyPropertyChanged("IsEnableEstimate"); } }
        }

        public virtual String ReplaceKeyword
        {
            get { return _replacekeyword; }
            set { _isreplacekeyword = true; if (value != _replacekeyword) { _replacekeyword = value; NotifyPropertyChanged("ReplaceKeyword"); } }
        }

        public virtual String RuleDescript
        {
            get { return _ruledescript; }
            set { _isruledescript = true; if (value != _ruledescript) { _ruledescript = value; NotifyPropertyChanged("RuleDescript"); } }
        }

        public virtual Int64 RepeatTag
        {
            get { return _repeattag; }
            set { _isrepeattag = true; if (value != _repeattag) { _repeattag = value; NotifyPropertyChanged("RepeatTag"); } }
        }

        public virtual String Folderuuid
        {
            get { return _folderuuid; }
            set { _isfolderuuid = true; if (value != _folderuuid) { _folderuuid = value; NotifyPropertyChanged("Folderuuid"); } }
        }

        public virtual String FinishTaskuuid
        {
            get { return _finishtaskuuid; }
            set { _isfinishtaskuuid = true; if (value != _finishtaskuuid) { _finishtaskuuid = value; NotifyPropertyChanged("FinishTaskuuid"); } }
        }

        public virtual DateTime FinishDate
        {
            get { return _finishdate; }
            set { _isfinishdate = true; if (value != _finishdate) { _finishdate = value; NotifyPropertyChanged("FinishDate"); } }
        }

        public virtual String DBIndex
        {
            get { return _dbindex; }
            set { _isdbindex = true; if (value != _dbindex) { _dbindex = value; NotifyPropertyChanged("DBIndex"); } }
        }

        public virtual String FirstAdUrl
        {
            get { return _firstadurl; }
            set { _isfirstadurl = true; if (value != _firstadurl) { _firstadurl = value; NotifyPropertyChanged("FirstAdUrl"); } }
        }

        public virtual String SecAdUrl
        {
            get { return _secadurl; }
            set { _issecadurl = true; if (value != _secadurl) { _secadurl = value; NotifyPropertyChanged("SecAdUrl"); } }
        }

        public virtual String ThdAdUrl
        {
            get { return _thdadurl; }
            set { _isthdadurl = true; if (value != _thdadurl) { _thdadurl = value; NotifyPropertyChanged("ThdAdUrl"); } }
        }

        public virtual String FourAdUrl
        {
            get { return _fouradurl; }
            set { _isfouradurl = true; if (value != _fouradurl) { _fouradurl = value; NotifyPropertyChanged("FourAdUrl"); } }
        }

        public virtual String FifAdUrl
        {
            get { return _fifadurl; }
            set { _isfifadurl = true; if (value != _fifadurl) { _fifadurl = value; NotifyPropertyChanged("FifAdUrl"); } }
        }

        public virtual String OtherAdUrl
        {
            get { return _otheradurl; }
            set { _isotheradurl = true; if (value != _otheradurl) { _otheradurl = value; NotifyPropertyChanged("OtherAdUrl"); } }
        }

        public virtual DateTime CreateTime
        {
            get { return _createtime; }
            set { _iscreatetime = true; if (value != _createtime) { _createtime = value; NotifyPropertyChanged("CreateTime"); } }
        }

        public virtual DateTime UpdateTime
        {
            get { return _updatetime; }
            set { _isupdatetime = true; if (value != _updatetime) { _updatetime = value; NotifyPropertyChanged("UpdateTime"); } }
        }

        public virtual Int64 Tabs
        {
            get { return _tabs; }
            set { _istabs = true; if (value != _tabs) { _tabs = value; NotifyPropertyChanged("Tabs"); } }
        }

        public virtual Int32 TabNum
        {
            get { return _tabnum; }
            set { _istabnum = true; if (value != _tabnum) { _tabnum = value; NotifyPropertyChanged("TabNum"); } }
        }

        public virtual Pro.BidQH360.BidManager.Enum.EOutOfTimeInterval OutOfTimeInterval
        {
            get { return _outoftimeinterval; }
            set { _isoutoftimeinterval = true; if (value != _outoftimeinterval) { _outoftimeinterval = value; NotifyPropertyChanged("OutOfTimeInterval"); } }
        }

        public virtual Pro.BidQH360.BidManager.Enum.ERuleMode RuleMode
        {
            get { return _rulemode; }
            set { _isrulemode = true; if (value != _rulemode) { _rulemode = value; NotifyPropertyChanged("RuleMode"); } }
        }

        public virtual Pro.Bidding.Enum.BidEnum.EFixedBidType MinBidType
        {
            get { return _minbidtype; }
            set { _isminbidtype = true; if (value != _minbidtype) { _minbidtype = value; NotifyPropertyChanged("MinBidType"); } }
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

        public void SetKeyWordID(Int64 keyWordID_) { _keywordid = keyWordID_; }
        public void SetDevice(Pro.Bidding.Enum.BidEnum.EDeviceType device_) { _device = device_; }
        public void SetRegionType(Pro.Bidding.Enum.BidEnum.ERegionType regionType_) { _regiontype = regionType_; }
        public void SetRegion(Int32 region_) { _region = region_; }
        public void SetDefaultRegion(Int32 defaultRegion_) { _defaultregion = defaultRegion_; }
        public void SetWays(Pro.Bidding.Enum.BidEnum.EBiddingWays ways_) { _ways = ways_; }
        public void SetStep(Int32 step_) { _step = step_; }
        public void SetBidStepSize(Double bidStepSize_) { _bidstepsize = bidStepSize_; }
        public void SetType(Pro.Bidding.Enum.BidEnum.EBiddingRulesType type_) { _type = type_; }
        public void SetPriority(Pro.Bidding.Enum.BidEnum.EPriority priority_) { _priority = priority_; }
        public void SetMinBid(Double minBid_) { _minbid = minBid_; }
        public void SetMaxBid(Double maxBid_) { _maxbid = maxBid_; }
        public void SetAdRankBegin(Int32 adRankBegin_) { _adrankbegin = adRankBegin_; }
        public void SetAdRankEnd(Int32 adRankEnd_) { _adrankend = adRankEnd_; }
        public void SetRankType(Int32 rankType_) { _ranktype = rankType_; }
        public void SetRivalUrl(String rivalUrl_) { _rivalurl = rivalUrl_; }
        public void SetRivalType(Int32 rivalType_) { _rivaltype = rivalType_; }
        public void SetScheduleInterval(Int32 scheduleInterval_) { _scheduleinterval = scheduleInterval_; }
        public void SetStrategy(Pro.Bidding.Enum.BidEnum.EBiddingRulesStrategy strategy_) { _strategy = strategy_; }
        public void SetMaxBidType(Pro.Bidding.Enum.BidEnum.EFixedBidType maxBidType_) { _maxbidtype = maxBidType_; }
        public void SetMaxBidPCPrice(Double maxBidPCPrice_) { _maxbidpcprice = maxBidPCPrice_; }
        public void SetRestorePrice(Double restorePrice_) { _restoreprice = restorePrice_; }
        public void SetKeywordLevel(Int32 keywordLevel_) { _keywordlevel = keywordLevel_; }
        public void SetVirtualHeight(Double virtualHeight_) { _virtualheight = virtualHeight_; }
        public void SetVirtualHeightType(Pro.Bidding.Enum.BidEnum.EVirtualType virtualHeightType_) { _virtualheighttype = virtualHeightType_; }
        public void SetBiddingPause(Pro.Bidding.Enum.BidEnum.EBiddingPause biddingPause_) { _biddingpause = biddingPause_; }
        public void SetCompleteStatus(Pro.Bidding.Enum.BidEnum.ECompleteStatus completeStatus_) { _completestatus = completeStatus_; }
        public void SetBiddingStatus(Pro.Bidding.Enum.BidEnum.EBiddingStatus biddingStatus_) { _biddingstatus = biddingStatus_; }
        public void SetOrgPostion(Int32 orgPostion_) { _orgpostion = orgPostion_; }
        public void SetOrgRank(Int32 orgRank_) { _orgrank = orgRank_; }
        public void SetCurrentPostion(Pro.Bidding.Enum.BidEnum.EPostionType currentPostion_) { _currentpostion = currentPostion_; }
        public void SetCurrentRank(Int32 currentRank_) { _currentrank = currentRank_; }
        public void SetOrgMobilePostion(Pro.Bidding.Enum.BidEnum.EPostionType orgMobilePostion_) { _orgmobilepostion = orgMobilePostion_; }
        public void SetMaxBidMBPrice(Double maxBidMBPrice_) { _maxbidmbprice = maxBidMBPrice_; }
        public void SetOrgMobileRank(Int32 orgMobileRank_) { _orgmobilerank = orgMobileRank_; }
        public void SetCurrentMobilePostion(Pro.Bidding.Enum.BidEnum.EPostionType currentMobilePostion_) { _currentmobilepostion = currentMobilePostion_; }
        public void SetCurrentMobileRank(Int32 currentMobileRank_) { _currentmobilerank = currentMobileRank_; }
        public void SetPreAdUrl(String preAdUrl_) { _preadurl = preAdUrl_; }
        public void SetLastAdUrl(String lastAdUrl_) { _lastadurl = lastAdUrl_; }
        public void SetBidUrl(String bidUrl_) { _bidurl = bidUrl_; }
        public void SetPostionChange(Int32 postionChange_) { _postionchange = postionChange_; }
        public void SetPCSnapShotPath(String pCSnapShotPath_) { _pcsnapshotpath = pCSnapShotPath_; }
        public void SetMBSnapShotPath(String mBSnapShotPath_) { _mbsnapshotpath = mBSnapShotPath_; }
        public void SetSeoDomains(String seoDomains_) { _seodomains = seoDomains_; }
        public void SetSeoPosition(Int32 seoPosition_) { _seoposition = seoPosition_; }
        public void SetSeoStrategy(Int32 seoStrategy_) { _seostrategy = seoStrategy_; }
        public void SetStartDate(DateTime startDate_) { _startdate = startDate_; }
        public void SetEndDate(DateTime endDate_) { _enddate = endDate_; }
        public void SetOptHours(String optHours_) { _opthours = optHours_; }
        public void SetIsEnableEstimate(Int32 isEnableEstimate_) { _isenableestimate = isEnableEstimate_; }
        public void SetReplaceKeyword(String replaceKeyword_) { _replacekeyword = replaceKeyword_; }
        public void SetRuleDescript(String ruleDescript_) { _ruledescript = ruleDescript_; }
        public void SetRepeatTag(Int64 repeatTag_) { _repeattag = repeatTag_; }
        public void SetFolderuuid(String folderuuid_) { _folderuuid = folderuuid_; }
        public void SetFinishTaskuuid(String finishTaskuuid_) { _finishtaskuuid = finishTaskuuid_; }
        public void SetFinishDate(DateTime finishDate_) { _finishdate = finishDate_; }
        public void SetDBIndex(String dBIndex_) { _dbindex = dBIndex_; }
        public void SetFirstAdUrl(String firstAdUrl_) { _firstadurl = firstAdUrl_; }
        public void SetSecAdUrl(String secAdUrl_) { _secadurl = secAdUrl_; }
        public void SetThdAdUrl(String thdAdUrl_) { _thdadurl = thdAdUrl_; }
        public void SetFourAdUrl(String fourAdUrl_) { _fouradurl = fourAdUrl_; }
        public void SetFifAdUrl(String fifAdUrl_) { _fifadurl = fifAdUrl_; }
        public void SetOtherAdUrl(String otherAdUrl_) { _otheradurl = otherAdUrl_; }
        public void SetCreateTime(DateTime createTime_) { _createtime = createTime_; }
        public void SetUpdateTime(DateTime updateTime_) { _updatetime = updateTime_; }
        public void SetTabs(Int64 tabs_) { _tabs = tabs_; }
        public void SetTabNum(Int32 tabNum_) { _tabnum = tabNum_; }
        public void SetOutOfTimeInterval(Pro.BidQH360.BidManager.Enum.EOutOfTimeInterval outOfTimeInterval_) { _outoftimeinterval = outOfTimeInterval_; }
        public void SetRuleMode(Pro.BidQH360.BidManager.Enum.ERuleMode ruleMode_) { _rulemode = ruleMode_; }
        public void SetMinBidType(Pro.Bidding.Enum.BidEnum.EFixedBidType minBidType_) { _minbidtype = minBidType_; }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void NotifyPropertyChanged(String info)
        {
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(info));
        }

        public override string ToString()
        {
            return Convert.ToString(this.KeyWordID);
        }

        public static String GetColumnString(ColumnName.EBidKeywordRules column)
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
                default: throw new Exception("Unknown column!");
            }
        }
    }
}
