/*
 * Holds one account record as bindable properties, each paired with a flag that records whether
 * the property has been assigned. Assigning through a public property sets its flag and raises
 * PropertyChanged only when the value actually differs. The Set* methods write the backing field
 * silently, leaving the flag and the listeners untouched. Equality and hashing depend on AccountID
 * alone. GetColumnString maps the column enum to the same names the events carry, and Copy clones
 * the record through the property setters.
 */
using System;
using System.ComponentModel;
using Pro.BidSogou.Model.BidData.ColumnName;

namespace Pro.BidSogou.Model.BidData
{
    public class MAccountBase : INotifyPropertyChanged
    {
        /// <summary>
        /// Backing values for the thirteen properties; subclasses can write them directly, which
        /// bypasses both the flags and change notification.
        /// </summary>
        protected Int64 _accountid;
        protected string _accountname;
        protected Double _balance;
        protected Double _totalcost;
        protected double _totalpay;
        protected string _weeklybudget;
        protected double _budget;
        protected string _regions;
        protected string _excludeips;
        protected string _domains;
        protected string _regdomain;
        protected DateTime _updatetime;
        protected DateTime _createtime;

        /// <summary>
        /// One flag per value field. The matching property setter sets it true on every assignment,
        /// even one that leaves the value unchanged; only the constructor and the Is* setters write
        /// it otherwise.
        /// </summary>
        protected bool _isaccountid;
        protected bool _isaccountname;
        protected bool _isbalance;
        protected bool _istotalcost;
        protected bool _istotalpay;
        protected bool _isweeklybudget;
        protected bool _isbudget;
        protected bool _isregions;
        protected bool _isexcludeips;
        protected bool _isdomains;
        protected bool _isregdomain;
        protected bool _isupdatetime;
        protected bool _iscreatetime;
 


        public virtual Int64 AccountID
        {
            get { return _accountid; }
            set
            {
                // The flag is raised before the comparison, so assigning the current value still
                // marks AccountID as set even though no event fires.
                _isaccountid = true;
                if (value != _accountid)
                {
                _accountid = value;NotifyPropertyChanged("AccountID");}
            }
        }

        public virtual string AccountName
        {
            get { return _accountname; }
            set
            {
                _isaccountname = true;
                // String inequality compares contents, so assigning an equal string held in
                // another instance raises no event, while switching between null and an empty
                // string does.
                if (value != _accountname)
                {
                _accountname = value;NotifyPropertyChanged("AccountName");}
            }
        }

        public virtual Double Balance
        {
            get { return _balance; }
            set
            {
                _isbalance = true;
                // A stored NaN never equals NaN, so assigning NaN again raises PropertyChanged
                // every time. Meanwhile 0.0 and -0.0 compare equal, so switching between them
                // raises nothing and keeps the old sign.
                if (value != _balance)
                {
                _balance = value;NotifyPropertyChanged("Balance");}
            }
        }

        public virtual Double TotalCost
        {
            get { return _totalcost; }
            set
            {
                _istotalcost = true;
                if (value != _totalcost)
                {
                _totalcost = value;NotifyPropertyChanged("TotalCost");}
            }
        }

        public virtual double TotalPay
        {
            get { return _totalpay; }
            set
            {
                _istotalpay = true;
                if (value != _totalpay)
                {
                _totalpay = value;NotifyPropertyChanged("TotalPay");}
            }
        }

        public virtual string WeeklyBudget
        {
            get { return _weeklybudget; }
            set
            {
                _isweeklybudget = true;
                if (value != _weeklybudget)
                {
                _weeklybudget = value;NotifyPropertyChanged("WeeklyBudget");}
            }
        }

        public virtual double Budget
        {
            get { return _budget; }
            set
            {
                _isbudget = true;
                if (value != _budget)
                {
                _budget = value;NotifyPropertyChanged("Budget");}
            }
        }

        public virtual string Regions
        {
            get { return _regions; }
            set
            {
                _isregions = true;
                if (value != _regions)
                {
                _regions = value;NotifyPropertyChanged("Regions");}
            }
        }

        public virtual string ExcludeIps
        {
            get { return _excludeips; }
            set
            {
                _isexcludeips = true;
                if (value != _excludeips)
                {
                _excludeips = value;NotifyPropertyChanged("ExcludeIps");}
            }
        }

        /// <summary>
        /// The lower-case spelling is what PropertyChanged carries and what GetColumnString returns
        /// for EAccount.domains, so name-based lookups must use "domains" exactly.
        /// </summary>
        public virtual string domains
        {
            get { return _domains; }
            set
            {
                _isdomains = true;
                if (value != _domains)
                {
                _domains = value;NotifyPropertyChanged("domains");}
            }
        }

        public virtual string RegDomain
        {
            get { return _regdomain; }
            set
            {
                _isregdomain = true;
                if (value != _regdomain)
                {
                _regdomain = value;NotifyPropertyChanged("RegDomain");}
            }
        }

        /// <summary>
        /// DateTime inequality compares ticks only, so a value that differs from the stored one
        /// only in Kind counts as unchanged: it neither replaces the stored value nor raises an
        /// event.
        /// </summary>
        public virtual DateTime UpdateTime
        {
            get { return _updatetime; }
            set
            {
                _isupdatetime = true;
                if (value != _updatetime)
                {
                _updatetime = value;NotifyPropertyChanged("UpdateTime");}
            }
        }

        public virtual DateTime CreateTime
        {
            get { return _createtime; }
            set
            {
                _iscreatetime = true;
                if (value != _createtime)
                {
                _createtime = value;NotifyPropertyChanged("CreateTime");}
            }
        }


        /// <summary>
        /// Writing an Is* property changes only the flag. It neither alters the value nor raises
        /// PropertyChanged, so callers can clear or force a flag independently of the data.
        /// </summary>
        public bool IsAccountID
        {
            get { return _isaccountid; }
            set { _isaccountid = value; }
        }
        public bool IsAccountName
        {
            get { return _isaccountname; }
            set { _isaccountname = value; }
        }
        public bool IsBalance
        {
            get { return _isbalance; }
            set { _isbalance = value; }
        }
        public bool IsTotalCost
        {
            get { return _istotalcost; }
            set { _istotalcost = value; }
        }
        public bool IsTotalPay
        {
            get { return _istotalpay; }
            set { _istotalpay = value; }
        }
        public bool IsWeeklyBudget
        {
            get { return _isweeklybudget; }
            set { _isweeklybudget = value; }
        }
        public bool IsBudget
        {
            get { return _isbudget; }
            set { _isbudget = value; }
        }
        public bool IsRegions
        {
            get { return _isregions; }
            set { _isregions = value; }
        }
        public bool IsExcludeIps
        {
            get { return _isexcludeips; }
            set { _isexcludeips = value; }
        }
        public bool Isdomains
        {
            get { return _isdomains; }
            set { _isdomains = value; }
        }
        public bool IsRegDomain
        {
            get { return _isregdomain; }
            set { _isregdomain = value; }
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

        /// <summary>
        /// Set* methods write only the backing field, so the Is* flag stays as it was and no
        /// PropertyChanged is raised. For example, after SetBalance(5) on a new instance, Balance
        /// is 5 but IsBalance is still false and bound listeners still see the old value.
        /// </summary>
        public void SetAccountID(Int64 accountid)
        {
            _accountid = accountid;
        }

        public void SetAccountName(string accountname)
        {
            _accountname = accountname;
        }

        public void SetBalance(Double balance)
        {
            _balance = balance;
        }

        public void SetTotalCost(Double totalcost)
        {
            _totalcost = totalcost;
        }

        public void SetTotalPay(double totalpay)
        {
            _totalpay = totalpay;
        }

        public void SetWeeklyBudget(string weeklybudget)
        {
            _weeklybudget = weeklybudget;
        }

        public void SetBudget(double budget)
        {
            _budget = budget;
        }

        public void SetRegions(string regions)
        {
            _regions = regions;
        }

        public void SetExcludeIps(string excludeips)
        {
            _excludeips = excludeips;
        }

        public void Setdomains(string domains)
        {
            _domains = domains;
        }

        public void SetRegDomain(string regdomain)
        {
            _regdomain = regdomain;
        }

        public void SetUpdateTime(DateTime updatetime)
        {
            _updatetime = updatetime;
        }

        public void SetCreateTime(DateTime createtime)
        {
            _createtime = createtime;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The string becomes PropertyChangedEventArgs.PropertyName as listeners receive it; with
        /// no subscriber the null check makes the call do nothing.
        /// </summary>
        protected void NotifyPropertyChanged(String info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        /// <summary>
        /// Returns only AccountID. A fresh instance gives "0", and GetHashCode is built on this
        /// text; Equals compares AccountID.
        /// </summary>
        public override string ToString()
        {
            return AccountID.ToString();
        }
        /// <summary>
        /// Goes through ToString, which here yields AccountID as text, so AccountID 42 hashes as
        /// the string "42". Objects that Equals treats as equal therefore share a hash, and the
        /// hash follows AccountID whenever it is reassigned.
        /// </summary>
        public override int GetHashCode()
        {
            return ToString().GetHashCode();
        }
        public override bool Equals(object obj)
        {
            // Only an object of the same runtime type as this one can compare equal. Equality then
            // reduces to comparing AccountID values.
            if (obj == null || GetType() != obj.GetType())
                return false;
            return AccountID == ((MAccountBase)obj).AccountID;
        }

        /// <summary>
        /// Each returned string equals the name the matching setter passes to
        /// NotifyPropertyChanged. An EAccount value without a case, such as an integer cast to the
        /// enum, reaches default and throws a plain Exception instead of returning null.
        /// </summary>
        public static string GetColumnString(EAccount column)
        {
            switch (column)
            {
                case EAccount.AccountID:
                    return "AccountID";
                case EAccount.AccountName:
                    return "AccountName";
                case EAccount.Balance:
                    return "Balance";
                case EAccount.TotalCost:
                    return "TotalCost";
                case EAccount.TotalPay:
                    return "TotalPay";
                case EAccount.WeeklyBudget:
                    return "WeeklyBudget";
                case EAccount.Budget:
                    return "Budget";
                case EAccount.Regions:
                    return "Regions";
                case EAccount.ExcludeIps:
                    return "ExcludeIps";
                case EAccount.domains:
                    return "domains";
                case EAccount.RegDomain:
                    return "RegDomain";
                case EAccount.UpdateTime:
                    return "UpdateTime";
                case EAccount.CreateTime:
                    return "CreateTime";

                default:
                    throw new Exception("未知列名");
            }
        }
        /// <summary>
        /// Always builds a plain MAccountBase, even when called on a subclass, so Equals between
        /// the copy and a derived original is false despite the equal AccountID. Values are read
        /// through the virtual getters, so subclass overrides decide what gets copied.
        /// </summary>
        public MAccountBase Copy()
        {
            MAccountBase model = new MAccountBase();

                // The fresh model has no subscribers, so the events raised here reach no one.
                // Because every value passes through a public setter, every Is* flag on the copy
                // ends up true whatever the source flags were: a source with IsBalance false still
                // yields a copy with IsBalance true, even when Balance is 0 and no event fires.
                model.AccountID = AccountID;
                model.AccountName = AccountName;
                model.Balance = Balance;
                model.TotalCost = TotalCost;
                model.TotalPay = TotalPay;
                model.WeeklyBudget = WeeklyBudget;
                model.Budget = Budget;
                model.Regions = Regions;
                model.ExcludeIps = ExcludeIps;
                model.domains = domains;
                model.RegDomain = RegDomain;
                model.UpdateTime = UpdateTime;
                model.CreateTime = CreateTime;
            return model;
        }



        /// <summary>
        /// Clears every flag explicitly, although false is already the bool default, so a new
        /// instance reports each value as unset until a property setter or Is* setter runs.
        /// </summary>
        public MAccountBase()
        {
            _isaccountid = false;
            _isaccountname = false;
            _isbalance = false;
            _istotalcost = false;
            _istotalpay = false;
            _isweeklybudget = false;
            _isbudget = false;
            _isregions = false;
            _isexcludeips = false;
            _isdomains = false;
            _isregdomain = false;
            _isupdatetime = false;
            _iscreatetime = false;
        }
    }
}
