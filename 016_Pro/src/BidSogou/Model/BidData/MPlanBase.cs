/*
 * Holds the fields of one plan record, raises PropertyChanged when a field changes through its
 * property, and remembers which fields have been assigned. Each of the seventeen value properties
 * writes its backing field and sets a matching protected flag to true on every assignment, but
 * notifies only when the value differs. The Set methods write the same fields with no flag and no
 * event, and the Is properties let callers read or clear the flags. Identity rests on PlanId
 * alone: ToString gives its text, GetHashCode hashes that text, and Equals compares the hashes.
 * GetColumnString turns an EPlan member into its name, and Copy builds a new instance through the
 * property setters.
 */
using System.ComponentModel;
using System;
using Pro.BidSogou.Model.BidData.ColumnName;

namespace Pro.BidSogou.Model.BidData
{
    /// <summary>
    /// All value properties are virtual and all fields and flags are protected, so a derived class
    /// can override a property or read and write the state directly.
    /// </summary>
    public class MPlanBase : INotifyPropertyChanged
    {
        /// <summary>
        /// Backing fields start at 0, String.Empty or DateTime.MinValue, so an untouched instance
        /// reports those values rather than null; the Set methods below can still store null in a
        /// string field.
        /// </summary>
        protected Int64 _planid = 0;
        protected Int64 _accountid = 0;
        protected String _planname = String.Empty;
        protected Double _budget = 0;
        protected int _pause = 0;
        protected int _onlinestatus = 0;
        protected int _isaccountregions = 0;
        protected String _regions = String.Empty;
        protected String _defaultregion = String.Empty;
        protected Int64 _groupcount = 0;
        protected Int64 _ideacount = 0;
        protected Int64 _keywordcount = 0;
        protected int _priceratiotype = 0;
        protected Double _priceratio = 0;
        protected String _pinyin = String.Empty;
        protected DateTime _updatetime = DateTime.MinValue;
        protected DateTime _createtime = DateTime.MinValue;

        /// <summary>
        /// One flag per value field, false until that field's property setter runs. A setter sets
        /// it even when the new value equals the old, so a true flag means assigned, not changed.
        /// </summary>
        protected bool _isplanid = false;
        protected bool _isaccountid = false;
        protected bool _isplanname = false;
        protected bool _isbudget = false;
        protected bool _ispause = false;
        protected bool _isonlinestatus = false;
        /// <summary>
        /// The doubled prefix is needed because the field it tracks is itself named
        /// _isaccountregions.
        /// </summary>
        protected bool _isisaccountregions = false;
        protected bool _isregions = false;
        protected bool _isdefaultregion = false;
        protected bool _isgroupcount = false;
        protected bool _isideacount = false;
        protected bool _iskeywordcount = false;
        protected bool _ispriceratiotype = false;
        protected bool _ispriceratio = false;
        protected bool _ispinyin = false;
        protected bool _isupdatetime = false;
        protected bool _iscreatetime = false;

        // 计划编号。
        public virtual Int64 PlanId
        {
            get { return _planid; }
            set
            {
                // The flag is set before the comparison, so assigning the current value (PlanId 42
                // over 42) still marks the field as assigned while raising no event.
                _isplanid = true;
                if (value != _planid)
                {
                    _planid = value;
                    // The enum member's name is passed as the property name; it is spelled the
                    // same as this property, so a listener watching PlanId sees the change.
                    NotifyPropertyChanged(EPlan.PlanId.ToString());
                }
            }
        }

        // 账户编号。
        public virtual Int64 AccountID
        {
            get { return _accountid; }
            set
            {
                _isaccountid = true;
                if (value != _accountid)
                {
                    _accountid = value;
                    NotifyPropertyChanged(EPlan.AccountID.ToString());
                }
            }
        }

        // 计划名称。
        public virtual String PlanName
        {
            get { return _planname; }
            set
            {
                _isplanname = true;
                // String != compares contents, so assigning an equal string from another instance
                // raises nothing; going from String.Empty to null does count as a change.
                if (value != _planname)
                {
                    _planname = value;
                    NotifyPropertyChanged(EPlan.PlanName.ToString());
                }
            }
        }

        // 计划预算。
        public virtual Double Budget
        {
            get { return _budget; }
            set
            {
                _isbudget = true;
                // Double != is true whenever either side is NaN, so assigning NaN raises the event
                // on every assignment, while 0.0 and -0.0 compare equal and raise nothing.
                if (value != _budget)
                {
                    _budget = value;
                    NotifyPropertyChanged(EPlan.Budget.ToString());
                }
            }
        }

        // 暂停状态。
        public virtual int Pause
        {
            get { return _pause; }
            set
            {
                _ispause = true;
                if (value != _pause)
                {
                    _pause = value;
                    NotifyPropertyChanged(EPlan.Pause.ToString());
                }
            }
        }

        // 状态。
        public virtual int OnlineStatus
        {
            get { return _onlinestatus; }
            set
            {
                _isonlinestatus = true;
                if (value != _onlinestatus)
                {
                    _onlinestatus = value;
                    NotifyPropertyChanged(EPlan.OnlineStatus.ToString());
                }
            }
        }

        // 是否使用账户地域。
        public virtual int IsAccountRegions
        {
            get { return _isaccountregions; }
            set
            {
                // The flag written here is _isisaccountregions, the tracker for this property, not
                // the int field it compares against below.
                _isisaccountregions = true;
                if (value != _isaccountregions)
                {
                    _isaccountregions = value;
                    NotifyPropertyChanged(EPlan.IsAccountRegions.ToString());
                }
            }
        }

        // 地域飘红。
        public virtual String Regions
        {
            get { return _regions; }
            set
            {
                _isregions = true;
                if (value != _regions)
                {
                    _regions = value;
                    NotifyPropertyChanged(EPlan.Regions.ToString());
                }
            }
        }

        // 默认地域飘红位置。
        public virtual String DefaultRegion
        {
            get { return _defaultregion; }
            set
            {
                _isdefaultregion = true;
                if (value != _defaultregion)
                {
                    _defaultregion = value;
                    NotifyPropertyChanged(EPlan.DefaultRegion.ToString());
                }
            }
        }

        // 分组数。
        public virtual Int64 Groupcount
        {
            get { return _groupcount; }
            set
            {
                _isgroupcount = true;
                if (value != _groupcount)
                {
                    _groupcount = value;
                    NotifyPropertyChanged(EPlan.Groupcount.ToString());
                }
            }
        }

        // 创意数。
        public virtual Int64 Ideacount
        {
            get { return _ideacount; }
            set
            {
                _isideacount = true;
                if (value != _ideacount)
                {
                    _ideacount = value;
                    NotifyPropertyChanged(EPlan.Ideacount.ToString());
                }
            }
        }

        // 关键词个数。
        public virtual Int64 Keywordcount
        {
            get { return _keywordcount; }
            set
            {
                _iskeywordcount = true;
                if (value != _keywordcount)
                {
                    _keywordcount = value;
                    NotifyPropertyChanged(EPlan.Keywordcount.ToString());
                }
            }
        }

        // 价格系数类型。
        public virtual int PriceRatioType
        {
            get { return _priceratiotype; }
            set
            {
                _ispriceratiotype = true;
                if (value != _priceratiotype)
                {
                    _priceratiotype = value;
                    NotifyPropertyChanged(EPlan.PriceRatioType.ToString());
                }
            }
        }

        // 价格系数。
        public virtual Double PriceRatio
        {
            get { return _priceratio; }
            set
            {
                _ispriceratio = true;
                // Same Double comparison as Budget: a NaN ratio is never equal to the stored one.
                if (value != _priceratio)
                {
                    _priceratio = value;
                    NotifyPropertyChanged(EPlan.PriceRatio.ToString());
                }
            }
        }

        // 计划名称拼音。
        public virtual String Pinyin
        {
            get { return _pinyin; }
            set
            {
                _ispinyin = true;
                if (value != _pinyin)
                {
                    _pinyin = value;
                    NotifyPropertyChanged(EPlan.Pinyin.ToString());
                }
            }
        }

        // 修改时间。
        public virtual DateTime UpdateTime
        {
            get { return _updatetime; }
            set
            {
                _isupdatetime = true;
                // DateTime != compares ticks only, so a value that differs from the stored one
                // just in Kind (local or UTC) counts as unchanged and keeps the old Kind.
                if (value != _updatetime)
                {
                    _updatetime = value;
                    NotifyPropertyChanged(EPlan.UpdateTime.ToString());
                }
            }
        }

        // 创建时间。
        public virtual DateTime CreateTime
        {
            get { return _createtime; }
            set
            {
                _iscreatetime = true;
                if (value != _createtime)
                {
                    _createtime = value;
                    NotifyPropertyChanged(EPlan.CreateTime.ToString());
                }
            }
        }

        /// <summary>
        /// Setting one of these flags changes only the flag; it neither touches the value nor
        /// raises PropertyChanged, so a caller can clear flags without side effects.
        /// </summary>
        public bool IsPlanId
        {
            get { return _isplanid; }
            set { _isplanid = value; }
        }
        public bool IsAccountID
        {
            get { return _isaccountid; }
            set { _isaccountid = value; }
        }
        public bool IsPlanName
        {
            get { return _isplanname; }
            set { _isplanname = value; }
        }
        public bool IsBudget
        {
            get { return _isbudget; }
            set { _isbudget = value; }
        }
        public bool IsPause
        {
            get { return _ispause; }
            set { _ispause = value; }
        }
        public bool IsOnlineStatus
        {
            get { return _isonlinestatus; }
            set { _isonlinestatus = value; }
        }
        /// <summary>
        /// Exposes the flag for the IsAccountRegions property, hence the repeated prefix.
        /// </summary>
        public bool IsIsAccountRegions
        {
            get { return _isisaccountregions; }
            set { _isisaccountregions = value; }
        }
        public bool IsRegions
        {
            get { return _isregions; }
            set { _isregions = value; }
        }
        public bool IsDefaultRegion
        {
            get { return _isdefaultregion; }
            set { _isdefaultregion = value; }
        }
        public bool IsGroupcount
        {
            get { return _isgroupcount; }
            set { _isgroupcount = value; }
        }
        public bool IsIdeacount
        {
            get { return _isideacount; }
            set { _isideacount = value; }
        }
        public bool IsKeywordcount
        {
            get { return _iskeywordcount; }
            set { _iskeywordcount = value; }
        }
        public bool IsPriceRatioType
        {
            get { return _ispriceratiotype; }
            set { _ispriceratiotype = value; }
        }
        public bool IsPriceRatio
        {
            get { return _ispriceratio; }
            set { _ispriceratio = value; }
        }
        public bool IsPinyin
        {
            get { return _ispinyin; }
            set { _ispinyin = value; }
        }
        public bool IsUpdateTime
        {
            get { return _isupdatetime; }
            set { _isupdatetime = value; }
        }
        public bool IsCreateTime
        {
            get { return _iscreatetime; }
            set { _iscreatetime = value; }
        }


        // 计划编号。
        public void SetPlanId(Int64 planid)
        {
            // Each Set method stores its value directly, with no equality check, no flag and no
            // PropertyChanged. An object filled only through them keeps every Is flag false and
            // notifies no listener.
            this._planid = planid;
        }

        // 账户编号。
        public void SetAccountID(Int64 accountid)
        {
            this._accountid = accountid;
        }

        // 计划名称。
        public void SetPlanName(String planname)
        {
            this._planname = planname;
        }

        // 计划预算。
        public void SetBudget(Double budget)
        {
            this._budget = budget;
        }

        // 暂停状态。
        public void SetPause(int pause)
        {
            this._pause = pause;
        }

        // 状态。
        public void SetOnlineStatus(int onlinestatus)
        {
            this._onlinestatus = onlinestatus;
        }

        // 是否使用账户地域。
        public void SetIsAccountRegions(int isaccountregions)
        {
            // Writes the int field behind IsAccountRegions; _isisaccountregions is left as it was.
            this._isaccountregions = isaccountregions;
        }

        // 地域飘红。
        public void SetRegions(String regions)
        {
            this._regions = regions;
        }

        // 默认地域飘红位置。
        public void SetDefaultRegion(String defaultregion)
        {
            this._defaultregion = defaultregion;
        }

        // 分组数。
        public void SetGroupcount(Int64 groupcount)
        {
            this._groupcount = groupcount;
        }

        // 创意数。
        public void SetIdeacount(Int64 ideacount)
        {
            this._ideacount = ideacount;
        }

        // 关键词个数。
        public void SetKeywordcount(Int64 keywordcount)
        {
            this._keywordcount = keywordcount;
        }

        // 价格系数类型。
        public void SetPriceRatioType(int priceratiotype)
        {
            this._priceratiotype = priceratiotype;
        }

        // 价格系数。
        public void SetPriceRatio(Double priceratio)
        {
            this._priceratio = priceratio;
        }

        // 计划名称拼音。
        public void SetPinyin(String pinyin)
        {
            this._pinyin = pinyin;
        }

        // 修改时间。
        public void SetUpdateTime(DateTime updatetime)
        {
            this._updatetime = updatetime;
        }

        // 创建时间。
        public void SetCreateTime(DateTime createtime)
        {
            this._createtime = createtime;
        }

        // 事件处理。
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged with the given name only when a handler is attached; with none
        /// the call does nothing. Being protected, it lets a derived class that overrides a
        /// property notify the same way.
        /// </summary>
        protected void NotifyPropertyChanged(String info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        public override string ToString()
        {
            // The text of PlanId is the whole identity used by GetHashCode and Equals; for PlanId
            // 42 this returns "42".
            return this.PlanId.ToString();
        }

        public override int GetHashCode()
        {
            // Hashes the PlanId text, so instances with the same PlanId share a hash whatever
            // their other fields. Since PlanId has a public setter, keep it unchanged while an
            // instance is a key in a hashed collection.
            return this.ToString().GetHashCode();
        }

        public override bool Equals(object obj)
        {
            // Null and any object whose runtime type is not exactly MPlanBase, derived types
            // included, are unequal; only obj's type is checked, not this one's.
            if (obj == null || typeof(MPlanBase) != obj.GetType()) { return false; }
            // Equality comes down to comparing hash codes of the PlanId text, so two plans with
            // PlanId 42 are equal even if every other field differs.
            return this.GetHashCode() == obj.GetHashCode();
        }

        /// <summary>
        /// Maps an EPlan member to its name, the same text the setters pass to PropertyChanged;
        /// EPlan.Budget gives "Budget".
        /// </summary>
        public static String GetColumnString(EPlan column)
        {
            switch (column)
            {
                case EPlan.PlanId:
                    return EPlan.PlanId.ToString();
                case EPlan.AccountID:
                    return EPlan.AccountID.ToString();
                case EPlan.PlanName:
                    return EPlan.PlanName.ToString();
                case EPlan.Budget:
                    return EPlan.Budget.ToString();
                case EPlan.Pause:
                    return EPlan.Pause.ToString();
                case EPlan.OnlineStatus:
                    return EPlan.OnlineStatus.ToString();
                case EPlan.IsAccountRegions:
                    return EPlan.IsAccountRegions.ToString();
                case EPlan.Regions:
                    return EPlan.Regions.ToString();
                case EPlan.DefaultRegion:
                    return EPlan.DefaultRegion.ToString();
                case EPlan.Groupcount:
                    return EPlan.Groupcount.ToString();
                case EPlan.Ideacount:
                    return EPlan.Ideacount.ToString();
                case EPlan.Keywordcount:
                    return EPlan.Keywordcount.ToString();
                case EPlan.PriceRatioType:
                    return EPlan.PriceRatioType.ToString();
                case EPlan.PriceRatio:
                    return EPlan.PriceRatio.ToString();
                case EPlan.Pinyin:
                    return EPlan.Pinyin.ToString();
                case EPlan.UpdateTime:
                    return EPlan.UpdateTime.ToString();
                case EPlan.CreateTime:
                    return EPlan.CreateTime.ToString();

                default:
                    // Any EPlan value not matched above, such as an undefined integer cast to
                    // EPlan, throws a plain Exception whose message says the column was not found.
                    throw new Exception("没找到该列");
            }
        }

        public MPlanBase Copy()
        {
            // Always builds a plain MPlanBase, so copying a derived instance keeps only the base
            // fields and loses the derived type.
            MPlanBase aItem = new MPlanBase();
            // Every value goes through its property setter, so each Is flag on the copy ends up
            // true whatever the source's flags were. Events raised here reach no one, since
            // nothing has subscribed to the new object yet.
            aItem.PlanId = PlanId;
            aItem.AccountID = AccountID;
            aItem.PlanName = PlanName;
            aItem.Budget = Budget;
            aItem.Pause = Pause;
            aItem.OnlineStatus = OnlineStatus;
            aItem.IsAccountRegions = IsAccountRegions;
            // Strings are assigned by reference; being immutable, the copy and the source cannot
            // change each other's text.
            aItem.Regions = Regions;
            aItem.DefaultRegion = DefaultRegion;
            aItem.Groupcount = Groupcount;
            aItem.Ideacount = Ideacount;
            aItem.Keywordcount = Keywordcount;
            aItem.PriceRatioType = PriceRatioType;
            aItem.PriceRatio = PriceRatio;
            aItem.Pinyin = Pinyin;
            aItem.UpdateTime = UpdateTime;
            aItem.CreateTime = CreateTime;
            // The copy carries the source's PlanId, so when the source is a plain MPlanBase the
            // two compare equal and share a hash.
            return aItem;
        }
    }
}
