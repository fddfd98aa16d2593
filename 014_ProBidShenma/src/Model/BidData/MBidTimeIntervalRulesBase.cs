/*
 * Holds one record of the BidTimeIntervalRules table as a change-tracking object. Each column is
 * stored in a protected field with a matching flag. Assigning through a public property always
 * sets the flag, and raises PropertyChanged only when the stored value actually changes. The Set
 * methods write the field alone, leaving the flag and listeners untouched. ToString, GetHashCode
 * and Equals all identify a record by IntervalID alone. Copy builds a fresh instance through the
 * property setters, and GetColumnString turns a column enum member into its column name.
 */
namespace Pro.BidShenma.Model.BidData
{
    // ----------------------------------------------------------------------
    public class MBidTimeIntervalRulesBase : System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// 表名
        /// </summary>
        public const string TableName = "BidTimeIntervalRules";

        // ------------------------------------------------------------------
        protected long _intervalid;
        protected long _keywordid;
        protected Pro.Bidding.Enum.BidEnum.EDeviceType _device;
        /// <summary>
        /// AdRankBegin and AdRankEnd are kept as two independent ints; no code here compares one
        /// with the other.
        /// </summary>
        protected int _adrankbegin;
        protected int _adrankend;
        protected Pro.Bidding.Enum.BidEnum.EBiddingRulesType _type;
        protected int _ranktype;
        /// <summary>
        /// MaxBid, MinBid and RestorePrice are doubles compared with != in their setters, so
        /// floating-point equality rules decide whether a change event fires.
        /// </summary>
        protected double _maxbid;
        protected Pro.Bidding.Enum.BidEnum.EFixedBidType _maxbidtype;
        protected int _isenableestimate;
        protected Pro.Bidding.Enum.BidEnum.ERegionType _regiontype;
        protected int _region;
        protected int _defaultregion;
        protected double _minbid;
        protected Pro.Bidding.Enum.BidEnum.EBiddingWays _ways;
        protected Pro.Bidding.Enum.BidEnum.EPriority _priority;
        protected Pro.Bidding.Enum.BidEnum.EBiddingRulesStrategy _strategy;
        protected double _restoreprice;
        /// <summary>
        /// IntervalStart and IntervalEnd are stored as raw longs with no ordering check between
        /// them.
        /// </summary>
        protected long _intervalstart;
        protected long _intervalend;
        protected System.DateTime _createtime;
        protected System.DateTime _updatetime;
        protected Pro.Bidding.Enum.BidEnum.EFixedBidType _minbidtype;

        // Flags are set when the property is assigned
        protected bool _isintervalid;
        /// <summary>
        /// Each flag starts false from the constructor and becomes true on the first assignment
        /// through its property. The value assigned does not matter: assigning the type's default
        /// still sets the flag.
        /// </summary>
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

        // ------------------------------------------------------------------
        /// <Description>Properties and flags
        /// </Description>
        public virtual long IntervalID
        {
            get { return _intervalid; }
            // The flag is set before the comparison, so it records that an assignment happened
            // rather than that the value changed. Example: a new instance has IntervalID 0;
            // assigning 0 sets IsIntervalID to true but raises no event, because the value is
            // unchanged.
            set
            {
                this._isintervalid = true;
                // Skipping equal values keeps bound listeners from getting redundant
                // PropertyChanged events. The same set-flag, compare, then notify order is
                // repeated in every property below.
                if(value != this._intervalid)
                {
                    this._intervalid = value;
                    // The string passed here must match the property's name exactly, since
                    // listeners match on it; renaming the property without updating this literal
                    // silences its notifications.
                    this.NotifyPropertyChanged("IntervalID");
                }
            }
        }
        public virtual long KeywordID
        {
            get { return _keywordid; }
            set
            {
                this._iskeywordid = true;
                if(value != this._keywordid)
                {
                    this._keywordid = value;
                    this.NotifyPropertyChanged("KeywordID");
                }
            }
        }
        public virtual Pro.Bidding.Enum.BidEnum.EDeviceType Device
        {
            get { return _device; }
            set
            {
                this._isdevice = true;
                // Enum values compare by their underlying number, so assigning a numeric value
                // that has no named member is stored and notified like any other.
                if(value != this._device)
                {
                    this._device = value;
                    this.NotifyPropertyChanged("Device");
                }
            }
        }
        public virtual int AdRankBegin
        {
            get { return _adrankbegin; }
            set
            {
                this._isadrankbegin = true;
                if(value != this._adrankbegin)
                {
                    this._adrankbegin = value;
                    this.NotifyPropertyChanged("AdRankBegin");
                }
            }
        }
        public virtual int AdRankEnd
        {
            get { return _adrankend; }
            set
            {
                this._isadrankend = true;
                if(value != this._adrankend)
                {
                    this._adrankend = value;
                    this.NotifyPropertyChanged("AdRankEnd");
                }
            }
        }
        public virtual Pro.Bidding.Enum.BidEnum.EBiddingRulesType Type
        {
            get { return _type; }
            set
            {
                this._istype = true;
                if(value != this._type)
                {
                    this._type = value;
                    this.NotifyPropertyChanged("Type");
                }
            }
        }
        public virtual int RankType
        {
            get { return _ranktype; }
            set
            {
                this._isranktype = true;
                if(value != this._ranktype)
                {
                    this._ranktype = value;
                    this.NotifyPropertyChanged("RankType");
                }
            }
        }
        public virtual double MaxBid
        {
            get { return _maxbid; }
            set
            {
                this._ismaxbid = true;
                // Because NaN never equals itself, assigning NaN when MaxBid is already NaN still
                // passes this check and raises PropertyChanged again on every such assignment.
                if(value != this._maxbid)
                {
                    this._maxbid = value;
                    this.NotifyPropertyChanged("MaxBid");
                }
            }
        }
        public virtual Pro.Bidding.Enum.BidEnum.EFixedBidType MaxBidType
        {
            get { return _maxbidtype; }
            set
            {
                this._ismaxbidtype = true;
                if(value != this._maxbidtype)
                {
                    this._maxbidtype = value;
                    this.NotifyPropertyChanged("MaxBidType");
                }
            }
        }
        public virtual int IsEnableEstimate
        {
            get { return _isenableestimate; }
            set
            {
                this._isisenableestimate = true;
                // IsEnableEstimate is an int rather than a bool, so any integer is accepted and
                // stored as given.
                if(value != this._isenableestimate)
                {
                    this._isenableestimate = value;
                    this.NotifyPropertyChanged("IsEnableEstimate");
                }
            }
        }
        public virtual Pro.Bidding.Enum.BidEnum.ERegionType RegionType
        {
            get { return _regiontype; }
            set
            {
                this._isregiontype = true;
                if(value != this._regiontype)
                {
                    this._regiontype = value;
                    this.NotifyPropertyChanged("RegionType");
                }
            }
        }
        public virtual int Region
        {
            get { return _region; }
            set
            {
                this._isregion = true;
                if(value != this._region)
                {
                    this._region = value;
                    this.NotifyPropertyChanged("Region");
                }
            }
        }
        public virtual double MinBid
        {
            get { return _minbid; }
            set
            {
                this._isminbid = true;
                if(value != this._minbid)
                {
                    this._minbid = value;
                    this.NotifyPropertyChanged("MinBid");
                }
            }
        }
        public virtual Pro.Bidding.Enum.BidEnum.EBiddingWays Ways
        {
            get { return _ways; }
            set
            {
                this._isways = true;
                if(value != this._ways)
                {
                    this._ways = value;
                    this.NotifyPropertyChanged("Ways");
                }
            }
        }
        public virtual Pro.Bidding.Enum.BidEnum.EPriority Priority
        {
            get { return _priority; }
            set
            {
                this._ispriority = true;
                if(value != this._priority)
                {
                    this._priority = value;
                    this.NotifyPropertyChanged("Priority");
                }
            }
        }
        public virtual Pro.Bidding.Enum.BidEnum.EBiddingRulesStrategy Strategy
        {
            get { return _strategy; }
            set
            {
                this._isstrategy = true;
                if(value != this._strategy)
                {
                    this._strategy = value;
                    this.NotifyPropertyChanged("Strategy");
                }
            }
        }
        public virtual double RestorePrice
        {
            get { return _restoreprice; }
            set
            {
                this._isrestoreprice = true;
                if(value != this._restoreprice)
                {
                    this._restoreprice = value;
                    this.NotifyPropertyChanged("RestorePrice");
                }
            }
        }
        public virtual long IntervalStart
        {
            get { return _intervalstart; }
            set
            {
                this._isintervalstart = true;
                if(value != this._intervalstart)
                {
                    this._intervalstart = value;
                    this.NotifyPropertyChanged("IntervalStart");
                }
            }
        }
        public virtual long IntervalEnd
        {
            get { return _intervalend; }
            set
            {
                this._isintervalend = true;
                if(value != this._intervalend)
                {
                    this._intervalend = value;
                    this.NotifyPropertyChanged("IntervalEnd");
                }
            }
        }
        public virtual System.DateTime CreateTime
        {
            get { return _createtime; }
            set
            {
                this._iscreatetime = true;
                // DateTime equality compares ticks only and ignores Kind. Assigning the same
                // instant with a different Kind therefore raises no event and keeps the previously
                // stored Kind.
                if(value != this._createtime)
                {
                    this._createtime = value;
                    this.NotifyPropertyChanged("CreateTime");
                }
            }
        }
        public virtual System.DateTime UpdateTime
        {
            get { return _updatetime; }
            set
            {
                this._isupdatetime = true;
                if(value != this._updatetime)
                {
                    this._updatetime = value;
                    this.NotifyPropertyChanged("UpdateTime");
                }
            }
        }
        public virtual Pro.Bidding.Enum.BidEnum.EFixedBidType MinBidType
        {
            get { return _minbidtype; }
            set
            {
                this._isminbidtype = true;
                if(value != this._minbidtype)
                {
                    this._minbidtype = value;
                    this.NotifyPropertyChanged("MinBidType");
                }
            }
        }
        /// <summary>
        /// These flag properties read and write the flags directly. Setting one to false forgets
        /// that the matching property was assigned. Setting one to true marks it without touching
        /// the value or raising PropertyChanged. IsDefaultRegion has a flag but no matching value
        /// property, so only this accessor changes it.
        /// </summary>
        public bool IsIntervalID { get => _isintervalid; set => _isintervalid = value; }
        public bool IsKeywordID { get => _iskeywordid; set => _iskeywordid = value; }
        public bool IsDevice { get => _isdevice; set => _isdevice = value; }
        public bool IsAdRankBegin { get => _isadrankbegin; set => _isadrankbegin = value; }
        public bool IsAdRankEnd { get => _isadrankend; set => _isadrankend = value; }
        public bool IsType { get => _istype; set => _istype = value; }
        public bool IsRankType { get => _isranktype; set => _isranktype = value; }
        public bool IsMaxBid { get => _ismaxbid; set => _ismaxbid = value; }
        public bool IsMaxBidType { get => _ismaxbidtype; set => _ismaxbidtype = value; }
        public bool IsIsEnableEstimate { get => _isisenableestimate; set => _isisenableestimate = value; }
        public bool IsRegionType { get => _isregiontype; set => _isregiontype = value; }
        public bool IsRegion { get => _isregion; set => _isregion = value; }
        public bool IsDefaultRegion { get => _isdefaultregion; set => _isdefaultregion = value; }
        public bool IsMinBid { get => _isminbid; set => _isminbid = value; }
        public bool IsWays { get => _isways; set => _isways = value; }
        public bool IsPriority { get => _ispriority; set => _ispriority = value; }
        public bool IsStrategy { get => _isstrategy; set => _isstrategy = value; }
        public bool IsRestorePrice { get => _isrestoreprice; set => _isrestoreprice = value; }
        public bool IsIntervalStart { get => _isintervalstart; set => _isintervalstart = value; }
        public bool IsIntervalEnd { get => _isintervalend; set => _isintervalend = value; }
        public bool IsCreateTime { get => _iscreatetime; set => _iscreatetime = value; }
        public bool IsUpdateTime { get => _isupdatetime; set => _isupdatetime = value; }
        public bool IsMinBidType { get => _isminbidtype; set => _isminbidtype = value; }


        // ------------------------------------------------------------------
        /// <Description>Other procedures
        /// </Description>
        public void SetIntervalID(long intervalid)
        {
            // Unlike the IntervalID property, this writes the field without setting IsIntervalID
            // and without notifying listeners. A value loaded this way stays unflagged, and bound
            // listeners do not see it. Every Set method in this section follows the same pattern.
            this._intervalid = intervalid;
        }
        public void SetKeywordID(long keywordid)
        {
            this._keywordid = keywordid;
        }
        public void SetDevice(Pro.Bidding.Enum.BidEnum.EDeviceType device)
        {
            this._device = device;
        }
        public void SetAdRankBegin(int adrankbegin)
        {
            this._adrankbegin = adrankbegin;
        }
        public void SetAdRankEnd(int adrankend)
        {
            this._adrankend = adrankend;
        }
        public void SetType(Pro.Bidding.Enum.BidEnum.EBiddingRulesType type)
        {
            this._type = type;
        }
        public void SetRankType(int ranktype)
        {
            this._ranktype = ranktype;
        }
        public void SetMaxBid(double maxbid)
        {
            this._maxbid = maxbid;
        }
        public void SetMaxBidType(Pro.Bidding.Enum.BidEnum.EFixedBidType maxbidtype)
        {
            this._maxbidtype = maxbidtype;
        }
        public void SetIsEnableEstimate(int isenableestimate)
        {
            this._isenableestimate = isenableestimate;
        }
        public void SetRegionType(Pro.Bidding.Enum.BidEnum.ERegionType regiontype)
        {
            this._regiontype = regiontype;
        }
        public void SetRegion(int region)
        {
            this._region = region;
        }
        public void SetDefaultRegion(int defaultregion)
        {
            // SetDefaultRegion is the only member here that writes _defaultregion, and, like the
            // other Set methods, it leaves IsDefaultRegion unchanged.
            this._defaultregion = defaultregion;
        }
        public void SetMinBid(double minbid)
        {
            this._minbid = minbid;
        }
        public void SetWays(Pro.Bidding.Enum.BidEnum.EBiddingWays ways)
        {
            this._ways = ways;
        }
        public void SetPriority(Pro.Bidding.Enum.BidEnum.EPriority priority)
        {
            this._priority = priority;
        }
        public void SetStrategy(Pro.Bidding.Enum.BidEnum.EBiddingRulesStrategy strategy)
        {
            this._strategy = strategy;
        }
        public void SetRestorePrice(double restoreprice)
        {
            this._restoreprice = restoreprice;
        }
        public void SetIntervalStart(long intervalstart)
        {
            this._intervalstart = intervalstart;
        }
        public void SetIntervalEnd(long intervalend)
        {
            this._intervalend = intervalend;
        }
        public void SetCreateTime(System.DateTime createtime)
        {
            this._createtime = createtime;
        }
        public void SetUpdateTime(System.DateTime updatetime)
        {
            this._updatetime = updatetime;
        }
        public void SetMinBidType(Pro.Bidding.Enum.BidEnum.EFixedBidType minbidtype)
        {
            this._minbidtype = minbidtype;
        }
        // ------------------------------------------------------------------
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Shared by all property setters to raise PropertyChanged with the changed property's
        /// name.
        /// </summary>
        protected void NotifyPropertyChanged(string info)
        {
            // With no subscribers the event field is null, so the check makes notification a no-op
            // rather than a NullReferenceException.
            if(PropertyChanged != null)
            {
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(info));
            }
        }
        // ------------------------------------------------------------------
        public override string ToString()
        {
            // The text form is just the decimal IntervalID, for example 1005 gives "1005"; the
            // other fields play no part. GetHashCode and Equals build on this string.
            return IntervalID.ToString();
        }

        /// <summary>
        /// The hash is the string hash of ToString, so it depends only on IntervalID and changes
        /// whenever IntervalID changes. An instance held as a key in a hash-based collection should
        /// not have its IntervalID changed while stored.
        /// </summary>
        public override int GetHashCode()
        {
            return this.ToString().GetHashCode();
        }

        /// <summary>
        /// Two instances with the same IntervalID compare equal even when every other field
        /// differs. For example, two records with IntervalID 7 but different MaxBid values are
        /// equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            // The runtime type of obj must be exactly this base class, so an instance of any
            // derived type passed as obj returns false. Past that check, equality is decided by
            // comparing the IntervalID-based hash codes.
            if(obj == null || obj.GetType() != typeof(MBidTimeIntervalRulesBase))
                return false;
            else
                return this.GetHashCode() == obj.GetHashCode();
        }

        /// <summary>
        /// Maps each listed column enum member to its column name string. Each name returned
        /// matches the name of the corresponding property.
        /// </summary>
        public static string GetColumnString(ColumnName.EBidTimeIntervalRules column)
        {
            switch(column)
            {
                case ColumnName.EBidTimeIntervalRules.IntervalID:
                    return "IntervalID";
                case ColumnName.EBidTimeIntervalRules.KeywordID:
                    return "KeywordID";
                case ColumnName.EBidTimeIntervalRules.Device:
                    return "Device";
                case ColumnName.EBidTimeIntervalRules.AdRankBegin:
                    return "AdRankBegin";
                case ColumnName.EBidTimeIntervalRules.AdRankEnd:
                    return "AdRankEnd";
                case ColumnName.EBidTimeIntervalRules.Type:
                    return "Type";
                case ColumnName.EBidTimeIntervalRules.RankType:
                    return "RankType";
                case ColumnName.EBidTimeIntervalRules.MaxBid:
                    return "MaxBid";
                case ColumnName.EBidTimeIntervalRules.MaxBidType:
                    return "MaxBidType";
                case ColumnName.EBidTimeIntervalRules.IsEnableEstimate:
                    return "IsEnableEstimate";
                case ColumnName.EBidTimeIntervalRules.RegionType:
                    return "RegionType";
                case ColumnName.EBidTimeIntervalRules.Region:
                    return "Region";
                case ColumnName.EBidTimeIntervalRules.MinBid:
                    return "MinBid";
                case ColumnName.EBidTimeIntervalRules.Ways:
                    return "Ways";
                case ColumnName.EBidTimeIntervalRules.Priority:
                    return "Priority";
                case ColumnName.EBidTimeIntervalRules.Strategy:
                    return "Strategy";
                case ColumnName.EBidTimeIntervalRules.RestorePrice:
                    return "RestorePrice";
                case ColumnName.EBidTimeIntervalRules.IntervalStart:
                    return "IntervalStart";
                case ColumnName.EBidTimeIntervalRules.IntervalEnd:
                    return "IntervalEnd";
                case ColumnName.EBidTimeIntervalRules.CreateTime:
                    return "CreateTime";
                case ColumnName.EBidTimeIntervalRules.UpdateTime:
                    return "UpdateTime";
                case ColumnName.EBidTimeIntervalRules.MinBidType:
                    return "MinBidType";
            }

            // Reached only when the switch matches no case, for example an integer cast to the
            // enum that names no member, or a member not listed above. Callers get a plain
            // System.Exception rather than an argument exception.
            throw new System.Exception("参数错误");
        }

        /// <summary>
        /// Copy always returns an instance of this base class, even when called on a derived
        /// object, so members added by a derived class are not carried over. Reads on the source go
        /// through the virtual getters, so overrides on the source affect the copied values.
        /// </summary>
        public MBidTimeIntervalRulesBase Copy()
        {
            // The new instance has no PropertyChanged subscribers yet, so the setter calls below
            // raise no visible events.
            MBidTimeIntervalRulesBase r = new MBidTimeIntervalRulesBase();
            // Assigning through the properties rather than the Set methods marks each assigned
            // property's flag on the copy, whatever the source's flags were. Example: copying an
            // instance whose IsKeywordID is false still yields a copy with IsKeywordID true.
            r.IntervalID = IntervalID;
            r.KeywordID = KeywordID;
            r.Device = Device;
            r.AdRankBegin = AdRankBegin;
            r.AdRankEnd = AdRankEnd;
            r.Type = Type;
            r.RankType = RankType;
            r.MaxBid = MaxBid;
            r.MaxBidType = MaxBidType;
            r.IsEnableEstimate = IsEnableEstimate;
            r.RegionType = RegionType;
            r.Region = Region;
            r.MinBid = MinBid;
            r.Ways = Ways;
            r.Priority = Priority;
            r.Strategy = Strategy;
            r.RestorePrice = RestorePrice;
            r.IntervalStart = IntervalStart;
            r.IntervalEnd = IntervalEnd;
            r.CreateTime = CreateTime;
            r.UpdateTime = UpdateTime;
            r.MinBidType = MinBidType;

            // The copy shares no mutable state with the source: every value copied here is a
            // number, an enum or a DateTime.
            return r;
        }

        /// <summary>
        /// Starts with every value field at its default: zero for numbers and enums,
        /// DateTime.MinValue for the two times. Every flag starts false, so the record begins with
        /// nothing marked as assigned.
        /// </summary>
        public MBidTimeIntervalRulesBase()
        {
            // These assignments match the default false a new object already has; they make the
            // starting state of each flag explicit.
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

    }
}
