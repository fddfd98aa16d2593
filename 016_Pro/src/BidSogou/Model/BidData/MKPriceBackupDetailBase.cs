/*
 * Holds one keyword price backup record: keyword, account, plan and group ids, PC and mobile
 * prices, a price ratio and its type, display names, pinyin and two timestamps. Each public
 * property setter marks a per-field flag and raises PropertyChanged when the stored value actually
 * changes, so callers can see which fields were assigned and listeners see only real changes. The
 * Set* methods write the backing fields silently and bypass both the flag and the event. Equality
 * and hashing rest on one string built from Backupuuid and KeywordID. GetColumnString maps column
 * enum members to field names, and Copy builds a fresh instance through the setters.
 */
using Pro.BidSogou.Model.BidData;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Diagnostics;

namespace Pro.BidSogou.Model.BidData
{
    /// <summary>
    /// A mutable record with no validation: null strings, negative ids, NaN prices and any enum
    /// value are stored as given. All data properties are virtual, and ToString, Equals,
    /// GetHashCode and Copy all read through them, so a subclass override of a getter changes what
    /// those members see.
    /// </summary>
    public class MKPriceBackupDetailBase : INotifyPropertyChanged
    {
        #region 私有变量
        /// <summary>
        /// The constructor never assigns the backing fields, so they start at their type defaults:
        /// null strings, zero ids and prices, the zero value of the ratio enum, and
        /// DateTime.MinValue for both timestamps.
        /// </summary>
        protected string _backupuuid;
        protected long _keywordid;
        protected long _accountid;
        protected long _planid;
        protected long _groupid;
        protected string _keyword;
        protected double _pcprice;
        protected double _mbprice;
        protected Pro.BidSogou.Enum.SogouEnum.PriceRatioType _priceratiotype;
        protected double _priceratio;
        protected string _accountname;
        protected string _planname;
        protected string _groupname;
        protected string _pinyin;
        protected System.DateTime _createtime;
        protected System.DateTime _updatetime;
        /// <summary>
        /// Each is-flag pairs with the field of the same name. It records whether the matching
        /// property setter has run since the flag was last cleared, even when that setter stored
        /// the value already held, so it is not a real dirty flag.
        /// </summary>
        protected bool _isbackupuuid;
        protected bool _iskeywordid;
        protected bool _isaccountid;
        protected bool _isplanid;
        protected bool _isgroupid;
        protected bool _iskeyword;
        protected bool _ispcprice;
        protected bool _ismbprice;
        protected bool _ispriceratiotype;
        protected bool _ispriceratio;
        protected bool _isaccountname;
        protected bool _isplanname;
        protected bool _isgroupname;
        protected bool _ispinyin;
        protected bool _iscreatetime;
        protected bool _isupdatetime;
        #endregion

        #region 公共属性
        /// <summary>
        /// Backupuuid and KeywordID are the only fields that feed ToString, and through it Equals
        /// and GetHashCode.
        /// </summary>
        public virtual string Backupuuid
        {
            // NoInlining keeps every accessor a separate method at JIT time, so each one appears
            // as its own frame in stack traces and profilers.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this._backupuuid; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // The flag is set before the comparison, so assigning the value already held still
                // marks the field as assigned, even though no event follows.
                this._isbackupuuid = true;
                // String inequality compares contents, not references. An equal but distinct
                // string instance, or null assigned over null, raises nothing.
                if (value != this._backupuuid)
                {
                    this._backupuuid = value;
                    // The name passed here matches the property name and the text GetColumnString
                    // returns for the same column, so listeners can key on either.
                    NotifyPropertyChanged("Backupuuid");
                }
            }
        }
        public virtual long KeywordID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this._keywordid; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._iskeywordid = true;
                // Plain integer comparison. Assigning 0 to a fresh instance raises no event
                // because the field already holds 0, but IsKeywordID still becomes true.
                if (value != this._keywordid)
                {
                    this._keywordid = value;
                    NotifyPropertyChanged("KeywordID");
                }
            }
        }
        public virtual long AccountID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this._accountid; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._isaccountid = true;
                if (value != this._accountid)
                {
                    this._accountid = value;
                    NotifyPropertyChanged("AccountID");
                }
            }
        }
        public virtual long PlanID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this._planid; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._isplanid = true;
                if (value != this._planid)
                {
                    this._planid = value;
                    NotifyPropertyChanged("PlanID");
                }
            }
        }
        public virtual long GroupID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this._groupid; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._isgroupid = true;
                if (value != this._groupid)
                {
                    this._groupid = value;
                    NotifyPropertyChanged("GroupID");
                }
            }
        }
        public virtual string Keyword
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this._keyword; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._iskeyword = true;
                if (value != this._keyword)
                {
                    this._keyword = value;
                    NotifyPropertyChanged("Keyword");
                }
            }
        }
        /// <summary>
        /// Double inequality follows IEEE rules. NaN never equals itself, so assigning NaN raises
        /// PCPrice on every call, while 0.0 and -0.0 compare equal, so switching between them stays
        /// silent and keeps the old sign.
        /// </summary>
        public virtual double PCPrice
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this._pcprice; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._ispcprice = true;
                // Prices are compared exactly, with no tolerance, so 0.1 + 0.2 assigned over 0.3
                // counts as a change and raises the event.
                if (value != this._pcprice)
                {
                    this._pcprice = value;
                    NotifyPropertyChanged("PCPrice");
                }
            }
        }
        public virtual double MBPrice
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this._mbprice; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._ismbprice = true;
                if (value != this._mbprice)
                {
                    this._mbprice = value;
                    NotifyPropertyChanged("MBPrice");
                }
            }
        }
        public virtual Pro.BidSogou.Enum.SogouEnum.PriceRatioType PriceRatioType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this._priceratiotype; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._ispriceratiotype = true;
                // Enum values compare by their underlying integer, so a value cast from an integer
                // that no member names is still stored and reported like any other.
                if (value != this._priceratiotype)
                {
                    this._priceratiotype = value;
                    NotifyPropertyChanged("PriceRatioType");
                }
            }
        }
        public virtual double PriceRatio
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this._priceratio; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // PriceRatio follows the same exact double comparison as the prices, so NaN always
                // notifies.
                this._ispriceratio = true;
                if (value != this._priceratio)
                {
                    this._priceratio = value;
                    NotifyPropertyChanged("PriceRatio");
                }
            }
        }
        public virtual string AccountName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this._accountname; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._isaccountname = true;
                if (value != this._accountname)
                {
                    this._accountname = value;
                    NotifyPropertyChanged("AccountName");
                }
            }
        }
        public virtual string PlanName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this._planname; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._isplanname = true;
                if (value != this._planname)
                {
                    this._planname = value;
                    NotifyPropertyChanged("PlanName");
                }
            }
        }
        public virtual string GroupName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this._groupname; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._isgroupname = true;
                if (value != this._groupname)
                {
                    this._groupname = value;
                    NotifyPropertyChanged("GroupName");
                }
            }
        }
        public virtual string Pinyin
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this._pinyin; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._ispinyin = true;
                if (value != this._pinyin)
                {
                    this._pinyin = value;
                    NotifyPropertyChanged("Pinyin");
                }
            }
        }
        public virtual System.DateTime CreateTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this._createtime; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._iscreatetime = true;
                // DateTime inequality compares only Ticks. A value with the same ticks but a
                // different Kind counts as equal, is not stored, and the old Kind is kept, though
                // IsCreateTime still turns true.
                if (value != this._createtime)
                {
                    this._createtime = value;
                    NotifyPropertyChanged("CreateTime");
                }
            }
        }
        public virtual System.DateTime UpdateTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this._updatetime; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._isupdatetime = true;
                // UpdateTime is stored as given. Nothing in this class refreshes it when other
                // fields change.
                if (value != this._updatetime)
                {
                    this._updatetime = value;
                    NotifyPropertyChanged("UpdateTime");
                }
            }
        }
        #endregion

        #region 判断字段是否修改的开关
        /// <summary>
        /// The Is* properties expose the flags directly. Writing false clears the assigned mark
        /// without touching the value, and writing true marks the field as assigned without raising
        /// PropertyChanged.
        /// </summary>
        public bool IsBackupuuid
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this._isbackupuuid; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this._isbackupuuid = value; }
        }
        public bool IsKeywordID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this._iskeywordid; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this._iskeywordid = value; }
        }
        public bool IsAccountID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this._isaccountid; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this._isaccountid = value; }
        }
        public bool IsPlanID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this._isplanid; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this._isplanid = value; }
        }
        public bool IsGroupID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this._isgroupid; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this._isgroupid = value; }
        }
        public bool IsKeyword
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this._iskeyword; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this._iskeyword = value; }
        }
        public bool IsPCPrice
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this._ispcprice; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this._ispcprice = value; }
        }
        public bool IsMBPrice
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this._ismbprice; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this._ismbprice = value; }
        }
        public bool IsPriceRatioType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this._ispriceratiotype; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this._ispriceratiotype = value; }
        }
        public bool IsPriceRatio
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this._ispriceratio; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this._ispriceratio = value; }
        }
        public bool IsAccountName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this._isaccountname; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this._isaccountname = value; }
        }
        public bool IsPlanName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this._isplanname; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this._isplanname = value; }
        }
        public bool IsGroupName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this._isgroupname; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this._isgroupname = value; }
        }
        public bool IsPinyin
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this._ispinyin; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this._ispinyin = value; }
        }
        public bool IsCreateTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this._iscreatetime; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this._iscreatetime = value; }
        }
        public bool IsUpdateTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this._isupdatetime; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this._isupdatetime = value; }
        }
        #endregion

        #region 设置部分字段值的方法
        /// <summary>
        /// Each Set* method writes only the backing field: no flag, no comparison, no event. For
        /// example, SetPCPrice(1.5) on a fresh object leaves IsPCPrice false and tells no listener,
        /// while PCPrice = 1.5 would set IsPCPrice true and raise "PCPrice".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetBackupuuid(string backupuuid)
        {
            this._backupuuid = backupuuid;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetKeywordID(long keywordid)
        {
            // Setting KeywordID this way still changes ToString, equality and the hash code,
            // because those read the field through the getter.
            this._keywordid = keywordid;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetAccountID(long accountid)
        {
            this._accountid = accountid;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetPlanID(long planid)
        {
            this._planid = planid;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetGroupID(long groupid)
        {
            this._groupid = groupid;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetKeyword(string keyword)
        {
            this._keyword = keyword;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetPCPrice(double pcprice)
        {
            this._pcprice = pcprice;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetMBPrice(double mbprice)
        {
            this._mbprice = mbprice;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetPriceRatioType(Pro.BidSogou.Enum.SogouEnum.PriceRatioType priceratiotype)
        {
            this._priceratiotype = priceratiotype;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetPriceRatio(double priceratio)
        {
            this._priceratio = priceratio;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetAccountName(string accountname)
        {
            this._accountname = accountname;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetPlanName(string planname)
        {
            this._planname = planname;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetGroupName(string groupname)
        {
            this._groupname = groupname;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetPinyin(string pinyin)
        {
            this._pinyin = pinyin;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetCreateTime(System.DateTime createtime)
        {
            this._createtime = createtime;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetUpdateTime(System.DateTime updatetime)
        {
            // This is the last silent setter. Assigning all sixteen fields this way leaves every
            // Is* flag as it was.
            this._updatetime = updatetime;
        }
        #endregion

        #region INotifyPropertyChanged成员
        /// <summary>
        /// Custom add and remove accessors keep the handler list in one private field and update it
        /// without a lock, so subscriptions made from several threads at once are neither lost nor
        /// duplicated.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                // The current delegate is read once before the loop. Each later iteration starts
                // from the value CompareExchange found instead.
                PropertyChangedEventHandler handler = PropertyChangedEventHandlerEx;

                PropertyChangedEventHandler comparand;

                do
                {
                    comparand = handler;
                    // Delegate.Combine with a null comparand returns value itself, and with a null
                    // value returns comparand unchanged. Subscribing the same handler twice puts
                    // it in the invocation list twice, so it runs twice per change.
                    PropertyChangedEventHandler newHandler
                        = (PropertyChangedEventHandler)Delegate.Combine(comparand, value);

                    // CompareExchange stores newHandler only if the field still holds comparand,
                    // and it returns whatever it found. If another thread changed the field in
                    // between, the found value differs from comparand and the loop rebuilds from
                    // that newer list.
                    handler = Interlocked.CompareExchange(ref PropertyChangedEventHandlerEx, newHandler, comparand);

                } while (handler != comparand);

            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                PropertyChangedEventHandler handler = PropertyChangedEventHandlerEx;

                PropertyChangedEventHandler comparand;

                do
                {
                    comparand = handler;
                    // Delegate.Remove drops the last occurrence of value's invocation list. An
                    // unknown handler leaves the list unchanged, and removing the only handler
                    // yields null.
                    PropertyChangedEventHandler newHandler
                        = (PropertyChangedEventHandler)Delegate.Remove(comparand, value);

                    // Uses the same compare-and-retry step as add, so a removal racing with an
                    // addition keeps both effects.
                    handler = Interlocked.CompareExchange(ref PropertyChangedEventHandlerEx, newHandler, comparand);

                } while (handler != comparand);

            }
        }
        /// <summary>
        /// This is the only storage for subscribers and is null while nobody is subscribed. The
        /// attributes hide it from debugger variable windows and editor completion.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never),
        EditorBrowsable(EditorBrowsableState.Never)]
        private PropertyChangedEventHandler PropertyChangedEventHandlerEx;
        /// <summary>
        /// Handlers run synchronously on the thread that called the setter, in subscription order.
        /// An exception from a handler propagates out of the setter after the field and flag have
        /// already been updated.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void NotifyPropertyChanged(string info)
        {
            if (PropertyChangedEventHandlerEx != null)
            {
                PropertyChangedEventHandlerEx(this, new PropertyChangedEventArgs(info));
            }
        }
        #endregion

        #region 重写部分虚方法
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            // Concatenates the uuid and the id with no separator. With Backupuuid "b7" and
            // KeywordID 305 the result is "b7305". A null Backupuuid contributes nothing, so a
            // fresh instance yields "0".
            return this.Backupuuid + this.KeywordID.ToString();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int GetHashCode()
        {
            // The hash is taken from the same string Equals compares, so equal instances hash
            // alike. Reassigning Backupuuid or KeywordID changes the hash, so an instance used as
            // a dictionary key or set member must keep both unchanged while it is stored.
            return this.ToString().GetHashCode();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool Equals(object obj)
        {
            // The runtime types must match exactly, so a base instance and a subclass instance
            // never compare equal even with the same identity string. Prices, names and timestamps
            // play no part.
            if (obj == null || this.GetType() != obj.GetType()) return false;
            // Both sides call the same ToString override because the types already match. For
            // example, two records with uuid "b7" and keyword 305 are equal however their prices
            // differ.
            return (this.ToString() == obj.ToString());
        }
        #endregion

        #region 表字段对应的字符串
        /// <summary>
        /// Returns the column text for an enum member. Each text matches the property name used in
        /// NotifyPropertyChanged, so one string serves both as a column name and as an event name.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetColumnString(ColumnName.EKPriceBackupDetail column)
        {
            // There is one case per data field, sixteen in all. A new field needs a case here as
            // well as a property, or its column falls through to the throw.
            switch (column)
            {
                case ColumnName.EKPriceBackupDetail.Backupuuid:
                    return "Backupuuid";
                case ColumnName.EKPriceBackupDetail.KeywordID:
                    return "KeywordID";
                case ColumnName.EKPriceBackupDetail.AccountID:
                    return "AccountID";
                case ColumnName.EKPriceBackupDetail.PlanID:
                    return "PlanID";
                case ColumnName.EKPriceBackupDetail.GroupID:
                    return "GroupID";
                case ColumnName.EKPriceBackupDetail.Keyword:
                    return "Keyword";
                case ColumnName.EKPriceBackupDetail.PCPrice:
                    return "PCPrice";
                case ColumnName.EKPriceBackupDetail.MBPrice:
                    return "MBPrice";
                case ColumnName.EKPriceBackupDetail.PriceRatioType:
                    return "PriceRatioType";
                case ColumnName.EKPriceBackupDetail.PriceRatio:
                    return "PriceRatio";
                case ColumnName.EKPriceBackupDetail.AccountName:
                    return "AccountName";
                case ColumnName.EKPriceBackupDetail.PlanName:
                    return "PlanName";
                case ColumnName.EKPriceBackupDetail.GroupName:
                    return "GroupName";
                case ColumnName.EKPriceBackupDetail.Pinyin:
                    return "Pinyin";
                case ColumnName.EKPriceBackupDetail.CreateTime:
                    return "CreateTime";
                case ColumnName.EKPriceBackupDetail.UpdateTime:
                    return "UpdateTime";


            }
            // Reached for any value without a case, such as an integer cast to the enum that names
            // no member. It throws a plain System.Exception instead of returning null.
            throw new Exception("没有对应的列");
        }
        #endregion

        #region 复制方法
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MKPriceBackupDetailBase Copy()
        {
            // Always creates the base type, even when called on a subclass instance, so state
            // added by a subclass is not copied and the result's runtime type differs, which makes
            // it unequal to a subclass source under Equals.
            MKPriceBackupDetailBase item = new MKPriceBackupDetailBase();
            // Assigning through the setters sets every Is* flag on the copy to true, whatever the
            // source's flags were. The new instance has no subscribers, so no event fires, and
            // strings are shared by reference.
            item.Backupuuid = this.Backupuuid;
            item.KeywordID = this.KeywordID;
            item.AccountID = this.AccountID;
            item.PlanID = this.PlanID;
            item.GroupID = this.GroupID;
            item.Keyword = this.Keyword;
            item.PCPrice = this.PCPrice;
            item.MBPrice = this.MBPrice;
            item.PriceRatioType = this.PriceRatioType;
            item.PriceRatio = this.PriceRatio;
            item.AccountName = this.AccountName;
            item.PlanName = this.PlanName;
            item.GroupName = this.GroupName;
            item.Pinyin = this.Pinyin;
            item.CreateTime = this.CreateTime;
            item.UpdateTime = this.UpdateTime;
            // The copy compares equal to a base-type source and has the same hash, but later
            // changes to either object do not affect the other.
            return item;
        }
        #endregion

        #region 构造方法
        /// <summary>
        /// Clearing the flags here repeats their default false, so a new instance reports no field
        /// as assigned until a property setter runs. The constructor leaves the data fields at
        /// their defaults.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MKPriceBackupDetailBase()
        {
            this._isbackupuuid = false;
            this._iskeywordid = false;
            this._isaccountid = false;
            this._isplanid = false;
            this._isgroupid = false;
            this._iskeyword = false;
            this._ispcprice = false;
            this._ismbprice = false;
            this._ispriceratiotype = false;
            this._ispriceratio = false;
            this._isaccountname = false;
            this._isplanname = false;
            this._isgroupname = false;
            this._ispinyin = false;
            this._iscreatetime = false;
            this._isupdatetime = false;
        }
        #endregion

    }
}
