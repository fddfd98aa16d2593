using System;
using System.ComponentModel;
using Pro.Bidding.Enum;
using EBidTimeIntervalRules = Pro.BidSogou.Model.BidData.ColumnName.EBidTimeIntervalRules;

namespace Pro.BidSogou.Model.BidData
{
    /// <summary>
    /// 表 BidTimeIntervalRules（关键词的分时段出价规则）的数据实体基类：一行一个时段 [IntervalStart, IntervalEnd)（一天内的分钟），键为 IntervalID。
    /// Is 标记记录属性是否经过 setter 赋值（DAL 只更新已赋值的列）；Set 方法只写字段。
    /// </summary>
    public class MBidTimeIntervalRulesBase : INotifyPropertyChanged
    {
        protected long _intervalid;
        protected long _keywordid;
        protected BidEnum.EDeviceType _device;
        protected int _adrankbegin;
        protected int _adrankend;
        protected BidEnum.EBiddingRulesType _type;
        protected int _ranktype;
        protected double _maxbid;
        protected BidEnum.EFixedBidType _maxbidtype;
        protected int _isenableestimate;
        protected BidEnum.ERegionType _regiontype;
        protected int _region;
        protected int _defaultregion;
        protected double _minbid;
        protected BidEnum.EBiddingWays _ways;
        protected BidEnum.EPriority _priority;
        protected BidEnum.EBiddingRulesStrategy _strategy;
        protected double _restoreprice;
        protected long _intervalstart;
        protected long _intervalend;
        protected DateTime _createtime;
        protected DateTime _updatetime;
        protected BidEnum.EFixedBidType _minbidtype;
        protected bool _isintervalid;
        protected bool _iskeywordid;
        protected bool _isdevice;
        protected bool _isadrankbegin;
        protected bool _isadrankend;
        protected bool _istype;
        protected bool _isranktype;
        protected bool _ismaxbid;
        protected bool _ismaxbidtype;
        protected bool _isisenableestimate;
        protected bool _isregiontype;
        protected bool _isregion;
        protected bool _isdefaultregion;
        protected bool _isminbid;
        protected bool _isways;
        protected bool _ispriority;
        protected bool _isstrategy;
        protected bool _isrestoreprice;
        protected bool _isintervalstart;
        protected bool _isintervalend;
        protected bool _iscreatetime;
        protected bool _isupdatetime;
        protected bool _isminbidtype;

        public virtual long IntervalID
        {
            get { return _intervalid; }
            set
            {
                _isintervalid = true;
                if (!Equals(value, _intervalid))
                {
                    _intervalid = value;
                    NotifyPropertyChanged("IntervalID");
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

        public virtual long IntervalStart
        {
            get { return _intervalstart; }
            set
            {
                _isintervalstart = true;
                if (!Equals(value, _intervalstart))
                {
                    _intervalstart = value;
                    NotifyPropertyChanged("IntervalStart");
                }
            }
        }

        public virtual long IntervalEnd
        {
            get { return _intervalend; }
            set
            {
                _isintervalend = true;
                if (!Equals(value, _intervalend))
                {
                    _intervalend = value;
                    NotifyPropertyChanged("IntervalEnd");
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

        public bool IsIntervalID { get { return _isintervalid; } set { _isintervalid = value; } }
        public bool IsKeywordID { get { return _iskeywordid; } set { _iskeywordid = value; } }
        public bool IsDevice { get { return _isdevice; } set { _isdevice = value; } }
        public bool IsAdRankBegin { get { return _isadrankbegin; } set { _isadrankbegin = value; } }
        public bool IsAdRankEnd { get { return _isadrankend; } set { _isadrankend = value; } }
        public bool IsType { get { return _istype; } set { _istype = value; } }
        public bool IsRankType { get { return _isranktype; } set { _isranktype = value; } }
        public bool IsMaxBid { get { return _ismaxbid; } set { _ismaxbid = value; } }
        public bool IsMaxBidType { get { return _ismaxbidtype; } set { _ismaxbidtype = value; } }
        public bool IsIsEnableEstimate { get { return _isisenableestimate; } set { _isisenableestimate = value; } }
        public bool IsRegionType { get { return _isregiontype; } set { _isregiontype = value; } }
        public bool IsRegion { get { return _isregion; } set { _isregion = value; } }
        public bool IsDefaultRegion { get { return _isdefaultregion; } set { _isdefaultregion = value; } }
        public bool IsMinBid { get { return _isminbid; } set { _isminbid = value; } }
        public bool IsWays { get { return _isways; } set { _isways = value; } }
        public bool IsPriority { get { return _ispriority; } set { _ispriority = value; } }
        public bool IsStrategy { get { return _isstrategy; } set { _isstrategy = value; } }
        public bool IsRestorePrice { get { return _isrestoreprice; } set { _isrestoreprice = value; } }
        public bool IsIntervalStart { get { return _isintervalstart; } set { _isintervalstart = value; } }
        public bool IsIntervalEnd { get { return _isintervalend; } set { _isintervalend = value; } }
        public bool IsCreateTime { get { return _iscreatetime; } set { _iscreatetime = value; } }
        public bool IsUpdateTime { get { return _isupdatetime; } set { _isupdatetime = value; } }
        public bool IsMinBidType { get { return _isminbidtype; } set { _isminbidtype = value; } }

        public void SetIntervalID(long intervalid) { _intervalid = intervalid; }
        public void SetKeywordID(long keywordid) { _keywordid = keywordid; }
        public void SetDevice(BidEnum.EDeviceType device) { _device = device; }
        public void SetAdRankBegin(int adrankbegin) { _adrankbegin = adrankbegin; }
        public void SetAdRankEnd(int adrankend) { _adrankend = adrankend; }
        public void SetType(BidEnum.EBiddingRulesType type) { _type = type; }
        public void SetRankType(int ranktype) { _ranktype = ranktype; }
        public void SetMaxBid(double maxbid) { _maxbid = maxbid; }
        public void SetMaxBidType(BidEnum.EFixedBidType maxbidtype) { _maxbidtype = maxbidtype; }
        public void SetIsEnableEstimate(int isenableestimate) { _isenableestimate = isenableestimate; }
        public void SetRegionType(BidEnum.ERegionType regiontype) { _regiontype = regiontype; }
        public void SetRegion(int region) { _region = region; }
        public void SetDefaultRegion(int defaultregion) { _defaultregion = defaultregion; }
        public void SetMinBid(double minbid) { _minbid = minbid; }
        public void SetWays(BidEnum.EBiddingWays ways) { _ways = ways; }
        public void SetPriority(BidEnum.EPriority priority) { _priority = priority; }
        public void SetStrategy(BidEnum.EBiddingRulesStrategy strategy) { _strategy = strategy; }
        public void SetRestorePrice(double restoreprice) { _restoreprice = restoreprice; }
        public void SetIntervalStart(long intervalstart) { _intervalstart = intervalstart; }
        public void SetIntervalEnd(long intervalend) { _intervalend = intervalend; }
        public void SetCreateTime(DateTime createtime) { _createtime = createtime; }
        public void SetUpdateTime(DateTime updatetime) { _updatetime = updatetime; }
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
        public static string GetColumnString(EBidTimeIntervalRules column)
        {
            return column.ToString();
        }

    }
}
