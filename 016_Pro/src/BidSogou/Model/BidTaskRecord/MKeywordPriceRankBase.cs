/*
 * Holds one keyword price-and-rank record as a bindable object. Each value sits in a protected
 * backing field, and a matching protected flag records whether that value has been written through
 * its public property. Property setters turn the flag on at every call but raise PropertyChanged
 * only when the value really differs. The Set methods write the field directly, with no flag and
 * no event. Identity rests on RankDetailuuid alone, through ToString, GetHashCode and Equals,
 * while GetColumnString yields the same names the setters announce and Copy rebuilds a base-type
 * record through the public setters.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using static Pro.Bidding.Enum.BidEnum;
namespace Pro.BidSogou.Model.BidTaskRecord
{
    /// <summary>
    /// Implements INotifyPropertyChanged so observers can follow each public value property. The Is
    /// properties and the Set methods change state without sending any notification.
    /// </summary>
    public class MKeywordPriceRankBase : INotifyPropertyChanged
    {
        /// <summary>
        /// Backing fields for the public value properties. They hold the type defaults until a
        /// setter or Set method writes them: null for strings, zero for numbers, DateTime.MinValue
        /// for the dates and the zero value for the enum.
        /// </summary>
        protected string     _rankdetailuuid  ;
        protected long     _accountid  ;
        protected string     _taskuuid  ;
        protected long     _keywordid  ;
        protected DateTime     _searchdate  ;
        protected string     _keywordname  ;
        protected long     _groupid  ;
        protected string     _groupname  ;
        protected long     _planid  ;
        protected string     _planname  ;
        protected string     _areacode  ;
        protected string     _areaname  ;
        protected int     _device  ;
        protected int     _priceratiotype  ;
        protected double     _priceratio  ;
        protected double     _pcprice  ;
        protected double     _mbprice  ;
        /// <summary>
        /// Typed with the fully qualified enum name; like any enum field it starts at the
        /// underlying value 0, whether or not a member with that value exists.
        /// </summary>
        protected Pro.Bidding.Enum.BidEnum.EPostionType     _postion  ;
        protected int     _rank  ;
        protected int     _qualityscope  ;
        protected int     _matchtype  ;
        protected DateTime     _createtime  ;
        /// <summary>
        /// Assignment flags, one per backing field, all false on construction. A setter turns its
        /// flag on even when the new value equals the old one, so a flag reports that a property
        /// was written, not that it changed. Outside a subclass, only the matching Is property can
        /// turn it off again.
        /// </summary>
        protected bool _isrankdetailuuid = false;
        protected bool _isaccountid = false;
        protected bool _istaskuuid = false;
        protected bool _iskeywordid = false;
        protected bool _issearchdate = false;
        protected bool _iskeywordname = false;
        protected bool _isgroupid = false;
        protected bool _isgroupname = false;
        protected bool _isplanid = false;
        protected bool _isplanname = false;
        protected bool _isareacode = false;
        protected bool _isareaname = false;
        protected bool _isdevice = false;
        protected bool _ispriceratiotype = false;
        protected bool _ispriceratio = false;
        protected bool _ispcprice = false;
        protected bool _ismbprice = false;
        protected bool _ispostion = false;
        protected bool _isrank = false;
        protected bool _isqualityscope = false;
        protected bool _ismatchtype = false;
        protected bool _iscreatetime = false;

        public virtual string RankDetailuuid
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return _rankdetailuuid; }
            // The flag is set before the comparison, so assigning the current value still counts
            // as an assignment. String != compares contents, so replacing a string with an equal
            // copy raises no event. Going from null to an empty string does raise one, because
            // null and "" differ here even though ToString treats them alike.
            [MethodImpl(MethodImplOptions.NoInlining)] set 
            {
                _isrankdetailuuid = true;
                if (value != _rankdetailuuid)
                {
                    _rankdetailuuid = value;
                    NotifyPropertyChanged("RankDetailuuid");
                }
            }
        }
        public virtual long AccountId
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return _accountid; }
            // For numeric values the rule is plain value comparison. Assigning 5 to a fresh record
            // sets IsAccountId and fires PropertyChanged("AccountId"). Assigning 5 again leaves
            // IsAccountId true and fires nothing. Assigning 0 to a fresh record also fires
            // nothing, since 0 is already the default, but it still marks the flag.
            [MethodImpl(MethodImplOptions.NoInlining)] set 
            {
                _isaccountid = true;
                if (value != _accountid)
                {
                    _accountid = value;
                    NotifyPropertyChanged("AccountId");
                }
            }
        }
        public virtual string Taskuuid
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return _taskuuid; }
            // Same pattern as RankDetailuuid, with contents compared. The name passed to
            // NotifyPropertyChanged must match the property name exactly for bound observers to
            // react, and GetColumnString returns the same spelling.
            [MethodImpl(MethodImplOptions.NoInlining)] set 
            {
                _istaskuuid = true;
                if (value != _taskuuid)
                {
                    _taskuuid = value;
                    NotifyPropertyChanged("Taskuuid");
                }
            }
        }
        public virtual long KeywordId
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return _keywordid; }
            [MethodImpl(MethodImplOptions.NoInlining)] set 
            {
                _iskeywordid = true;
                if (value != _keywordid)
                {
                    _keywordid = value;
                    NotifyPropertyChanged("KeywordId");
                }
            }
        }
        public virtual DateTime SearchDate
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return _searchdate; }
            // DateTime comparison looks only at ticks. A new value that differs from the stored
            // one only in its Kind therefore counts as equal: the field keeps the old value and
            // Kind, no event fires, and only the flag is set.
            [MethodImpl(MethodImplOptions.NoInlining)] set 
            {
                _issearchdate = true;
                if (value != _searchdate)
                {
                    _searchdate = value;
                    NotifyPropertyChanged("SearchDate");
                }
            }
        }
        public virtual string KeywordName
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return _keywordname; }
            // The string is stored as given, with no trimming and no null check, so null is
            // accepted and reported as a change when the previous value was non-null.
            [MethodImpl(MethodImplOptions.NoInlining)] set 
            {
                _iskeywordname = true;
                if (value != _keywordname)
                {
                    _keywordname = value;
                    NotifyPropertyChanged("KeywordName");
                }
            }
        }
        public virtual long GroupId
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return _groupid; }
            // The id is stored as given; zero and negative values pass through unchecked, and
            // assigning 0 to a fresh record raises no event.
            [MethodImpl(MethodImplOptions.NoInlining)] set 
            {
                _isgroupid = true;
                if (value != _groupid)
                {
                    _groupid = value;
                    NotifyPropertyChanged("GroupId");
                }
            }
        }
        public virtual string GroupName
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return _groupname; }
            [MethodImpl(MethodImplOptions.NoInlining)] set 
            {
                _isgroupname = true;
                if (value != _groupname)
                {
                    _groupname = value;
                    NotifyPropertyChanged("GroupName");
                }
            }
        }
        public virtual long PlanId
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return _planid; }
            [MethodImpl(MethodImplOptions.NoInlining)] set 
            {
                _isplanid = true;
                if (value != _planid)
                {
                    _planid = value;
                    NotifyPropertyChanged("PlanId");
                }
            }
        }
        public virtual string PlanName
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return _planname; }
            [MethodImpl(MethodImplOptions.NoInlining)] set 
            {
                _isplanname = true;
                if (value != _planname)
                {
                    _planname = value;
                    NotifyPropertyChanged("PlanName");
                }
            }
        }
        public virtual string AreaCode
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return _areacode; }
            [MethodImpl(MethodImplOptions.NoInlining)] set 
            {
                _isareacode = true;
                if (value != _areacode)
                {
                    _areacode = value;
                    NotifyPropertyChanged("AreaCode");
                }
            }
        }
        public virtual string AreaName
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return _areaname; }
            [MethodImpl(MethodImplOptions.NoInlining)] set 
            {
                _isareaname = true;
                if (value != _areaname)
                {
                    _areaname = value;
                    NotifyPropertyChanged("AreaName");
                }
            }
        }
        public virtual int Device
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return _device; }
            // The setter accepts any int without a range check, so an unexpected value is stored
            // and announced like any other.
            [MethodImpl(MethodImplOptions.NoInlining)] set 
            {
                _isdevice = true;
                if (value != _device)
                {
                    _device = value;
                    NotifyPropertyChanged("Device");
                }
            }
        }
        public virtual int PriceRatioType
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return _priceratiotype; }
            // Takes any int unchecked. The setter does not tie this value to PriceRatio, and each
            // one changes and notifies on its own.
            [MethodImpl(MethodImplOptions.NoInlining)] set 
            {
                _ispriceratiotype = true;
                if (value != _priceratiotype)
                {
                    _priceratiotype = value;
                    NotifyPropertyChanged("PriceRatioType");
                }
            }
        }
        public virtual double PriceRatio
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return _priceratio; }
            // Double comparison follows IEEE rules. NaN never equals itself, so assigning NaN over
            // a stored NaN writes the field and raises PropertyChanged every time. 0.0 and -0.0
            // count as equal, so replacing one with the other changes nothing but the flag.
            [MethodImpl(MethodImplOptions.NoInlining)] set 
            {
                _ispriceratio = true;
                if (value != _priceratio)
                {
                    _priceratio = value;
                    NotifyPropertyChanged("PriceRatio");
                }
            }
        }
        public virtual double PCPrice
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return _pcprice; }
            // The same double comparison applies. A value that differs only in its last bit, for
            // example from rounding in a calculation, counts as a change and raises the event.
            [MethodImpl(MethodImplOptions.NoInlining)] set 
            {
                _ispcprice = true;
                if (value != _pcprice)
                {
                    _pcprice = value;
                    NotifyPropertyChanged("PCPrice");
                }
            }
        }
        public virtual double MBPrice
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return _mbprice; }
            [MethodImpl(MethodImplOptions.NoInlining)] set 
            {
                _ismbprice = true;
                if (value != _mbprice)
                {
                    _mbprice = value;
                    NotifyPropertyChanged("MBPrice");
                }
            }
        }
        public virtual Pro.Bidding.Enum.BidEnum.EPostionType Postion
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return _postion; }
            // Enum values compare by their underlying number. An integer cast to EPostionType that
            // matches no declared member is stored and announced like a named one.
            [MethodImpl(MethodImplOptions.NoInlining)] set 
            {
                _ispostion = true;
                if (value != _postion)
                {
                    _postion = value;
                    NotifyPropertyChanged("Postion");
                }
            }
        }
        public virtual int Rank
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return _rank; }
            // Any int is accepted, including zero and negative numbers. On a fresh record,
            // assigning 0 sets IsRank but raises no event.
            [MethodImpl(MethodImplOptions.NoInlining)] set 
            {
                _isrank = true;
                if (value != _rank)
                {
                    _rank = value;
                    NotifyPropertyChanged("Rank");
                }
            }
        }
        public virtual int QualityScope
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return _qualityscope; }
            [MethodImpl(MethodImplOptions.NoInlining)] set 
            {
                _isqualityscope = true;
                if (value != _qualityscope)
                {
                    _qualityscope = value;
                    NotifyPropertyChanged("QualityScope");
                }
            }
        }
        public virtual int MatchType
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return _matchtype; }
            // Stored as a raw int with no mapping or validation; the meaning of each number is not
            // defined in this class.
            [MethodImpl(MethodImplOptions.NoInlining)] set 
            {
                _ismatchtype = true;
                if (value != _matchtype)
                {
                    _matchtype = value;
                    NotifyPropertyChanged("MatchType");
                }
            }
        }
        public virtual DateTime CreateTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return _createtime; }
            // Behaves like SearchDate: a value equal in ticks but different in Kind is ignored,
            // apart from setting IsCreateTime.
            [MethodImpl(MethodImplOptions.NoInlining)] set 
            {
                _iscreatetime = true;
                if (value != _createtime)
                {
                    _createtime = value;
                    NotifyPropertyChanged("CreateTime");
                }
            }
        }
        #region Extend Property
        /// <summary>
        /// The Is properties read or overwrite the assignment flags without touching the value or
        /// raising PropertyChanged. Setting one to false makes the record report that property as
        /// unassigned while the stored value stays as it is.
        /// </summary>
        public bool IsRankDetailuuid
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return _isrankdetailuuid; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { _isrankdetailuuid = value; }
        }
        public bool IsAccountId
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return _isaccountid; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { _isaccountid = value; }
        }
        public bool IsTaskuuid
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return _istaskuuid; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { _istaskuuid = value; }
        }
        public bool IsKeywordId
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return _iskeywordid; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { _iskeywordid = value; }
        }
        public bool IsSearchDate
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return _issearchdate; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { _issearchdate = value; }
        }
        public bool IsKeywordName
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return _iskeywordname; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { _iskeywordname = value; }
        }
        public bool IsGroupId
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return _isgroupid; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { _isgroupid = value; }
        }
        public bool IsGroupName
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return _isgroupname; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { _isgroupname = value; }
        }
        public bool IsPlanId
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return _isplanid; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { _isplanid = value; }
        }
        public bool IsPlanName
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return _isplanname; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { _isplanname = value; }
        }
        public bool IsAreaCode
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return _isareacode; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { _isareacode = value; }
        }
        public bool IsAreaName
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return _isareaname; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { _isareaname = value; }
        }
        public bool IsDevice
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return _isdevice; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { _isdevice = value; }
        }
        public bool IsPriceRatioType
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return _ispriceratiotype; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { _ispriceratiotype = value; }
        }
        public bool IsPriceRatio
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return _ispriceratio; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { _ispriceratio = value; }
        }
        public bool IsPCPrice
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return _ispcprice; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { _ispcprice = value; }
        }
        public bool IsMBPrice
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return _ismbprice; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { _ismbprice = value; }
        }
        public bool IsPostion
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return _ispostion; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { _ispostion = value; }
        }
        public bool IsRank
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return _isrank; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { _isrank = value; }
        }
        public bool IsQualityScope
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return _isqualityscope; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { _isqualityscope = value; }
        }
        public bool IsMatchType
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return _ismatchtype; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { _ismatchtype = value; }
        }
        public bool IsCreateTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return _iscreatetime; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { _iscreatetime = value; }
        }
        #endregion
        #region Set方法。 
        /// <summary>
        /// The Set methods write only the backing field. The matching Is flag keeps its previous
        /// state and no PropertyChanged fires. After SetRank(3) on a fresh record, Rank returns 3
        /// but IsRank is still false and observers have not been told.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] public void SetRankDetailuuid(string rankdetailuuid){this._rankdetailuuid = rankdetailuuid; }
        [MethodImpl(MethodImplOptions.NoInlining)] public void SetAccountId(long accountid){this._accountid = accountid; }
        [MethodImpl(MethodImplOptions.NoInlining)] public void SetTaskuuid(string taskuuid){this._taskuuid = taskuuid; }
        [MethodImpl(MethodImplOptions.NoInlining)] public void SetKeywordId(long keywordid){this._keywordid = keywordid; }
        [MethodImpl(MethodImplOptions.NoInlining)] public void SetSearchDate(DateTime searchdate){this._searchdate = searchdate; }
        [MethodImpl(MethodImplOptions.NoInlining)] public void SetKeywordName(string keywordname){this._keywordname = keywordname; }
        [MethodImpl(MethodImplOptions.NoInlining)] public void SetGroupId(long groupid){this._groupid = groupid; }
        [MethodImpl(MethodImplOptions.NoInlining)] public void SetGroupName(string groupname){this._groupname = groupname; }
        [MethodImpl(MethodImplOptions.NoInlining)] public void SetPlanId(long planid){this._planid = planid; }
        [MethodImpl(MethodImplOptions.NoInlining)] public void SetPlanName(string planname){this._planname = planname; }
        [MethodImpl(MethodImplOptions.NoInlining)] public void SetAreaCode(string areacode){this._areacode = areacode; }
        [MethodImpl(MethodImplOptions.NoInlining)] public void SetAreaName(string areaname){this._areaname = areaname; }
        [MethodImpl(MethodImplOptions.NoInlining)] public void SetDevice(int device){this._device = device; }
        [MethodImpl(MethodImplOptions.NoInlining)] public void SetPriceRatioType(int priceratiotype){this._priceratiotype = priceratiotype; }
        [MethodImpl(MethodImplOptions.NoInlining)] public void SetPriceRatio(double priceratio){this._priceratio = priceratio; }
        [MethodImpl(MethodImplOptions.NoInlining)] public void SetPCPrice(double pcprice){this._pcprice = pcprice; }
        [MethodImpl(MethodImplOptions.NoInlining)] public void SetMBPrice(double mbprice){this._mbprice = mbprice; }
        /// <summary>
        /// Like the other Set methods, this bypasses the virtual property, so a subclass that
        /// overrides Postion's setter is not called here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] public void SetPostion(Pro.Bidding.Enum.BidEnum.EPostionType postion){this._postion = postion; }
        [MethodImpl(MethodImplOptions.NoInlining)] public void SetRank(int rank){this._rank = rank; }
        [MethodImpl(MethodImplOptions.NoInlining)] public void SetQualityScope(int qualityscope){this._qualityscope = qualityscope; }
        [MethodImpl(MethodImplOptions.NoInlining)] public void SetMatchType(int matchtype){this._matchtype = matchtype; }
        [MethodImpl(MethodImplOptions.NoInlining)] public void SetCreateTime(DateTime createtime){this._createtime = createtime; }
    #endregion
        #region 数据变更事件
        /// <summary>
        /// Subscribers receive the public property name as PropertyName, the same string
        /// GetColumnString returns for that column.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void NotifyPropertyChanged(string info)
        {
            // With no subscriber the event is null and the call does nothing. Otherwise handlers
            // run synchronously inside the setter, so the setter returns only after every handler
            // has finished.
            if (PropertyChanged != null) { PropertyChanged(this, new PropertyChangedEventArgs(info)); }
        }
        #endregion
        /// <summary>
        /// Returns RankDetailuuid, or an empty string when that field has not been assigned.
        /// GetHashCode and Equals both build on this value.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            return RankDetailuuid ?? string.Empty;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int GetHashCode()
        {
            // Hashes the ToString result, so a record with a null RankDetailuuid and one with an
            // empty RankDetailuuid share a hash code. The hash follows RankDetailuuid, so changing
            // RankDetailuuid while the record is a key in a hash-based collection leaves it filed
            // under its old hash.
            return this.ToString().GetHashCode();
        }
        /// <summary>
        /// Equality holds only when obj has the same runtime type as this record. The check then
        /// compares the RankDetailuuid strings. Two records with the same RankDetailuuid are therefore equal
        /// whatever their other fields hold.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool Equals(object obj)
        {
            // GetType compares exact runtime types, so a subclass instance never equals a base
            // instance, even with the same RankDetailuuid.
            if (obj == null || this.GetType() != obj.GetType())
            {
                return false;
            }
            // Comparing the ToString results makes a null RankDetailuuid equal to an empty one.
            // The string == operator compares contents with ordinal rules, so case differences
            // make two records unequal.
            return this.ToString() == obj.ToString();
        }
        /// <summary>
        /// Each case returns the property name exactly as the setters pass it to
        /// NotifyPropertyChanged. A returned name can therefore be matched against
        /// PropertyChangedEventArgs.PropertyName. Any value not listed here, such as an integer
        /// cast to the enum, falls to the default branch and throws a plain Exception instead of
        /// returning null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetColumnString(Pro.BidSogou.Model.BidTaskRecord.ColumnName.EKeywordPriceRank column)
        {
            switch (column)
            {
                case ColumnName.EKeywordPriceRank.RankDetailuuid: return "RankDetailuuid";
                case ColumnName.EKeywordPriceRank.AccountId: return "AccountId";
                case ColumnName.EKeywordPriceRank.Taskuuid: return "Taskuuid";
                case ColumnName.EKeywordPriceRank.KeywordId: return "KeywordId";
                case ColumnName.EKeywordPriceRank.SearchDate: return "SearchDate";
                case ColumnName.EKeywordPriceRank.KeywordName: return "KeywordName";
                case ColumnName.EKeywordPriceRank.GroupId: return "GroupId";
                case ColumnName.EKeywordPriceRank.GroupName: return "GroupName";
                case ColumnName.EKeywordPriceRank.PlanId: return "PlanId";
                case ColumnName.EKeywordPriceRank.PlanName: return "PlanName";
                case ColumnName.EKeywordPriceRank.AreaCode: return "AreaCode";
                case ColumnName.EKeywordPriceRank.AreaName: return "AreaName";
                case ColumnName.EKeywordPriceRank.Device: return "Device";
                case ColumnName.EKeywordPriceRank.PriceRatioType: return "PriceRatioType";
                case ColumnName.EKeywordPriceRank.PriceRatio: return "PriceRatio";
                case ColumnName.EKeywordPriceRank.PCPrice: return "PCPrice";
                case ColumnName.EKeywordPriceRank.MBPrice: return "MBPrice";
                case ColumnName.EKeywordPriceRank.Postion: return "Postion";
                case ColumnName.EKeywordPriceRank.Rank: return "Rank";
                case ColumnName.EKeywordPriceRank.QualityScope: return "QualityScope";
                case ColumnName.EKeywordPriceRank.MatchType: return "MatchType";
                case ColumnName.EKeywordPriceRank.CreateTime: return "CreateTime";
                default: throw new Exception("ColumnName Is Undefined");
            }
        }
        /// <summary>
        /// Builds a new MKeywordPriceRankBase even when called on a subclass. The copy's runtime
        /// type is then the base type, and Equals between a derived source and its copy returns
        /// false. The getters are virtual, so a subclass override decides what value is read for
        /// each property.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MKeywordPriceRankBase Copy()
        {
            // The fresh record has no PropertyChanged subscribers, so the notifications raised by
            // the assignments below reach no one, and the source's subscribers are not carried
            // over.
            MKeywordPriceRankBase KeywordPriceRank = new MKeywordPriceRankBase();
            // Assigning through the public setters turns on every Is flag in the copy, whatever
            // the source's flags were. A source whose RankDetailuuid was never assigned gives a
            // copy with RankDetailuuid null but IsRankDetailuuid true. Strings are reference
            // types, so both records point at the same immutable string instances.
            KeywordPriceRank.RankDetailuuid = this.RankDetailuuid;
            KeywordPriceRank.AccountId = this.AccountId;
            KeywordPriceRank.Taskuuid = this.Taskuuid;
            KeywordPriceRank.KeywordId = this.KeywordId;
            KeywordPriceRank.SearchDate = this.SearchDate;
            KeywordPriceRank.KeywordName = this.KeywordName;
            KeywordPriceRank.GroupId = this.GroupId;
            KeywordPriceRank.GroupName = this.GroupName;
            KeywordPriceRank.PlanId = this.PlanId;
            KeywordPriceRank.PlanName = this.PlanName;
            KeywordPriceRank.AreaCode = this.AreaCode;
            KeywordPriceRank.AreaName = this.AreaName;
            KeywordPriceRank.Device = this.Device;
            KeywordPriceRank.PriceRatioType = this.PriceRatioType;
            KeywordPriceRank.PriceRatio = this.PriceRatio;
            KeywordPriceRank.PCPrice = this.PCPrice;
            KeywordPriceRank.MBPrice = this.MBPrice;
            KeywordPriceRank.Postion = this.Postion;
            KeywordPriceRank.Rank = this.Rank;
            KeywordPriceRank.QualityScope = this.QualityScope;
            KeywordPriceRank.MatchType = this.MatchType;
            KeywordPriceRank.CreateTime = this.CreateTime;
            // The copy shares RankDetailuuid with the source, so on a base-type source it compares
            // equal to the source and hashes the same.
            return KeywordPriceRank;
        }
    }
}
