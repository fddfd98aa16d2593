/*
 * Holds one keyword bid record: its identifiers and names, pause and online status, quality
 * scores, match type, initial and current bids, bid rules, and cost, click and impression figures.
 * Each value sits behind a virtual property with a protected backing field. Each data property's
 * setter marks a matching Is flag true on every call and raises PropertyChanged only when the
 * value really differs, so a listener can react to changes and a caller can later ask which
 * columns were assigned. The Set methods write the same fields without touching flags or raising
 * the event. Identity rests on UID alone: ToString returns it, and GetHashCode and Equals are
 * built on ToString. GetColumnString maps each column enum member to its property name, and Copy
 * builds a fresh base-type instance through the setters.
 */
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.ComponentModel;
using System;
using Pro.BidSogou.Model.BidTaskRecord;
using Pro.BidSogouEnum.Model.BidTaskRecord;
using PauseStatus = Pro.BidSogou.Enum.SogouEnum.PauseStatus;
using OnlineStatus = Pro.BidSogou.Enum.SogouEnum.OnlineStatus;
using MatchType = Pro.BidSogou.Enum.SogouEnum.MatchType;
using PriceRatioType = Pro.BidSogou.Enum.SogouEnum.PriceRatioType;
using EBidRKeyword = Pro.BidSogou.Model.BidTaskRecord.ColumnName.EBidRKeyword;

namespace Pro.BidSogouEnum.Model.BidTaskRecord
{
    /// <summary>
    /// 对应表：bid_r_keyword，说明：{手工修改}
    /// </summary>
    public class MBidRKeywordBase : INotifyPropertyChanged
    {
        /// <summary>
        /// UID is the identity key for ToString, GetHashCode and Equals, so changing it on an
        /// object already stored in a hash-based set or dictionary leaves the object filed under
        /// the old hash. The property is virtual, so an override here also changes what ToString,
        /// Copy and equality see.
        /// </summary>
        public virtual string UID
        {
            // NoInlining stops the JIT from inlining this accessor. Every accessor and method in
            // the class carries the same attribute.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _uid; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // The flag is set before the comparison, so assigning the current value still
                // counts as a modification. Setting UID to "a" when it already holds "a" makes
                // IsUID true but raises no event.
                _isuid = true;
                // String inequality compares contents ordinally and handles null on either side.
                // Null to null is no change, while null to an empty string is a change.
                if (value != _uid)
                {
                    _uid = value;
                    // The event name is the literal property name, the same text GetColumnString
                    // returns for EBidRKeyword.UID. Listeners that filter on that name depend on
                    // the literal and the property name staying in step.
                    NotifyPropertyChanged("UID");
                }
            }
        }
        /// <summary>
        /// Backing fields are protected, so a derived type can assign them directly. Like the Set
        /// methods, that path skips both the Is flag and PropertyChanged.
        /// </summary>
        protected string _uid;
        /// <summary>
        /// 推广词ID
        /// </summary>
        public virtual long KeywordID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _keywordid; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // The flag records that an assignment went through the property, not that the
                // value now differs from what was loaded or from what a Set method wrote.
                _iskeywordid = true;
                // Long comparison is exact. Starting from the default 0, assigning 0 raises
                // nothing, while assigning 12 raises one "KeywordID" event.
                if (value != _keywordid)
                {
                    _keywordid = value;
                    NotifyPropertyChanged("KeywordID");
                }
            }
        }
        /// <summary>
        /// Starts at 0. Apart from IsKeywordID, nothing here tells an unassigned ID from a real
        /// zero.
        /// </summary>
        protected long _keywordid;
        /// <summary>
        /// 账户ID
        /// </summary>
        public virtual long AccountID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _accountid; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _isaccountid = true;
                if (value != _accountid)
                {
                    _accountid = value;
                    // Listeners run synchronously inside this setter, after the field already
                    // holds the new value, so a handler that reads AccountID sees the updated ID.
                    NotifyPropertyChanged("AccountID");
                }
            }
        }
        protected long _accountid;
        /// <summary>
        /// 计划ID
        /// </summary>
        public virtual long PlanID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _planid; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _isplanid = true;
                // A handler that assigns the same PlanID again from inside its PropertyChanged
                // callback does not recurse, because this comparison stops the second event.
                // Assigning a different value from the handler does re-enter.
                if (value != _planid)
                {
                    _planid = value;
                    NotifyPropertyChanged("PlanID");
                }
            }
        }
        protected long _planid;
        /// <summary>
        /// 创意组ID
        /// </summary>
        public virtual long GroupID
        {
            // Getters return the field directly and have no side effects. Reading never sets or
            // clears an Is flag.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _groupid; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _isgroupid = true;
                if (value != _groupid)
                {
                    _groupid = value;
                    NotifyPropertyChanged("GroupID");
                }
            }
        }
        protected long _groupid;
        /// <summary>
        /// 推广词
        /// </summary>
        public virtual string Keyword
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _keyword; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _iskeyword = true;
                // The comparison is ordinal and case-sensitive. Changing only letter case, or
                // switching between composed and decomposed forms of the same character, counts as
                // a change and raises "Keyword".
                if (value != _keyword)
                {
                    _keyword = value;
                    NotifyPropertyChanged("Keyword");
                }
            }
        }
        protected string _keyword;
        /// <summary>
        /// 去重标记
        /// </summary>
        public virtual long KRepeatTag
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _krepeattag; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _iskrepeattag = true;
                if (value != _krepeattag)
                {
                    _krepeattag = value;
                    NotifyPropertyChanged("KRepeatTag");
                }
            }
        }
        /// <summary>
        /// Stored as a long with no range check. Any value, negative ones included, is accepted by
        /// both this property and SetKRepeatTag.
        /// </summary>
        protected long _krepeattag;
        /// <summary>
        /// 计划暂停推广 STOP
        /// </summary>
        public virtual PauseStatus Pause
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _pause; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _ispause = true;
                // Enum comparison uses the underlying integer. A value cast from an integer that
                // names no PauseStatus member is stored and announced like any other.
                if (value != _pause)
                {
                    _pause = value;
                    NotifyPropertyChanged("Pause");
                }
            }
        }
        /// <summary>
        /// Holds underlying value 0 until assigned.
        /// </summary>
        protected PauseStatus _pause;
        /// <summary>
        /// 在线状态，REJECT:审核不通过  DELETE:已删除  BUDGET_EXCEED:预算超支 ACTIVE:有效 PAUSE:暂停 DISABLE:账户暂停推广
        /// </summary>
        public virtual OnlineStatus OnlineStatus
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _onlinestatus; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _isonlinestatus = true;
                // Only a real status transition raises "OnlineStatus". Reassigning the same
                // status, for example during a repeated load through the property, still marks
                // IsOnlineStatus.
                if (value != _onlinestatus)
                {
                    _onlinestatus = value;
                    NotifyPropertyChanged("OnlineStatus");
                }
            }
        }
        protected OnlineStatus _onlinestatus;
        /// <summary>
        /// 移动质量度
        /// </summary>
        public virtual int MobileQuality
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _mobilequality; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _ismobilequality = true;
                if (value != _mobilequality)
                {
                    _mobilequality = value;
                    NotifyPropertyChanged("MobileQuality");
                }
            }
        }
        /// <summary>
        /// No range is enforced on quality values. The property accepts any int.
        /// </summary>
        protected int _mobilequality;
        /// <summary>
        /// PC质量度
        /// </summary>
        public virtual int PCQuality
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _pcquality; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _ispcquality = true;
                if (value != _pcquality)
                {
                    _pcquality = value;
                    // PC and mobile quality are tracked separately, each with its own field, flag
                    // and event name.
                    NotifyPropertyChanged("PCQuality");
                }
            }
        }
        protected int _pcquality;
        /// <summary>
        /// 默认匹配方式
        /// </summary>
        public virtual MatchType MatchType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _matchtype; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _ismatchtype = true;
                // Same enum rule as Pause: the underlying integers are compared, and an unnamed
                // value is accepted.
                if (value != _matchtype)
                {
                    _matchtype = value;
                    NotifyPropertyChanged("MatchType");
                }
            }
        }
        protected MatchType _matchtype;
        /// <summary>
        /// 关键字网页端初始出价
        /// </summary>
        public virtual double InitPCPrice
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _initpcprice; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _isinitpcprice = true;
                // Double comparison follows IEEE rules. NaN never equals itself, so assigning
                // double.NaN raises the event on every call. 0.0 and -0.0 compare equal, so
                // switching between them raises nothing and keeps the stored sign.
                if (value != _initpcprice)
                {
                    _initpcprice = value;
                    NotifyPropertyChanged("InitPCPrice");
                }
            }
        }
        /// <summary>
        /// Initial and current prices are separate fields with separate flags. Nothing here copies
        /// one into the other or keeps them related.
        /// </summary>
        protected double _initpcprice;
        /// <summary>
        /// 关键字网页端出价
        /// </summary>
        public virtual double PCPrice
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _pcprice; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _ispcprice = true;
                // Comparison is exact. Going from 1.5 to 1.5 raises nothing, but a computed 0.1 +
                // 0.2 differs from a stored 0.3 and does raise "PCPrice".
                if (value != _pcprice)
                {
                    _pcprice = value;
                    NotifyPropertyChanged("PCPrice");
                }
            }
        }
        protected double _pcprice;
        /// <summary>
        /// 关键字无线端初始出价
        /// </summary>
        public virtual double InitMobilePrice
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _initmobileprice; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _isinitmobileprice = true;
                if (value != _initmobileprice)
                {
                    _initmobileprice = value;
                    NotifyPropertyChanged("InitMobilePrice");
                }
            }
        }
        /// <summary>
        /// Independent of MobilePrice, in the same way InitPCPrice is independent of PCPrice.
        /// </summary>
        protected double _initmobileprice;
        /// <summary>
        /// 关键字无线端出价
        /// </summary>
        public virtual double MobilePrice
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _mobileprice; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _ismobileprice = true;
                if (value != _mobileprice)
                {
                    _mobileprice = value;
                    NotifyPropertyChanged("MobilePrice");
                }
            }
        }
        /// <summary>
        /// Same IEEE comparison as the PC prices, including the NaN and signed-zero cases.
        /// </summary>
        protected double _mobileprice;
        /// <summary>
        /// 出价方式，0:不参与推广 1:无词影价格  2:推广词价格  3:加价比例
        /// </summary>
        public virtual int PriceChange
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _pricechange; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _ispricechange = true;
                if (value != _pricechange)
                {
                    _pricechange = value;
                    NotifyPropertyChanged("PriceChange");
                }
            }
        }
        /// <summary>
        /// Plain int with no range check. Values outside the codes listed in the summary are stored
        /// and raised like any other.
        /// </summary>
        protected int _pricechange;
        /// <summary>
        /// 加价去向
        /// </summary>
        public virtual PriceRatioType PriceRatioType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _priceratiotype; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _ispriceratiotype = true;
                // Enum comparison by underlying integer, as with the other enum-typed properties.
                if (value != _priceratiotype)
                {
                    _priceratiotype = value;
                    NotifyPropertyChanged("PriceRatioType");
                }
            }
        }
        protected PriceRatioType _priceratiotype;
        /// <summary>
        /// 关键词加价比例
        /// </summary>
        public virtual double PriceRatio
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _priceratio; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _ispriceratio = true;
                if (value != _priceratio)
                {
                    _priceratio = value;
                    NotifyPropertyChanged("PriceRatio");
                }
            }
        }
        /// <summary>
        /// No relation to PriceChange or PriceRatioType is enforced. Each of the three can be set
        /// on its own and in any order.
        /// </summary>
        protected double _priceratio;
        /// <summary>
        /// 消费{出现变动的投放时间}
        /// </summary>
        public virtual double RCost
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _rcost; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _isrcost = true;
                if (value != _rcost)
                {
                    _rcost = value;
                    NotifyPropertyChanged("RCost");
                }
            }
        }
        /// <summary>
        /// Stored as given. No check keeps it non-negative.
        /// </summary>
        protected double _rcost;
        /// <summary>
        /// 平均点击花费{出现变动的投放时间}
        /// </summary>
        public virtual double RCpc
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _rcpc; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _isrcpc = true;
                if (value != _rcpc)
                {
                    _rcpc = value;
                    NotifyPropertyChanged("RCpc");
                }
            }
        }
        /// <summary>
        /// RCpc is stored, not computed. Setting RCost to 10 and RClick to 4 leaves RCpc at
        /// whatever it held, not 2.5.
        /// </summary>
        protected double _rcpc;
        /// <summary>
        /// 点击{出现变动的投放时间}
        /// </summary>
        public virtual long RClick
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _rclick; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _isrclick = true;
                if (value != _rclick)
                {
                    _rclick = value;
                    NotifyPropertyChanged("RClick");
                }
            }
        }
        /// <summary>
        /// Long counter with no negativity check.
        /// </summary>
        protected long _rclick;
        /// <summary>
        /// 展现{出现变动的投放时间}
        /// </summary>
        public virtual long RImpression
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _rimpression; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _isrimpression = true;
                if (value != _rimpression)
                {
                    _rimpression = value;
                    NotifyPropertyChanged("RImpression");
                }
            }
        }
        /// <summary>
        /// Same kind of counter as RClick. Nothing links the two.
        /// </summary>
        protected long _rimpression;
        /// <summary>
        /// 点击率{计算}
        /// </summary>
        public virtual double RCtr
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _rctr; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _isrctr = true;
                if (value != _rctr)
                {
                    _rctr = value;
                    NotifyPropertyChanged("RCtr");
                }
            }
        }
        /// <summary>
        /// RCtr is likewise a plain stored value. Updating RClick or RImpression leaves it
        /// unchanged until something assigns it.
        /// </summary>
        protected double _rctr;
        /// <summary>
        /// 账户名
        /// </summary>
        public virtual string AccountName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _accountname; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _isaccountname = true;
                if (value != _accountname)
                {
                    // Names are held alongside the IDs with no link. Changing AccountID leaves
                    // AccountName as it was, and the other way round.
                    _accountname = value;
                    NotifyPropertyChanged("AccountName");
                }
            }
        }
        protected string _accountname;
        /// <summary>
        /// 计划名
        /// </summary>
        public virtual string PlanName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _planname; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _isplanname = true;
                // Same ordinal string comparison as Keyword: a case-only rename is a change.
                if (value != _planname)
                {
                    _planname = value;
                    NotifyPropertyChanged("PlanName");
                }
            }
        }
        protected string _planname;
        /// <summary>
        /// 组名
        /// </summary>
        public virtual string GroupName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _groupname; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _isgroupname = true;
                // Null and empty are distinct values here, so either assignment over the other
                // raises "GroupName".
                if (value != _groupname)
                {
                    _groupname = value;
                    NotifyPropertyChanged("GroupName");
                }
            }
        }
        protected string _groupname;
        /// <summary>
        /// 访问url
        /// </summary>
        public virtual string Visiturl
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _visiturl; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _isvisiturl = true;
                if (value != _visiturl)
                {
                    // Stored exactly as given. No URL parsing or validation happens in this class.
                    _visiturl = value;
                    NotifyPropertyChanged("Visiturl");
                }
            }
        }
        protected string _visiturl;
        /// <summary>
        /// 拼音
        /// </summary>
        public virtual string Pinyin
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _pinyin; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _ispinyin = true;
                // Stored independently of Keyword. Changing Keyword does not recompute or clear
                // it.
                if (value != _pinyin)
                {
                    _pinyin = value;
                    NotifyPropertyChanged("Pinyin");
                }
            }
        }
        protected string _pinyin;
        /// <summary>
        /// 创建时间
        /// </summary>
        public virtual DateTime CreateTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _createtime; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _iscreatetime = true;
                // DateTime equality compares ticks only and ignores Kind. Assigning the same tick
                // count with a different Kind raises no event and, because the assignment is
                // inside the branch, keeps the old Kind.
                if (value != _createtime)
                {
                    _createtime = value;
                    NotifyPropertyChanged("CreateTime");
                }
            }
        }
        /// <summary>
        /// DateTime.MinValue until assigned.
        /// </summary>
        protected DateTime _createtime;
        /// <summary>
        /// 更新时间
        /// </summary>
        public virtual DateTime UpdateTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _updatetime; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _isupdatetime = true;
                // Not updated automatically when other properties change. It moves only when
                // assigned, through this setter or SetUpdateTime.
                if (value != _updatetime)
                {
                    _updatetime = value;
                    NotifyPropertyChanged("UpdateTime");
                }
            }
        }
        protected DateTime _updatetime;
        /// <summary>
        /// 属性是否有修改过
        /// </summary>
        public bool IsUID
        {
            // Starts false and turns true on the first assignment to UID through the property,
            // even one that leaves the value unchanged.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _isuid; }
            // Writes the flag directly and raises no event. Setting false lets later property
            // assignments be detected again. Setting true marks UID as assigned without touching
            // its value.
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _isuid = value; }
        }
        /// <summary>
        /// uid属性是否有修改过
        /// </summary>
        protected bool _isuid;
        /// <summary>
        /// 属性是否有修改过
        /// </summary>
        public bool IsKeywordID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _iskeywordid; }
            // Clearing this flag does not reset KeywordID itself. The value and the flag are
            // independent once written.
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _iskeywordid = value; }
        }
        /// <summary>
        /// keywordid属性是否有修改过
        /// </summary>
        protected bool _iskeywordid;
        /// <summary>
        /// 属性是否有修改过
        /// </summary>
        public bool IsAccountID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _isaccountid; }
            // The flag setter has no comparison, so writing the same value again is harmless and
            // silent.
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _isaccountid = value; }
        }
        /// <summary>
        /// accountid属性是否有修改过
        /// </summary>
        protected bool _isaccountid;
        /// <summary>
        /// 属性是否有修改过
        /// </summary>
        public bool IsPlanID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _isplanid; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _isplanid = value; }
        }
        /// <summary>
        /// planid属性是否有修改过
        /// </summary>
        protected bool _isplanid;
        /// <summary>
        /// 属性是否有修改过
        /// </summary>
        public bool IsGroupID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _isgroupid; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _isgroupid = value; }
        }
        /// <summary>
        /// groupid属性是否有修改过
        /// </summary>
        protected bool _isgroupid;
        /// <summary>
        /// 属性是否有修改过
        /// </summary>
        public bool IsKeyword
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _iskeyword; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _iskeyword = value; }
        }
        /// <summary>
        /// keyword属性是否有修改过
        /// </summary>
        protected bool _iskeyword;
        /// <summary>
        /// 属性是否有修改过
        /// </summary>
        public bool IsKRepeatTag
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _iskrepeattag; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _iskrepeattag = value; }
        }
        /// <summary>
        /// krepeattag属性是否有修改过
        /// </summary>
        protected bool _iskrepeattag;
        /// <summary>
        /// 属性是否有修改过
        /// </summary>
        public bool IsPause
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _ispause; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _ispause = value; }
        }
        /// <summary>
        /// pause属性是否有修改过
        /// </summary>
        protected bool _ispause;
        /// <summary>
        /// 属性是否有修改过
        /// </summary>
        public bool IsOnlineStatus
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _isonlinestatus; }
            // Only the OnlineStatus property setter raises this flag. SetOnlineStatus leaves it
            // alone.
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _isonlinestatus = value; }
        }
        /// <summary>
        /// onlinestatus属性是否有修改过
        /// </summary>
        protected bool _isonlinestatus;
        /// <summary>
        /// 属性是否有修改过
        /// </summary>
        public bool IsMobileQuality
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _ismobilequality; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _ismobilequality = value; }
        }
        /// <summary>
        /// mobilequality属性是否有修改过
        /// </summary>
        protected bool _ismobilequality;
        /// <summary>
        /// 属性是否有修改过
        /// </summary>
        public bool IsPCQuality
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _ispcquality; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _ispcquality = value; }
        }
        /// <summary>
        /// pcquality属性是否有修改过
        /// </summary>
        protected bool _ispcquality;
        /// <summary>
        /// 属性是否有修改过
        /// </summary>
        public bool IsMatchType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _ismatchtype; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _ismatchtype = value; }
        }
        /// <summary>
        /// matchtype属性是否有修改过
        /// </summary>
        protected bool _ismatchtype;
        /// <summary>
        /// 属性是否有修改过
        /// </summary>
        public bool IsInitPCPrice
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _isinitpcprice; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _isinitpcprice = value; }
        }
        /// <summary>
        /// initpcprice属性是否有修改过
        /// </summary>
        protected bool _isinitpcprice;
        /// <summary>
        /// 属性是否有修改过
        /// </summary>
        public bool IsPCPrice
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _ispcprice; }
            // Reports assignment, not difference. After PCPrice is assigned 1.5 over 1.5 this
            // reads true although nothing changed.
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _ispcprice = value; }
        }
        /// <summary>
        /// pcprice属性是否有修改过
        /// </summary>
        protected bool _ispcprice;
        /// <summary>
        /// 属性是否有修改过
        /// </summary>
        public bool IsInitMobilePrice
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _isinitmobileprice; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _isinitmobileprice = value; }
        }
        /// <summary>
        /// initmobileprice属性是否有修改过
        /// </summary>
        protected bool _isinitmobileprice;
        /// <summary>
        /// 属性是否有修改过
        /// </summary>
        public bool IsMobilePrice
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _ismobileprice; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _ismobileprice = value; }
        }
        /// <summary>
        /// mobileprice属性是否有修改过
        /// </summary>
        protected bool _ismobileprice;
        /// <summary>
        /// 属性是否有修改过
        /// </summary>
        public bool IsPriceChange
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _ispricechange; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _ispricechange = value; }
        }
        /// <summary>
        /// pricechange属性是否有修改过
        /// </summary>
        protected bool _ispricechange;
        /// <summary>
        /// 属性是否有修改过
        /// </summary>
        public bool IsPriceRatioType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _ispriceratiotype; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _ispriceratiotype = value; }
        }
        /// <summary>
        /// priceratiotype属性是否有修改过
        /// </summary>
        protected bool _ispriceratiotype;
        /// <summary>
        /// 属性是否有修改过
        /// </summary>
        public bool IsPriceRatio
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _ispriceratio; }
            // The flag fields are protected, so derived types can also read or reset them
            // directly.
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _ispriceratio = value; }
        }
        /// <summary>
        /// priceratio属性是否有修改过
        /// </summary>
        protected bool _ispriceratio;
        /// <summary>
        /// 属性是否有修改过
        /// </summary>
        public bool IsRCost
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _isrcost; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _isrcost = value; }
        }
        /// <summary>
        /// rcost属性是否有修改过
        /// </summary>
        protected bool _isrcost;
        /// <summary>
        /// 属性是否有修改过
        /// </summary>
        public bool IsRCpc
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _isrcpc; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _isrcpc = value; }
        }
        /// <summary>
        /// rcpc属性是否有修改过
        /// </summary>
        protected bool _isrcpc;
        /// <summary>
        /// 属性是否有修改过
        /// </summary>
        public bool IsRClick
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _isrclick; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _isrclick = value; }
        }
        /// <summary>
        /// rclick属性是否有修改过
        /// </summary>
        protected bool _isrclick;
        /// <summary>
        /// 属性是否有修改过
        /// </summary>
        public bool IsRImpression
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _isrimpression; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _isrimpression = value; }
        }
        /// <summary>
        /// rimpression属性是否有修改过
        /// </summary>
        protected bool _isrimpression;
        /// <summary>
        /// 属性是否有修改过
        /// </summary>
        public bool IsRCtr
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _isrctr; }
            // Nothing clears the flags automatically. Once true, each stays true until something
            // writes false.
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _isrctr = value; }
        }
        /// <summary>
        /// rctr属性是否有修改过
        /// </summary>
        protected bool _isrctr;
        /// <summary>
        /// 属性是否有修改过
        /// </summary>
        public bool IsAccountName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _isaccountname; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _isaccountname = value; }
        }
        /// <summary>
        /// accountname属性是否有修改过
        /// </summary>
        protected bool _isaccountname;
        /// <summary>
        /// 属性是否有修改过
        /// </summary>
        public bool IsPlanName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _isplanname; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _isplanname = value; }
        }
        /// <summary>
        /// planname属性是否有修改过
        /// </summary>
        protected bool _isplanname;
        /// <summary>
        /// 属性是否有修改过
        /// </summary>
        public bool IsGroupName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _isgroupname; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _isgroupname = value; }
        }
        /// <summary>
        /// groupname属性是否有修改过
        /// </summary>
        protected bool _isgroupname;
        /// <summary>
        /// 属性是否有修改过
        /// </summary>
        public bool IsVisiturl
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _isvisiturl; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _isvisiturl = value; }
        }
        /// <summary>
        /// visiturl属性是否有修改过
        /// </summary>
        protected bool _isvisiturl;
        /// <summary>
        /// 属性是否有修改过
        /// </summary>
        public bool IsPinyin
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _ispinyin; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _ispinyin = value; }
        }
        /// <summary>
        /// pinyin属性是否有修改过
        /// </summary>
        protected bool _ispinyin;
        /// <summary>
        /// 属性是否有修改过
        /// </summary>
        public bool IsCreateTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _iscreatetime; }
            // Set by Copy on the copied object for every property, whatever the source's flags
            // were.
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _iscreatetime = value; }
        }
        /// <summary>
        /// createtime属性是否有修改过
        /// </summary>
        protected bool _iscreatetime;
        /// <summary>
        /// 属性是否有修改过
        /// </summary>
        public bool IsUpdateTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _isupdatetime; }
            // The last flag in the set. Each data property has exactly one matching Is property
            // and field.
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _isupdatetime = value; }
        }
        /// <summary>
        /// updatetime属性是否有修改过
        /// </summary>
        protected bool _isupdatetime;
        /// <summary>
        /// 设置uid的值
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetUID(string uid)
        {
            // Writes the field only. IsUID stays as it was and no PropertyChanged is raised, even
            // when the value changes.
            _uid = uid;
        }
        /// <summary>
        /// 设置keywordid的值
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetKeywordID(long keywordid)
        {
            // If a value is written here and the property is later assigned the same value,
            // IsKeywordID is marked but no event is raised, because the comparison sees no change.
            _keywordid = keywordid;
        }
        /// <summary>
        /// 设置accountid的值
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetAccountID(long accountid)
        {
            _accountid = accountid;
        }
        /// <summary>
        /// 设置planid的值
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetPlanID(long planid)
        {
            _planid = planid;
        }
        /// <summary>
        /// 设置groupid的值
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetGroupID(long groupid)
        {
            _groupid = groupid;
        }
        /// <summary>
        /// 设置keyword的值
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetKeyword(string keyword)
        {
            // Accepts null or any string unchanged. No comparison happens here.
            _keyword = keyword;
        }
        /// <summary>
        /// 设置krepeattag的值
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetKRepeatTag(long krepeattag)
        {
            _krepeattag = krepeattag;
        }
        /// <summary>
        /// 设置pause的值
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetPause(PauseStatus pause)
        {
            // Stores any PauseStatus value, named or not, without comparison or notification.
            _pause = pause;
        }
        /// <summary>
        /// 设置onlinestatus的值
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetOnlineStatus(OnlineStatus onlinestatus)
        {
            _onlinestatus = onlinestatus;
        }
        /// <summary>
        /// 设置mobilequality的值
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetMobileQuality(int mobilequality)
        {
            _mobilequality = mobilequality;
        }
        /// <summary>
        /// 设置pcquality的值
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetPCQuality(int pcquality)
        {
            _pcquality = pcquality;
        }
        /// <summary>
        /// 设置matchtype的值
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetMatchType(MatchType matchtype)
        {
            _matchtype = matchtype;
        }
        /// <summary>
        /// 设置initpcprice的值
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetInitPCPrice(double initpcprice)
        {
            // Unlike the property, NaN or -0.0 passed here is stored exactly as given.
            _initpcprice = initpcprice;
        }
        /// <summary>
        /// 设置pcprice的值
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetPCPrice(double pcprice)
        {
            _pcprice = pcprice;
        }
        /// <summary>
        /// 设置initmobileprice的值
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetInitMobilePrice(double initmobileprice)
        {
            _initmobileprice = initmobileprice;
        }
        /// <summary>
        /// 设置mobileprice的值
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetMobilePrice(double mobileprice)
        {
            _mobileprice = mobileprice;
        }
        /// <summary>
        /// 设置pricechange的值
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetPriceChange(int pricechange)
        {
            // No range check. Any int becomes the new PriceChange silently.
            _pricechange = pricechange;
        }
        /// <summary>
        /// 设置priceratiotype的值
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetPriceRatioType(PriceRatioType priceratiotype)
        {
            _priceratiotype = priceratiotype;
        }
        /// <summary>
        /// 设置priceratio的值
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetPriceRatio(double priceratio)
        {
            _priceratio = priceratio;
        }
        /// <summary>
        /// 设置rcost的值
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetRCost(double rcost)
        {
            _rcost = rcost;
        }
        /// <summary>
        /// 设置rcpc的值
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetRCpc(double rcpc)
        {
            _rcpc = rcpc;
        }
        /// <summary>
        /// 设置rclick的值
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetRClick(long rclick)
        {
            _rclick = rclick;
        }
        /// <summary>
        /// 设置rimpression的值
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetRImpression(long rimpression)
        {
            _rimpression = rimpression;
        }
        /// <summary>
        /// 设置rctr的值
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetRCtr(double rctr)
        {
            // Stores the ratio as given. Nothing recomputes it from clicks and impressions.
            _rctr = rctr;
        }
        /// <summary>
        /// 设置accountname的值
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetAccountName(string accountname)
        {
            _accountname = accountname;
        }
        /// <summary>
        /// 设置planname的值
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetPlanName(string planname)
        {
            _planname = planname;
        }
        /// <summary>
        /// 设置groupname的值
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetGroupName(string groupname)
        {
            _groupname = groupname;
        }
        /// <summary>
        /// 设置visiturl的值
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetVisiturl(string visiturl)
        {
            _visiturl = visiturl;
        }
        /// <summary>
        /// 设置pinyin的值
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetPinyin(string pinyin)
        {
            _pinyin = pinyin;
        }
        /// <summary>
        /// 设置createtime的值
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetCreateTime(DateTime createtime)
        {
            // Unlike the property, this stores the argument as given, including its Kind.
            _createtime = createtime;
        }
        /// <summary>
        /// 设置updatetime的值
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetUpdateTime(DateTime updatetime)
        {
            // Quiet write, like every Set method: no flag, no event.
            _updatetime = updatetime;
        }
        /// <summary>
        /// 属性改变后会自动调用该方法
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void NotifyPropertyChanged(string info)
        {
            // The ?. operator reads the event delegate once, so nothing happens with no
            // subscribers, and an unsubscribe racing with this call cannot cause a null
            // dereference. Subscribers run in turn on the setter's thread. An exception from one
            // stops the rest and propagates out of the property setter.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(info));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            // Returns the UID reference itself, since string.ToString returns the same instance. A
            // null UID throws NullReferenceException here.
            return UID.ToString();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int GetHashCode()
        {
            // The hash follows the UID text through string.GetHashCode, whose values are not
            // guaranteed stable across processes or runtimes. Like ToString, it needs a non-null
            // UID.
            return this.ToString().GetHashCode();
        }
        /// <summary>
        /// 相同类，并且UID相同则返回true
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool Equals(object obj)
        {
            // The exact-type check rejects every other runtime type, including MBidRKeywordBase
            // itself and types derived from MBidRKeyword. Only an argument whose runtime type is
            // exactly MBidRKeyword reaches the UID comparison.
            if (obj == null || typeof(MBidRKeyword) != obj.GetType())
                return false;
            // Equality is decided by comparing the UID strings themselves.
            // obj.ToString is the argument's own method and may be overridden by its type. A
            // null UID on this object throws here instead of returning false.
            return this.ToString() == obj.ToString();
        }
        /// <summary>
        /// 属性改变会发送该消息
        /// </summary>
        [field: DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public event PropertyChangedEventHandler PropertyChanged;
        #region 获取列名
        /// <summary>
        /// 获取列名
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static public string GetColumnString(EBidRKeyword column)
        {
            // Each case returns the member's own name, matching the property name and the string
            // sent through PropertyChanged. For example, EBidRKeyword.PCPrice gives "PCPrice".
            switch (column)
            {
                case EBidRKeyword.UID:
                    return "UID";
                case EBidRKeyword.KeywordID:
                    return "KeywordID";
                case EBidRKeyword.AccountID:
                    return "AccountID";
                case EBidRKeyword.PlanID:
                    return "PlanID";
                case EBidRKeyword.GroupID:
                    return "GroupID";
                case EBidRKeyword.Keyword:
                    return "Keyword";
                case EBidRKeyword.KRepeatTag:
                    return "KRepeatTag";
                case EBidRKeyword.Pause:
                    return "Pause";
                case EBidRKeyword.OnlineStatus:
                    return "OnlineStatus";
                case EBidRKeyword.MobileQuality:
                    return "MobileQuality";
                case EBidRKeyword.PCQuality:
                    return "PCQuality";
                case EBidRKeyword.MatchType:
                    return "MatchType";
                case EBidRKeyword.InitPCPrice:
                    return "InitPCPrice";
                case EBidRKeyword.PCPrice:
                    return "PCPrice";
                case EBidRKeyword.InitMobilePrice:
                    return "InitMobilePrice";
                case EBidRKeyword.MobilePrice:
                    return "MobilePrice";
                case EBidRKeyword.PriceChange:
                    return "PriceChange";
                case EBidRKeyword.PriceRatioType:
                    return "PriceRatioType";
                case EBidRKeyword.PriceRatio:
                    return "PriceRatio";
                case EBidRKeyword.RCost:
                    return "RCost";
                case EBidRKeyword.RCpc:
                    return "RCpc";
                case EBidRKeyword.RClick:
                    return "RClick";
                case EBidRKeyword.RImpression:
                    return "RImpression";
                case EBidRKeyword.RCtr:
                    return "RCtr";
                case EBidRKeyword.AccountName:
                    return "AccountName";
                case EBidRKeyword.PlanName:
                    return "PlanName";
                case EBidRKeyword.GroupName:
                    return "GroupName";
                case EBidRKeyword.Visiturl:
                    return "Visiturl";
                case EBidRKeyword.Pinyin:
                    return "Pinyin";
                case EBidRKeyword.CreateTime:
                    return "CreateTime";
                case EBidRKeyword.UpdateTime:
                    return "UpdateTime";
                // Any value without a case, such as an integer cast to EBidRKeyword that names no
                // member, ends here.
                default:
                    // Throws System.Exception itself, so a caller catching only a narrower
                    // exception type will not catch it.
                    throw new Exception("参数错误");
            }
        }
        #endregion
        /// <summary>
        /// 复制一个新的对象过去，不然会出现引用的问题
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MBidRKeywordBase Copy()
        {
            // Always a plain MBidRKeywordBase, even when called on a derived instance, so state
            // that a derived type adds is not carried over.
            MBidRKeywordBase target = new MBidRKeywordBase();
            // Values go through the property setters, so every Is flag on the copy ends up true
            // whatever the source's flags were. The new object has no PropertyChanged subscribers
            // yet, so no listener hears these assignments.
            target.UID = UID;
            target.KeywordID = KeywordID;
            target.AccountID = AccountID;
            target.PlanID = PlanID;
            target.GroupID = GroupID;
            // Strings are immutable, so sharing the references for Keyword and the name fields
            // keeps the copy unaffected by later assignments on the source.
            target.Keyword = Keyword;
            target.KRepeatTag = KRepeatTag;
            // Enums copy by value. An unnamed underlying value on the source is carried over
            // unchanged.
            target.Pause = Pause;
            target.OnlineStatus = OnlineStatus;
            target.MobileQuality = MobileQuality;
            target.PCQuality = PCQuality;
            target.MatchType = MatchType;
            // A NaN price is copied as NaN, since the target starts at 0 and NaN compares unequal
            // to it.
            target.InitPCPrice = InitPCPrice;
            target.PCPrice = PCPrice;
            target.InitMobilePrice = InitMobilePrice;
            target.MobilePrice = MobilePrice;
            target.PriceChange = PriceChange;
            target.PriceRatioType = PriceRatioType;
            target.PriceRatio = PriceRatio;
            target.RCost = RCost;
            target.RCpc = RCpc;
            target.RClick = RClick;
            target.RImpression = RImpression;
            target.RCtr = RCtr;
            target.AccountName = AccountName;
            target.PlanName = PlanName;
            target.GroupName = GroupName;
            target.Visiturl = Visiturl;
            target.Pinyin = Pinyin;
            // The DateTime setter compares ticks only. If the source time is also MinValue but
            // with a different Kind, the copy keeps its default Kind.
            target.CreateTime = CreateTime;
            target.UpdateTime = UpdateTime;
            // The copy shares no mutable state with the source, because every field is a value
            // type or an immutable string.
            return target;
        }
    }
}
