using System;
using System.ComponentModel;

namespace Pro.BidShenma.Model.BidData
{
    /// <summary>
    /// 推广账户. Each property carries an "Is" flag that records whether it was assigned, so an update writes
    /// only the assigned columns; the Set methods fill a field from the database without raising the flag.
    /// </summary>
    public class MAccountBase : INotifyPropertyChanged
    {
        public const string TableName = "Account";

        protected long _accountid;
        protected bool _isaccountid;
        protected string _accountname;
        protected bool _isaccountname;
        protected double _balance;
        protected bool _isbalance;
        protected double _budget;
        protected bool _isbudget;
        protected string _regions;
        protected bool _isregions;
        protected string _excludeips;
        protected bool _isexcludeips;
        protected string _domains;
        protected bool _isdomains;
        protected DateTime _updatetime;
        protected bool _isupdatetime;
        protected DateTime _createtime;
        protected bool _iscreatetime;

        public virtual long AccountID
        {
            get { return _accountid; }
            set { _isaccountid = true; if (!Equals(value, _accountid)) { _accountid = value; NotifyPropertyChanged("AccountID"); } }
        }
        public virtual string AccountName
        {
            get { return _accountname; }
            set { _isaccountname = true; if (!Equals(value, _accountname)) { _accountname = value; NotifyPropertyChanged("AccountName"); } }
        }
        public virtual double Balance
        {
            get { return _balance; }
            set { _isbalance = true; if (!Equals(value, _balance)) { _balance = value; NotifyPropertyChanged("Balance"); } }
        }
        public virtual double Budget
        {
            get { return _budget; }
            set { _isbudget = true; if (!Equals(value, _budget)) { _budget = value; NotifyPropertyChanged("Budget"); } }
        }
        public virtual string Regions
        {
            get { return _regions; }
            set { _isregions = true; if (!Equals(value, _regions)) { _regions = value; NotifyPropertyChanged("Regions"); } }
        }
        public virtual string ExcludeIps
        {
            get { return _excludeips; }
            set { _isexcludeips = true; if (!Equals(value, _excludeips)) { _excludeips = value; NotifyPropertyChanged("ExcludeIps"); } }
        }
        public virtual string domains
        {
            get { return _domains; }
            set { _isdomains = true; if (!Equals(value, _domains)) { _domains = value; NotifyPropertyChanged("domains"); } }
        }
        public virtual DateTime UpdateTime
        {
            get { return _updatetime; }
            set { _isupdatetime = true; if (!Equals(value, _updatetime)) { _updatetime = value; NotifyPropertyChanged("UpdateTime"); } }
        }
        public virtual DateTime CreateTime
        {
            get { return _createtime; }
            set { _iscreatetime = true; if (!Equals(value, _createtime)) { _createtime = value; NotifyPropertyChanged("CreateTime"); } }
        }

        public bool IsAccountID { get { return _isaccountid; } set { _isaccountid = value; } }
        public bool IsAccountName { get { return _isaccountname; } set { _isaccountname = value; } }
        public bool IsBalance { get { return _isbalance; } set { _isbalance = value; } }
        public bool IsBudget { get { return _isbudget; } set { _isbudget = value; } }
        public bool IsRegions { get { return _isregions; } set { _isregions = value; } }
        public bool IsExcludeIps { get { return _isexcludeips; } set { _isexcludeips = value; } }
        public bool Isdomains { get { return _isdomains; } set { _isdomains = value; } }
        public bool IsUpdateTime { get { return _isupdatetime; } set { _isupdatetime = value; } }
        public bool IsCreateTime { get { return _iscreatetime; } set { _iscreatetime = value; } }
        public void SetAccountID(long accountid) { _accountid = accountid; }
        public void SetAccountName(string accountname) { _accountname = accountname; }
        public void SetBalance(double balance) { _balance = balance; }
        public void SetBudget(double budget) { _budget = budget; }
        public void SetRegions(string regions) { _regions = regions; }
        public void SetExcludeIps(string excludeips) { _excludeips = excludeips; }
        public void Setdomains(string domains) { _domains = domains; }
        public void SetUpdateTime(DateTime updatetime) { _updatetime = updatetime; }
        public void SetCreateTime(DateTime createtime) { _createtime = createtime; }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void NotifyPropertyChanged(String info)
        {
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(info));
        }

        public static string GetColumnString(ColumnName.EAccount column)
        {
            switch (column)
            {
                case ColumnName.EAccount.AccountID: return "AccountID";
                case ColumnName.EAccount.AccountName: return "AccountName";
                case ColumnName.EAccount.Balance: return "Balance";
                case ColumnName.EAccount.Budget: return "Budget";
                case ColumnName.EAccount.Regions: return "Regions";
                case ColumnName.EAccount.ExcludeIps: return "ExcludeIps";
                case ColumnName.EAccount.domains: return "domains";
                case ColumnName.EAccount.UpdateTime: return "UpdateTime";
                case ColumnName.EAccount.CreateTime: return "CreateTime";
                default: throw new Exception("unknow field");
            }
        }
    }
}
