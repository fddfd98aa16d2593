using System;
using System.ComponentModel;

namespace Pro.BidQH360.Model.BidData
{
    /// <summary>
    /// Row of the Account table: each property marks its Is flag when set, so updates write only the columns that were set.
    /// </summary>
    public class MAccountBase : INotifyPropertyChanged
    {
        protected Int64 _accountid;
        protected String _accountname;
        protected Double _balance;
        protected Double _totalcost;
        protected Double _totalpay;
        protected Double _weeklybudget;
        protected Double _budget;
        protected String _regions;
        protected String _excludeips;
        protected String _domains;
        protected String _regdomain;
        protected DateTime _updatetime;
        protected DateTime _createtime;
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
            set { _isaccountid = true; if (value != _accountid) { _accountid = value; NotifyPropertyChanged("AccountID"); } }
        }

        public virtual String AccountName
        {
            get { return _accountname; }
            set { _isaccountname = true; if (value != _accountname) { _accountname = value; NotifyPropertyChanged("AccountName"); } }
        }

        public virtual Double Balance
        {
            get { return _balance; }
            set { _isbalance = true; if (value != _balance) { _balance = value; NotifyPropertyChanged("Balance"); } }
        }

        public virtual Double TotalCost
        {
            get { return _totalcost; }
            set { _istotalcost = true; if (value != _totalcost) { _totalcost = value; NotifyPropertyChanged("TotalCost"); } }
        }

        public virtual Double TotalPay
        {
            get { return _totalpay; }
            set { _istotalpay = true; if (value != _totalpay) { _totalpay = value; NotifyPropertyChanged("TotalPay"); } }
        }

        public virtual Double WeeklyBudget
        {
            get { return _weeklybudget; }
            set { _isweeklybudget = true; if (value != _weeklybudget) { _weeklybudget = value; NotifyPropertyChanged("WeeklyBudget"); } }
        }

        public virtual Double Budget
        {
            get { return _budget; }
            set { _isbudget = true; if (value != _budget) { _budget = value; NotifyPropertyChanged("Budget"); } }
        }

        public virtual String Regions
        {
            get { return _regions; }
            set { _isregions = true; if (value != _regions) { _regions = value; NotifyPropertyChanged("Regions"); } }
        }

        public virtual String ExcludeIps
        {
            get { return _excludeips; }
            set { _isexcludeips = true; if (value != _excludeips) { _excludeips = value; NotifyPropertyChanged("ExcludeIps"); } }
        }

        public virtual String domains
        {
            get { return _domains; }
            set { _isdomains = true; if (value != _domains) { _domains = value; NotifyPropertyChanged("domains"); } }
        }

        public virtual String RegDomain
        {
            get { return _regdomain; }
            set { _isregdomain = true; if (value != _regdomain) { _regdomain = value; NotifyPropertyChanged("RegDomain"); } }
        }

        public virtual DateTime UpdateTime
        {
            get { return _updatetime; }
            set { _isupdatetime = true; if (value != _updatetime) { _updatetime = value; NotifyPropertyChanged("UpdateTime"); } }
        }

        public virtual DateTime CreateTime
        {
            get { return _createtime; }
            set { _iscreatetime = true; if (value != _createtime) { _createtime = value; NotifyPropertyChanged("CreateTime"); } }
        }

        public bool IsAccountID { get { return _isaccountid; } set { _isaccountid = value; } }
        public bool IsAccountName { get { return _isaccountname; } set { _isaccountname = value; } }
        public bool IsBalance { get { return _isbalance; } set { _isbalance = value; } }
        public bool IsTotalCost { get { return _istotalcost; } set { _istotalcost = value; } }
        public bool IsTotalPay { get { return _istotalpay; } set { _istotalpay = value; } }
        public bool IsWeeklyBudget { get { return _isweeklybudget; } set { _isweeklybudget = value; } }
        public bool IsBudget { get { return _isbudget; } set { _isbudget = value; } }
        public bool IsRegions { get { return _isregions; } set { _isregions = value; } }
        public bool IsExcludeIps { get { return _isexcludeips; } set { _isexcludeips = value; } }
        public bool Isdomains { get { return _isdomains; } set { _isdomains = value; } }
        public bool IsRegDomain { get { return _isregdomain; } set { _isregdomain = value; } }
        public bool IsUpdateTime { get { return _isupdatetime; } set { _isupdatetime = value; } }
        public bool IsCreateTime { get { return _iscreatetime; } set { _iscreatetime = value; } }

        public void SetAccountID(Int64 accountID_) { _accountid = accountID_; }
        public void SetAccountName(String accountName_) { _accountname = accountName_; }
        public void SetBalance(Double balance_) { _balance = balance_; }
        public void SetTotalCost(Double totalCost_) { _totalcost = totalCost_; }
        public void SetTotalPay(Double totalPay_) { _totalpay = totalPay_; }
        public void SetWeeklyBudget(Double weeklyBudget_) { _weeklybudget = weeklyBudget_; }
        public void SetBudget(Double budget_) { _budget = budget_; }
        public void SetRegions(String regions_) { _regions = regions_; }
        public void SetExcludeIps(String excludeIps_) { _excludeips = excludeIps_; }
        public void Setdomains(String domains_) { _domains = domains_; }
        public void SetRegDomain(String regDomain_) { _regdomain = regDomain_; }
        public void SetUpdateTime(DateTime updateTime_) { _updatetime = updateTime_; }
        public void SetCreateTime(DateTime createTime_) { _createtime = createTime_; }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void NotifyPropertyChanged(String info)
        {
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(info));
        }

        public override string ToString()
        {
            return Convert.ToString(this.AccountID);
        }

        public static String GetColumnString(ColumnName.EAccount column)
        {
            switch (column)
            {
                case ColumnName.EAccount.AccountID: return "AccountID";
                case ColumnName.EAccount.AccountName: return "AccountName";
                case ColumnName.EAccount.Balance: return "Balance";
                case ColumnName.EAccount.TotalCost: return "TotalCost";
                case ColumnName.EAccount.TotalPay: return "TotalPay";
                case ColumnName.EAccount.WeeklyBudget: return "WeeklyBudget";
                case ColumnName.EAccount.Budget: return "Budget";
                case ColumnName.EAccount.Regions: return "Regions";
                case ColumnName.EAccount.ExcludeIps: return "ExcludeIps";
                case ColumnName.EAccount.domains: return "domains";
                case ColumnName.EAccount.RegDomain: return "RegDomain";
                case ColumnName.EAccount.UpdateTime: return "UpdateTime";
                case ColumnName.EAccount.CreateTime: return "CreateTime";
                default: throw new Exception("Unknown column!");
            }
        }
    }
}
