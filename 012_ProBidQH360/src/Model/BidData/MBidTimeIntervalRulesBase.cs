/*
 * Holds one rule row of the BidTimeIntervalRules table as 23 protected fields, each exposed
 * through a virtual property that raises PropertyChanged when its value changes. Every property
 * setter also sets a matching bool flag, even when the new value equals the old one, so the flags
 * record which members were assigned since construction rather than which changed. The Is...
 * properties read and reset those flags, while the Set... methods write fields directly and leave
 * both flags and events untouched. Identity rests on IntervalID alone: ToString, GetHashCode and
 * Equals all derive from it, and Copy builds a new base-type instance through the property
 * setters, so every flag on the copy ends up true.
 */
using System;
using System.Xml.Serialization;
using static Pro.Bidding.Enum.BidEnum;
using Pro.Common;
using Pro.Common.Log;
using System.ComponentModel;
using Pro.BidQH360.Model.BidData.ColumnName;
namespace Pro.BidQH360.Model.BidData
{
    /// <summary>
    /// Not sealed, and every data property is virtual, so subclasses can override getters and
    /// setters; Copy and Equals both depend on the runtime type, as noted there.
    /// </summary>
    public class MBidTimeIntervalRulesBase : INotifyPropertyChanged
    {
        /// <summary>
        /// Being const, this value is copied into each assembly that references it at compile time,
        /// so changing it needs those assemblies rebuilt.
        /// </summary>
        public const string TableName = "BidTimeIntervalRules";

        #region ---------------变量-------------
        /// <summary>
        /// 递增ID 主键 
        /// </summary>
        protected Int64 _intervalid;
        /// <summary>
        /// 关键词ID 
        /// </summary>
        protected Int64 _keywordid;
        /// <summary>
        /// 设备 1PC， 2移动(1,2) 
        /// </summary>
        protected  EDeviceType _device;
        /// <summary>
        /// 广告位置string(-2-15) 
        /// </summary>
        protected Int32 _adrankbegin;
        /// <summary>
        /// 广告位置end 
        /// </summary>
        protected Int32 _adrankend;
        /// <summary>
        /// 规则类型 0指定位置区间，1当前目标位置(-3,5) 
        /// </summary>
        protected  EBiddingRulesType _type;
        /// <summary>
        /// 0自动排名  1代表手动排名(0,1) 
        /// </summary>
        protected  Int32 _ranktype;
        /// <summary>
        /// 最高出价 
        /// </summary>
        protected Double _maxbid;
        /// <summary>
        /// 最高类型0绝对最高，1相对出价最高 
        /// </summary>
        protected  EFixedBidType _maxbidtype;
        /// <summary>
        /// 质量度是否参与计算并落库 
        /// </summary>
        protected Int32 _isenableestimate;
        /// <summary>
        /// 地域类型 1默认 2城市, 0全国 
        /// </summary>
        protected  ERegionType _regiontype;
        /// <summary>
        /// 城市地域字符串Ex: jz_110000|jz_310000 
        /// </summary>
        protected Int32 _region;
        /// <summary>
        /// 默认地域字符串Ex: jz_110000|jz_310000 
        /// </summary>
        protected Int32 _defaultregion;
        /// <summary>
        /// 最低出价 
        /// </summary>
        protected Double _minbid;
        /// <summary>
        /// 出价方式2最大化点击、1最大化排名(1,2) 
        /// </summary>
        protected  EBiddingWays _ways;
        /// <summary>
        /// 优先级 低High=1000,Max=5000 
        /// </summary>
        protected  EPriority _priority;
        /// <summary>
        /// 规则策略 竞争最激烈时段8、竞争时段6、默认4（更小者），竞争最小时段3、竞争最不激烈时段1 
        /// </summary>
        protected  EBiddingRulesStrategy _strategy;
        /// <summary>
        /// 恢复底价 
        /// </summary>
        protected Double _restoreprice;
        /// <summary>
        /// 时间区间起 
        /// </summary>
        protected Int64 _intervalstart;
        /// <summary>
        /// 时间区间止 
        /// </summary>
        protected Int64 _intervalend;
        /// <summary>
        /// 创建时间 
        /// </summary>
        protected DateTime _createtime;
        /// <summary>
        /// 最后修改时间 
        /// </summary>
        protected DateTime _updatetime;
        /// <summary>
        /// 最低出价类型0绝对最低，1相对出价最低 
        /// </summary>
        protected  EFixedBidType _minbidtype;

        /// <summary>
        /// Assignment flags, one per data field, all false after construction. A property setter
        /// sets its flag to true on every call, including calls that store the same value, while
        /// the matching Set... method leaves it unchanged. For example, setting MaxBid to 0 on a
        /// fresh object raises no PropertyChanged, since 0 equals the default, but still makes
        /// IsMaxBid true.
        /// </summary>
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
        #endregion
        #region ---------------属性-------------
        /// <summary>
        /// 递增ID 主键 
        /// </summary>
        public virtual Int64 IntervalID
        {
            // Getters return the field with no side effects; reading a property never touches its
            // flag.
            get { return this._intervalid; }
            set
            {
                // The flag is set before the comparison, so it marks that the property was
                // assigned, not that its value changed; every setter below keeps this same order.
                this._isintervalid = true;
                // Only a real change passes, so assigning the same ID again raises no event.
                if (value != _intervalid)
                {
                    this._intervalid = value;
                    // The string passed is the property name, the same text GetColumnString
                    // returns for the matching enum member; listeners use it to tell which
                    // property changed.
                    NotifyPropertyChanged("IntervalID");
                }
            }
        }
        /// <summary>
        /// 关键词ID 
        /// </summary>
        public virtual Int64 KeywordID
        {
            get { return this._keywordid; }
            set
            {
                this._iskeywordid = true;
                if (value != _keywordid)
                {
                    this._keywordid = value;
                    NotifyPropertyChanged("KeywordID");
                }
            }
        }
        /// <summary>
        /// 设备 1PC， 2移动(1,2) 
        /// </summary>
        public virtual EDeviceType Device
        {
            get { return this._device; }
            set
            {
                this._isdevice = true;
                // Enum values compare by their underlying number, so any integer cast to
                // EDeviceType is stored and notified with no check that it is a defined member.
                if (value != _device)
                {
                    this._device = value;
                    NotifyPropertyChanged("Device");
                }
            }
        }
        /// <summary>
        /// 广告位置string(-2-15) 
        /// </summary>
        public virtual Int32 AdRankBegin
        {
            get { return this._adrankbegin; }
            set
            {
                this._isadrankbegin = true;
                // No range check is made, and nothing compares AdRankBegin with AdRankEnd, so a
                // begin greater than the end is stored as given.
                if (value != _adrankbegin)
                {
                    this._adrankbegin = value;
                    NotifyPropertyChanged("AdRankBegin");
                }
            }
        }
        /// <summary>
        /// 广告位置end 
        /// </summary>
        public virtual Int32 AdRankEnd
        {
            get { return this._adrankend; }
            set
            {
                this._isadrankend = true;
                if (value != _adrankend)
                {
                    this._adrankend = value;
                    NotifyPropertyChanged("AdRankEnd");
                }
            }
        }
        /// <summary>
        /// 规则类型 0指定位置区间，1当前目标位置(-3,5) 
        /// </summary>
        public virtual EBiddingRulesType Type
        {
            get { return this._type; }
            set
            {
                // As with the other enum properties, the flag is set even when the same Type is
                // assigned again.
                this._istype = true;
                if (value != _type)
                {
                    this._type = value;
                    NotifyPropertyChanged("Type");
                }
            }
        }
        /// <summary>
        /// 0自动排名  1代表手动排名(0,1) 
        /// </summary>
        public virtual Int32 RankType
        {
            get { return this._ranktype; }
            set
            {
                this._isranktype = true;
                if (value != _ranktype)
                {
                    this._ranktype = value;
                    NotifyPropertyChanged("RankType");
                }
            }
        }
        /// <summary>
        /// 最高出价 
        /// </summary>
        public virtual Double MaxBid
        {
            get { return this._maxbid; }
            set
            {
                this._ismaxbid = true;
                // Plain double comparison: assigning NaN when the field already holds NaN still
                // counts as a change and raises the event again, since NaN never equals itself,
                // while 0.0 and -0.0 compare equal and raise nothing.
                if (value != _maxbid)
                {
                    this._maxbid = value;
                    NotifyPropertyChanged("MaxBid");
                }
            }
        }
        /// <summary>
        /// 最高类型0绝对最高，1相对出价最高 
        /// </summary>
        public virtual EFixedBidType MaxBidType
        {
            get { return this._maxbidtype; }
            set
            {
                this._ismaxbidtype = true;
                if (value != _maxbidtype)
                {
                    this._maxbidtype = value;
                    NotifyPropertyChanged("MaxBidType");
                }
            }
        }
        /// <summary>
        /// 质量度是否参与计算并落库 
        /// </summary>
        public virtual Int32 IsEnableEstimate
        {
            get { return this._isenableestimate; }
            set
            {
                // The flag for IsEnableEstimate is named _isisenableestimate, the Is prefix added
                // to a name that already starts with Is; IsIsEnableEstimate exposes it.
                this._isisenableestimate = true;
                // IsEnableEstimate is an Int32 rather than a bool, so any integer is accepted and
                // compared numerically.
                if (value != _isenableestimate)
                {
                    this._isenableestimate = value;
                    NotifyPropertyChanged("IsEnableEstimate");
                }
            }
        }
        /// <summary>
        /// 地域类型 1默认 2城市, 0全国 
        /// </summary>
        public virtual ERegionType RegionType
        {
            get { return this._regiontype; }
            set
            {
                this._isregiontype = true;
                if (value != _regiontype)
                {
                    this._regiontype = value;
                    NotifyPropertyChanged("RegionType");
                }
            }
        }
        /// <summary>
        /// 城市地域字符串Ex: jz_110000|jz_310000 
        /// </summary>
        public virtual Int32 Region
        {
            get { return this._region; }
            set
            {
                this._isregion = true;
                if (value != _region)
                {
                    this._region = value;
                    NotifyPropertyChanged("Region");
                }
            }
        }
        /// <summary>
        /// 默认地域字符串Ex: jz_110000|jz_310000 
        /// </summary>
        public virtual Int32 DefaultRegion
        {
            get { return this._defaultregion; }
            set
            {
                this._isdefaultregion = true;
                if (value != _defaultregion)
                {
                    this._defaultregion = value;
                    NotifyPropertyChanged("DefaultRegion");
                }
            }
        }
        /// <summary>
        /// 最低出价 
        /// </summary>
        public virtual Double MinBid
        {
            get { return this._minbid; }
            set
            {
                this._isminbid = true;
                // MinBid and MaxBid are stored independently; nothing here checks that MinBid is
                // at most MaxBid or applies MinBidType or MaxBidType to them.
                if (value != _minbid)
                {
                    this._minbid = value;
                    NotifyPropertyChanged("MinBid");
                }
            }
        }
        /// <summary>
        /// 出价方式2最大化点击、1最大化排名(1,2) 
        /// </summary>
        public virtual EBiddingWays Ways
        {
            get { return this._ways; }
            set
            {
                this._isways = true;
                if (value != _ways)
                {
                    this._ways = value;
                    NotifyPropertyChanged("Ways");
                }
            }
        }
        /// <summary>
        /// 优先级 低High=1000,Max=5000 
        /// </summary>
        public virtual EPriority Priority
        {
            get { return this._priority; }
            set
            {
                this._ispriority = true;
                if (value != _priority)
                {
                    this._priority = value;
                    NotifyPropertyChanged("Priority");
                }
            }
        }
        /// <summary>
        /// 规则策略 竞争最激烈时段8、竞争时段6、默认4（更小者），竞争最小时段3、竞争最不激烈时段1 
        /// </summary>
        public virtual EBiddingRulesStrategy Strategy
        {
            get { return this._strategy; }
            set
            {
                this._isstrategy = true;
                if (value != _strategy)
                {
                    this._strategy = value;
                    NotifyPropertyChanged("Strategy");
                }
            }
        }
        /// <summary>
        /// 恢复底价 
        /// </summary>
        public virtual Double RestorePrice
        {
            get { return this._restoreprice; }
            set
            {
                this._isrestoreprice = true;
                if (value != _restoreprice)
                {
                    this._restoreprice = value;
                    NotifyPropertyChanged("RestorePrice");
                }
            }
        }
        /// <summary>
        /// 时间区间起 
        /// </summary>
        public virtual Int64 IntervalStart
        {
            get { return this._intervalstart; }
            set
            {
                this._isintervalstart = true;
                // IntervalStart and IntervalEnd are set independently with no ordering check, so a
                // start later than the end is kept as given.
                if (value != _intervalstart)
                {
                    this._intervalstart = value;
                    NotifyPropertyChanged("IntervalStart");
                }
            }
        }
        /// <summary>
        /// 时间区间止 
        /// </summary>
        public virtual Int64 IntervalEnd
        {
            get { return this._intervalend; }
            set
            {
                this._isintervalend = true;
                if (value != _intervalend)
                {
                    this._intervalend = value;
                    NotifyPropertyChanged("IntervalEnd");
                }
            }
        }
        /// <summary>
        /// 创建时间 
        /// </summary>
        public virtual DateTime CreateTime
        {
            get { return this._createtime; }
            set
            {
                this._iscreatetime = true;
                // DateTime equality compares ticks only and ignores Kind, so assigning the same
                // instant with a different Kind neither stores the new value nor raises the event,
                // though the flag is still set.
                if (value != _createtime)
                {
                    this._createtime = value;
                    NotifyPropertyChanged("CreateTime");
                }
            }
        }
        /// <summary>
        /// 最后修改时间 
        /// </summary>
        public virtual DateTime UpdateTime
        {
            get { return this._updatetime; }
            set
            {
                this._isupdatetime = true;
                if (value != _updatetime)
                {
                    this._updatetime = value;
                    NotifyPropertyChanged("UpdateTime");
                }
            }
        }
        /// <summary>
        /// 最低出价类型0绝对最低，1相对出价最低 
        /// </summary>
        public virtual EFixedBidType MinBidType
        {
            get { return this._minbidtype; }
            set
            {
                this._isminbidtype = true;
                if (value != _minbidtype)
                {
                    this._minbidtype = value;
                    NotifyPropertyChanged("MinBidType");
                }
            }
        }

        /// <summary>
        /// Plain read/write accessors over the assignment flags: reading one tells whether its data
        /// property was assigned through its setter since construction or since the flag was last
        /// cleared. Writing one raises no event and does not touch the data field, and nothing in
        /// this class clears a flag after the constructor.
        /// </summary>
        public bool IsIntervalID
        {
            get { return this._isintervalid; }
            set { this._isintervalid = value; }
        }
        public bool IsKeywordID
        {
            get { return this._iskeywordid; }
            set { this._iskeywordid = value; }
        }
        public bool IsDevice
        {
            get { return this._isdevice; }
            set { this._isdevice = value; }
        }
        public bool IsAdRankBegin
        {
            get { return this._isadrankbegin; }
            set { this._isadrankbegin = value; }
        }
        public bool IsAdRankEnd
        {
            get { return this._isadrankend; }
            set { this._isadrankend = value; }
        }
        public bool IsType
        {
            get { return this._istype; }
            set { this._istype = value; }
        }
        public bool IsRankType
        {
            get { return this._isranktype; }
            set { this._isranktype = value; }
        }
        public bool IsMaxBid
        {
            get { return this._ismaxbid; }
            set { this._ismaxbid = value; }
        }
        public bool IsMaxBidType
        {
            get { return this._ismaxbidtype; }
            set { this._ismaxbidtype = value; }
        }
        /// <summary>
        /// The doubled Is mirrors the IsEnableEstimate property it tracks.
        /// </summary>
        public bool IsIsEnableEstimate
        {
            get { return this._isisenableestimate; }
            set { this._isisenableestimate = value; }
        }
        public bool IsRegionType
        {
            get { return this._isregiontype; }
            set { this._isregiontype = value; }
        }
        public bool IsRegion
        {
            get { return this._isregion; }
            set { this._isregion = value; }
        }
        public bool IsDefaultRegion
        {
            get { return this._isdefaultregion; }
            set { this._isdefaultregion = value; }
        }
        public bool IsMinBid
        {
            get { return this._isminbid; }
            set { this._isminbid = value; }
        }
        public bool IsWays
        {
            get { return this._isways; }
            set { this._isways = value; }
        }
        public bool IsPriority
        {
            get { return this._ispriority; }
            set { this._ispriority = value; }
        }
        public bool IsStrategy
        {
            get { return this._isstrategy; }
            set { this._isstrategy = value; }
        }
        public bool IsRestorePrice
        {
            get { return this._isrestoreprice; }
            set { this._isrestoreprice = value; }
        }
        public bool IsIntervalStart
        {
            get { return this._isintervalstart; }
            set { this._isintervalstart = value; }
        }
        public bool IsIntervalEnd
        {
            get { return this._isintervalend; }
            set { this._isintervalend = value; }
        }
        public bool IsCreateTime
        {
            get { return this._iscreatetime; }
            set { this._iscreatetime = value; }
        }
        public bool IsUpdateTime
        {
            get { return this._isupdatetime; }
            set { this._isupdatetime = value; }
        }
        public bool IsMinBidType
        {
            get { return this._isminbidtype; }
            set { this._isminbidtype = value; }
        }
        #endregion

        #region ---------------SetProperty函数，用于批量更新数据----------------
        /// <summary>
        /// Each Set... method writes its field directly: no PropertyChanged is raised and the Is
        /// flag keeps its previous value. For example, SetMaxBid(5) on a fresh object leaves MaxBid
        /// at 5 but IsMaxBid false, whereas the MaxBid setter would make the flag true and notify
        /// subscribers.
        /// </summary>
        public void SetIntervalID(Int64 intervalid)
        {
            this._intervalid = intervalid;
        }
        public void SetKeywordID(Int64 keywordid)
        {
            this._keywordid = keywordid;
        }
        public void SetDevice(EDeviceType device)
        {
            this._device = device;
        }
        public void SetAdRankBegin(Int32 adrankbegin)
        {
            this._adrankbegin = adrankbegin;
        }
        public void SetAdRankEnd(Int32 adrankend)
        {
            this._adrankend = adrankend;
        }
        public void SetType(EBiddingRulesType type)
        {
            this._type = type;
        }
        public void SetRankType(Int32 ranktype)
        {
            this._ranktype = ranktype;
        }
        public void SetMaxBid(Double maxbid)
        {
            this._maxbid = maxbid;
        }
        public void SetMaxBidType(EFixedBidType maxbidtype)
        {
            this._maxbidtype = maxbidtype;
        }
        public void SetIsEnableEstimate(Int32 isenableestimate)
        {
            this._isenableestimate = isenableestimate;
        }
        public void SetRegionType(ERegionType regiontype)
        {
            this._regiontype = regiontype;
        }
        public void SetRegion(Int32 region)
        {
            this._region = region;
        }
        public void SetDefaultRegion(Int32 defaultregion)
        {
            this._defaultregion = defaultregion;
        }
        public void SetMinBid(Double minbid)
        {
            this._minbid = minbid;
        }
        public void SetWays(EBiddingWays ways)
        {
            this._ways = ways;
        }
        public void SetPriority(EPriority priority)
        {
            this._priority = priority;
        }
        public void SetStrategy(EBiddingRulesStrategy strategy)
        {
            this._strategy = strategy;
        }
        public void SetRestorePrice(Double restoreprice)
        {
            this._restoreprice = restoreprice;
        }
        public void SetIntervalStart(Int64 intervalstart)
        {
            this._intervalstart = intervalstart;
        }
        public void SetIntervalEnd(Int64 intervalend)
        {
            this._intervalend = intervalend;
        }
        public void SetCreateTime(DateTime createtime)
        {
            this._createtime = createtime;
        }
        public void SetUpdateTime(DateTime updatetime)
        {
            this._updatetime = updatetime;
        }
        public void SetMinBidType(EFixedBidType minbidtype)
        {
            this._minbidtype = minbidtype;
        }
        #endregion

        #region ---------------PropertyChanged-------------
        /// <summary>
        /// For NotifyPropertyChanged
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Call all subscribers to PropertyChanged
        /// </summary>
        /// <param name="info"></param>
        protected void NotifyPropertyChanged(String info)
        {
            // With no subscribers the event field is null, and the check avoids a
            // NullReferenceException; this is the case during Copy, where the new instance has no
            // handlers yet.
            if (PropertyChanged != null)
            {
                // Handlers run synchronously on the caller's thread before the setter returns, in
                // subscription order; an exception from a handler propagates out of the setter
                // after the field has already been updated.
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }
        #endregion

        #region ---------------基础重载############################
        public override string ToString()
        {
            // Returns IntervalID in decimal form, so 42 gives "42", and any instance whose ID was
            // never set gives "0".
            return this.IntervalID.ToString();
        }

        public override int GetHashCode()
        {
            // Hashes the ToString text, so the result depends only on IntervalID: two rules with
            // IntervalID 42 hash alike whatever their other fields hold. String hash codes are not
            // guaranteed stable across processes, so the value only has meaning within one run.
            // Because IntervalID has a public setter, changing it on an object held in a
            // hash-based collection changes that object's hash.
            return this.ToString().GetHashCode();
        }

        /// <summary>
        /// Because Copy always creates the base type, a copy taken from a subclass instance fails
        /// the type check here and is unequal to its source, even with the same IntervalID.
        /// </summary>
        public override bool Equals(object obj)
        {
            // Only an object of exactly the same runtime type as this one can be equal; instances
            // of different types are never equal, even with the same IntervalID. Past that check, equality
            // compares GetHashCode results, which come from IntervalID alone. For example, two
            // rules with IntervalID 42 are equal even if their bids, keywords or time spans
            // differ.
            if (obj == null || this.GetType() != obj.GetType())
                return false;
            else
                return this.GetHashCode() == obj.GetHashCode();
        }
        #endregion

        #region ---------------工具函数----------------
        /// <summary>
        /// 获得快捷列名称的字符
        /// </summary>
        /// <param name="column"></param>
        /// <returns></returns>
        public static string GetColumnString(EBidTimeIntervalRules column)
        {
            // Maps each column enum member to the property name of the same spelling, which is
            // also the text the matching setter passes to NotifyPropertyChanged.
            switch (column)
            {
                case EBidTimeIntervalRules.IntervalID: return "IntervalID";
                case EBidTimeIntervalRules.KeywordID: return "KeywordID";
                case EBidTimeIntervalRules.Device: return "Device";
                case EBidTimeIntervalRules.AdRankBegin: return "AdRankBegin";
                case EBidTimeIntervalRules.AdRankEnd: return "AdRankEnd";
                case EBidTimeIntervalRules.Type: return "Type";
                case EBidTimeIntervalRules.RankType: return "RankType";
                case EBidTimeIntervalRules.MaxBid: return "MaxBid";
                case EBidTimeIntervalRules.MaxBidType: return "MaxBidType";
                case EBidTimeIntervalRules.IsEnableEstimate: return "IsEnableEstimate";
                case EBidTimeIntervalRules.RegionType: return "RegionType";
                case EBidTimeIntervalRules.Region: return "Region";
                case EBidTimeIntervalRules.DefaultRegion: return "DefaultRegion";
                case EBidTimeIntervalRules.MinBid: return "MinBid";
                case EBidTimeIntervalRules.Ways: return "Ways";
                case EBidTimeIntervalRules.Priority: return "Priority";
                case EBidTimeIntervalRules.Strategy: return "Strategy";
                case EBidTimeIntervalRules.RestorePrice: return "RestorePrice";
                case EBidTimeIntervalRules.IntervalStart: return "IntervalStart";
                case EBidTimeIntervalRules.IntervalEnd: return "IntervalEnd";
                case EBidTimeIntervalRules.CreateTime: return "CreateTime";
                case EBidTimeIntervalRules.UpdateTime: return "UpdateTime";
                case EBidTimeIntervalRules.MinBidType: return "MinBidType";
                // A value with no case, such as an integer cast to EBidTimeIntervalRules, lands
                // here and throws a plain System.Exception whose message ends with that value's
                // ToString text.
                default: throw new Exception("没有找到对应的类型！选择的类型是" + column.ToString());
            }
        }
        #endregion

        #region ---------------复制函数，返回一个副本----------------
        public MBidTimeIntervalRulesBase Copy()
        {
            // Always constructs the base type rather than this.GetType(), so copying a subclass
            // instance yields a plain MBidTimeIntervalRulesBase, and any state declared in a
            // subclass is not carried over.
            MBidTimeIntervalRulesBase rtn = new MBidTimeIntervalRulesBase();
            // Values go through the public setters, so every Is flag on the copy becomes true
            // whatever the source's flags were; the source's flags are not copied. The getters
            // read here are virtual, so an overriding getter in a subclass supplies the value that
            // gets copied.
            rtn.IntervalID = this.IntervalID;
            rtn.KeywordID = this.KeywordID;
            rtn.Device = this.Device;
            rtn.AdRankBegin = this.AdRankBegin;
            rtn.AdRankEnd = this.AdRankEnd;
            rtn.Type = this.Type;
            rtn.RankType = this.RankType;
            rtn.MaxBid = this.MaxBid;
            rtn.MaxBidType = this.MaxBidType;
            rtn.IsEnableEstimate = this.IsEnableEstimate;
            rtn.RegionType = this.RegionType;
            rtn.Region = this.Region;
            rtn.DefaultRegion = this.DefaultRegion;
            rtn.MinBid = this.MinBid;
            rtn.Ways = this.Ways;
            rtn.Priority = this.Priority;
            rtn.Strategy = this.Strategy;
            rtn.RestorePrice = this.RestorePrice;
            rtn.IntervalStart = this.IntervalStart;
            rtn.IntervalEnd = this.IntervalEnd;
            rtn.CreateTime = this.CreateTime;
            rtn.UpdateTime = this.UpdateTime;
            rtn.MinBidType = this.MinBidType;
            // The copy starts with no event subscribers; handlers attached to the source are not
            // carried over and must be attached to it separately.
            return rtn;
        }
        #endregion
        #region ---------------Constructor functions-------------

        /// <summary>
        /// Data fields keep their default values: 0 for the numbers and enums, DateTime.MinValue
        /// for the two times.
        /// </summary>
        public MBidTimeIntervalRulesBase()
        {
            // These assignments store false, the value the flags already hold as field defaults,
            // so a new object reports no property as assigned.
            _isintervalid = false;
            _iskeywordid = false;
            _isdevice = false;
            _isadrankbegin = false;
            _isadrankend = false;
            _istype = false;
            _isranktype = false;
            _ismaxbid = false;
            _ismaxbidtype = false;
            _isisenableestimate = false;
            _isregiontype = false;
            _isregion = false;
            _isdefaultregion = false;
            _isminbid = false;
            _isways = false;
            _ispriority = false;
            _isstrategy = false;
            _isrestoreprice = false;
            _isintervalstart = false;
            _isintervalend = false;
            _iscreatetime = false;
            _isupdatetime = false;
            _isminbidtype = false;
        }
        #endregion
    }
}
