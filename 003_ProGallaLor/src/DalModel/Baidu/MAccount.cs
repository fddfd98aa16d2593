/*
 * Holds one account's settings and figures as plain get/set properties over private fields, with
 * no validation or change notification. The checkup manager reads only CreateDate from it,
 * comparing that value's date with today to decide whether the full data sync can be skipped.
 */
using System;

namespace Pro.GallaLor.DalModel.Baidu
{
    /// <summary>
    /// 账户
    /// </summary>
    public class MAccount
    {
         /// <summary>
         /// Kept as a long. The manager passes GetModel a value it gets by calling long.Parse on
         /// the settings item's AccountID.
         /// </summary>
         private long _accountID;
        public long AccountID
        {
            get { return _accountID; }
            set { _accountID = value; }
        }
        private string _accountName;
        public string AccountName
        {
            get { return _accountName; }
            set { _accountName = value; }
        }
        private string _accountSID;
        public string AccountSID
        {
            get { return _accountSID; }
            set { _accountSID = value; }
        }
        private string _accountUuid;
        public string AccountUuid
        {
            get { return _accountUuid; }
            set { _accountUuid = value; }
        }
        /// <summary>
        /// Balance, Cost, Payment and Budget are doubles, so they hold binary floating-point values
        /// rather than exact decimal amounts.
        /// </summary>
        private double _balance;
        public double Balance
        {
            get { return _balance; }
            set { _balance = value; }
        }
        private double _cost;
        public double Cost
        {
            get { return _cost; }
            set { _cost = value; }
        }
        private double _payment;
        public double Payment
        {
            get { return _payment; }
            set { _payment = value; }
        }
        /// <summary>
        /// Stored as a raw int. Nothing in this class limits or interprets its values.
        /// </summary>
        private int _budgetType;
        public int BudgetType
        {
            get { return _budgetType; }
            set { _budgetType = value; }
        }
        private double _budget;
        public double Budget
        {
            get { return _budget; }
            set { _budget = value; }
        }
        /// <summary>
        /// RegionTarget, ExcludeIp, OpenDomains and RegDomains are each a single string. Any list
        /// layout inside them is set by whatever code fills them.
        /// </summary>
        private string _regionTarget;
        public string RegionTarget
        {
            get { return _regionTarget; }
            set { _regionTarget = value; }
        }
        private string _excludeIp;
        public string ExcludeIp
        {
            get { return _excludeIp; }
            set { _excludeIp = value; }
        }
        private string _openDomains;
        public string OpenDomains
        {
            get { return _openDomains; }
            set { _openDomains = value; }
        }
        private string _regDomains;
        public string RegDomains
        {
            get { return _regDomains; }
            set { _regDomains = value; }
        }
        /// <summary>
        /// BudgetOfflineTime and WeeklyBudget are strings, unlike the double Budget, so the class
        /// performs no numeric parsing on them.
        /// </summary>
        private string _budgetOfflineTime;
        public string BudgetOfflineTime
        {
            get { return _budgetOfflineTime; }
            set { _budgetOfflineTime = value; }
        }
        private string _weeklyBudget;
        public string WeeklyBudget
        {
            get { return _weeklyBudget; }
            set { _weeklyBudget = value; }
        }
        /// <summary>
        /// The dynamic flags are plain bools, so a newly created instance has all of them false.
        /// </summary>
        private bool _isDynamicCreative;
        public bool IsDynamicCreative
        {
            get { return _isDynamicCreative; }
            set { _isDynamicCreative = value; }
        }
        private string _dynamicCreativeParam;
        public string DynamicCreativeParam
        {
            get { return _dynamicCreativeParam; }
            set { _dynamicCreativeParam = value; }
        }
        private bool _isDynamicTagSublink;
        public bool IsDynamicTagSublink
        {
            get { return _isDynamicTagSublink; }
            set { _isDynamicTagSublink = value; }
        }

        private bool _isDynamicTitle;
        public bool IsDynamicTitle
        {
            get { return _isDynamicTitle; }
            set { _isDynamicTitle = value; }
        }
        private bool _isDynamicHotRedirect;
        public bool IsDynamicHotRedirect
        {
            get { return _isDynamicHotRedirect; }
            set { _isDynamicHotRedirect = value; }
        }

        /// <summary>
        /// 系统数据创建日期
        /// </summary>
        private DateTime _createDate;
        /// <summary>
        /// A never-set value is DateTime.MinValue, whose date never equals today, so in that case
        /// the manager runs a full sync.
        /// </summary>
        public DateTime CreateDate
        {
            get { return _createDate; }
            set { _createDate = value; }
        }
    }
}
