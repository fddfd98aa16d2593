/*
 * Holds one report account's settings and figures as a bindable model with change tracking. Each
 * value property pairs with an Is* flag: the public setter compares the new value with the stored
 * one, and only on a real difference does it set the flag, store the value and raise
 * PropertyChanged. The Set* methods and Create write the backing fields directly, so they change
 * no flag and raise no event. Copy routes every value through the public setters. As a result,
 * after a Copy the flags mark exactly the properties whose values differed. The flags stay set
 * until a caller clears them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Pro.Model.ShenmaReport {
    /// <summary>
    /// Implements INotifyPropertyChanged by hand with an explicit event accessor, so bindings can
    /// follow changes made through the public property setters.
    /// </summary>
    public class MReportAccountInfo : INotifyPropertyChanged {
        #region 属性

        /// <summary>
        /// Backing fields for the values. Each one is read and written by its property, its Set*
        /// method, Copy and Create.
        /// </summary>
        private string m_AllowDomain;
        private string m_AllowMobileDomain;
        private double m_Balance;
        private double m_Budget;
        private string m_Category;
        private string m_CompanyName;
        private string m_Email;
        private string m_Industry1;
        private string m_Industry2;
        /// <summary>
        /// Change flags start false and are only raised by a property setter that sees a different
        /// value. Nothing in this class clears them again; clearing is left to whoever reads them.
        /// </summary>
        private bool m_IsAllowDomain = false;
        private bool m_IsAllowMobileDomain = false;
        private bool m_IsBalance = false;
        private bool m_IsBudget = false;
        private bool m_IsCategory = false;
        private bool m_IsCompanyName = false;
        private bool m_IsEmail = false;
        private bool m_IsIndustry1 = false;
        private bool m_IsIndustry2 = false;
        private bool m_IsMvBudget = false;
        private bool m_IsResources = false;
        private bool m_IsStatus = false;
        private bool m_IsUid = false;
        private bool m_IsUserName = false;
        private double m_MvBudget;
        private string m_Resources;
        private long m_Status;
        private long m_Uid;
        private string m_UserName;
        #endregion

        #region 属性

        /// <summary>
        /// 设置Allow_domain
        /// </summary>
        public string AllowDomain {
            get {
                return m_AllowDomain;
            }
            set {
                // Assigning the value already held does nothing at all. For example, setting
                // AllowDomain to "a" twice flags and notifies only on the first call.
                if (value != m_AllowDomain) {
                    // The flag is raised before the event fires, so a PropertyChanged handler
                    // already sees IsAllowDomain as true.
                    IsAllowDomain = true;
                    m_AllowDomain = value;
                    // The name passed here must equal the property name exactly, because listeners
                    // match PropertyChanged on this string.
                    NotifyPropertyChanged("AllowDomain");
                }
            }
        }

        /// <summary>
        /// 获取AllowDomain
        /// </summary>
        /// <value>
        /// 获取Allow_domain
        /// </value>
        public bool IsAllowDomain {
            get {
                return m_IsAllowDomain;
            }
            set {
                // The setter only stores the flag and raises no event. This lets a caller reset it
                // to false after handling the change, and it can also force it to true without any
                // value change.
                m_IsAllowDomain = value;
            }
        }

        /// <summary>
        /// 设置Allow_mobile_domain
        /// </summary>
        public string AllowMobileDomain {
            get {
                return m_AllowMobileDomain;
            }
            set {
                if (value != m_AllowMobileDomain) {
                    IsAllowMobileDomain = true;
                    m_AllowMobileDomain = value;
                    NotifyPropertyChanged("AllowMobileDomain");
                }
            }
        }

        /// <summary>
        /// 获取AllowMobileDomain
        /// </summary>
        /// <value>
        /// 获取Allow_mobile_domain
        /// </value>
        public bool IsAllowMobileDomain {
            get {
                return m_IsAllowMobileDomain;
            }
            set {
                m_IsAllowMobileDomain = value;
            }
        }

        /// <summary>
        /// 设置Balance
        /// </summary>
        public double Balance {
            get {
                return m_Balance;
            }
            set {
                // Doubles are compared exactly. A change from 10.0 to 10.0000001 counts as a
                // change, and since NaN never equals itself, assigning NaN flags and notifies on
                // every call.
                if (value != m_Balance) {
                    IsBalance = true;
                    m_Balance = value;
                    NotifyPropertyChanged("Balance");
                }
            }
        }

        /// <summary>
        /// 获取Balance
        /// </summary>
        /// <value>
        /// 获取Balance
        /// </value>
        public bool IsBalance {
            get {
                return m_IsBalance;
            }
            set {
                m_IsBalance = value;
            }
        }

        /// <summary>
        /// 设置Budget
        /// </summary>
        public double Budget {
            get {
                return m_Budget;
            }
            set {
                // Same exact comparison as Balance. A zero budget on a fresh object means a first
                // assignment of 0 is treated as no change and leaves IsBudget false.
                if (value != m_Budget) {
                    IsBudget = true;
                    m_Budget = value;
                    NotifyPropertyChanged("Budget");
                }
            }
        }

        /// <summary>
        /// 获取Budget
        /// </summary>
        /// <value>
        /// 获取Budget
        /// </value>
        public bool IsBudget {
            get {
                return m_IsBudget;
            }
            set {
                m_IsBudget = value;
            }
        }

        /// <summary>
        /// 设置Category
        /// </summary>
        public string Category {
            get {
                return m_Category;
            }
            set {
                // String inequality compares content, not reference. null and "" count as
                // different, so moving from null to "" raises IsCategory and fires the event.
                if (value != m_Category) {
                    IsCategory = true;
                    m_Category = value;
                    NotifyPropertyChanged("Category");
                }
            }
        }

        /// <summary>
        /// 获取Category
        /// </summary>
        /// <value>
        /// 获取Category
        /// </value>
        public bool IsCategory {
            get {
                return m_IsCategory;
            }
            set {
                m_IsCategory = value;
            }
        }

        /// <summary>
        /// 设置Contact_company
        /// </summary>
        public string CompanyName {
            get {
                return m_CompanyName;
            }
            set {
                // Same content-based string comparison as Category, applied to CompanyName.
                if (value != m_CompanyName) {
                    IsCompanyName = true;
                    m_CompanyName = value;
                    NotifyPropertyChanged("CompanyName");
                }
            }
        }

        /// <summary>
        /// 获取CompanyName
        /// </summary>
        /// <value>
        /// 获取Contact_company
        /// </value>
        public bool IsCompanyName {
            get {
                return m_IsCompanyName;
            }
            set {
                m_IsCompanyName = value;
            }
        }

        /// <summary>
        /// 设置Contact_email
        /// </summary>
        public string Email {
            get {
                return m_Email;
            }
            set {
                if (value != m_Email) {
                    IsEmail = true;
                    m_Email = value;
                    NotifyPropertyChanged("Email");
                }
            }
        }

        /// <summary>
        /// 获取Email
        /// </summary>
        /// <value>
        /// 获取Contact_email
        /// </value>
        public bool IsEmail {
            get {
                return m_IsEmail;
            }
            set {
                m_IsEmail = value;
            }
        }

        /// <summary>
        /// 设置Industry1
        /// </summary>
        public string Industry1 {
            get {
                return m_Industry1;
            }
            set {
                if (value != m_Industry1) {
                    IsIndustry1 = true;
                    m_Industry1 = value;
                    NotifyPropertyChanged("Industry1");
                }
            }
        }

        /// <summary>
        /// 获取Industry1
        /// </summary>
        /// <value>
        /// 获取Industry1
        /// </value>
        public bool IsIndustry1 {
            get {
                return m_IsIndustry1;
            }
            set {
                m_IsIndustry1 = value;
            }
        }

        /// <summary>
        /// 设置Industry2
        /// </summary>
        public string Industry2 {
            get {
                return m_Industry2;
            }
            set {
                if (value != m_Industry2) {
                    IsIndustry2 = true;
                    m_Industry2 = value;
                    NotifyPropertyChanged("Industry2");
                }
            }
        }

        /// <summary>
        /// 获取Industry2
        /// </summary>
        /// <value>
        /// 获取Industry2
        /// </value>
        public bool IsIndustry2 {
            get {
                return m_IsIndustry2;
            }
            set {
                m_IsIndustry2 = value;
            }
        }

        /// <summary>
        /// 设置Mv_budget
        /// </summary>
        public double MvBudget {
            get {
                return m_MvBudget;
            }
            set {
                // MvBudget follows the Budget pattern. Assigning 0 while the field still holds its
                // default 0 leaves IsMvBudget false.
                if (value != m_MvBudget) {
                    IsMvBudget = true;
                    m_MvBudget = value;
                    NotifyPropertyChanged("MvBudget");
                }
            }
        }

        /// <summary>
        /// 获取IsMvBudget
        /// </summary>
        /// <value>
        /// 获取Mv_budget
        /// </value>
        public bool IsMvBudget {
            get {
                return m_IsMvBudget;
            }
            set {
                m_IsMvBudget = value;
            }
        }

        /// <summary>
        /// 设置Resources
        /// </summary>
        public string Resources {
            get {
                return m_Resources;
            }
            set {
                if (value != m_Resources) {
                    IsResources = true;
                    m_Resources = value;
                    NotifyPropertyChanged("Resources");
                }
            }
        }

        /// <summary>
        /// 获取Resources
        /// </summary>
        /// <value>
        /// 获取Resources
        /// </value>
        public bool IsResources {
            get {
                return m_IsResources;
            }
            set {
                m_IsResources = value;
            }
        }

        /// <summary>
        /// 设置Status
        /// </summary>
        public long Status {
            get {
                return m_Status;
            }
            set {
                // Status starts at 0, so assigning 0 to a new or freshly created object does not
                // count as a change.
                if (value != m_Status) {
                    IsStatus = true;
                    m_Status = value;
                    NotifyPropertyChanged("Status");
                }
            }
        }

        /// <summary>
        /// 获取IsStatus
        /// </summary>
        /// <value>
        /// 获取Status
        /// </value>
        public bool IsStatus {
            get {
                return m_IsStatus;
            }
            set {
                m_IsStatus = value;
            }
        }

        /// <summary>
        /// 设置Uid
        /// </summary>
        public long Uid {
            get {
                return m_Uid;
            }
            set {
                // Uid follows the same rule. Assigning the Uid already given to Create does not
                // set IsUid.
                if (value != m_Uid) {
                    IsUid = true;
                    m_Uid = value;
                    NotifyPropertyChanged("Uid");
                }
            }
        }

        /// <summary>
        /// 获取Uid
        /// </summary>
        /// <value>
        /// 获取Uid
        /// </value>
        public bool IsUid {
            get {
                return m_IsUid;
            }
            set {
                m_IsUid = value;
            }
        }

        /// <summary>
        /// 设置User_name
        /// </summary>
        public string UserName {
            get {
                return m_UserName;
            }
            set {
                if (value != m_UserName) {
                    IsUserName = true;
                    m_UserName = value;
                    NotifyPropertyChanged("UserName");
                }
            }
        }

        /// <summary>
        /// 获取UserName
        /// </summary>
        /// <value>
        /// 获取User_name
        /// </value>
        public bool IsUserName {
            get {
                return m_IsUserName;
            }
            set {
                m_IsUserName = value;
            }
        }

        #endregion
        #region 方法组

        /// <summary>
        /// 设置AllowDomain
        /// </summary>
        public void SetAllowDomain(string allowdomain) {
            // Writes the field directly, skipping both the IsAllowDomain flag and the
            // PropertyChanged event. This suits loading stored values without marking them as
            // edited.
            this.m_AllowDomain = allowdomain;
        }

        /// <summary>
        /// 设置AllowMobileDomain
        /// </summary>
        public  void SetAllowMobileDomain(string allowmobiledomain) {
            this.m_AllowMobileDomain = allowmobiledomain;
        }

        /// <summary>
        /// 设置Balance
        /// </summary>
        public  void SetBalance(double balance) {
            // Like every Set* method, this bypasses the comparison, the flag and the notification.
            // The value is stored even when it equals the current one.
            this.m_Balance = balance;
        }

        /// <summary>
        /// 设置Budget
        /// </summary>
        public  void SetBudget(double budget) {
            this.m_Budget = budget;
        }

        /// <summary>
        /// 设置Category
        /// </summary>
        public  void SetCategory(string category) {
            this.m_Category = category;
        }

        /// <summary>
        /// 设置CompanyName
        /// </summary>
        public  void SetCompanyName(string companyname) {
            this.m_CompanyName = companyname;
        }

        /// <summary>
        /// 设置Email
        /// </summary>
        public  void SetEmail(string email) {
            this.m_Email = email;
        }

        /// <summary>
        /// 设置Industry1
        /// </summary>
        public  void SetIndustry1(string industry1) {
            this.m_Industry1 = industry1;
        }

        /// <summary>
        /// 设置Industry2
        /// </summary>
        public  void SetIndustry2(string industry2) {
            this.m_Industry2 = industry2;
        }

        /// <summary>
        /// 设置MvBudget
        /// </summary>
        public  void SetMvBudget(double mvbudget) {
            this.m_MvBudget = mvbudget;
        }

        /// <summary>
        /// 设置Resources
        /// </summary>
        public  void SetResources(string resources) {
            this.m_Resources = resources;
        }

        /// <summary>
        /// 设置Status
        /// </summary>
        public  void SetStatus(long status) {
            this.m_Status = status;
        }

        /// <summary>
        /// 设置Uid
        /// </summary>
        public  void SetUid(long uid) {
            this.m_Uid = uid;
        }

        /// <summary>
        /// 设置UserName
        /// </summary>
        public  void SetUserName(string username) {
            this.m_UserName = username;
        }

        /// <summary>
        /// 复制MReportAccountInfo
        /// </summary>
        public  void Copy(MReportAccountInfo model) {
            // A null source is ignored and leaves this object unchanged.
            if (model != null) {
                // Copying through the public setters means only values that differ from this
                // object's raise their Is* flag and fire PropertyChanged. The source's own flags
                // are not copied. For example, if both have Uid 7 and different Email values, only
                // IsEmail becomes true.
                Uid = model.Uid;
                UserName = model.UserName;
                Email = model.Email;
                Category = model.Category;
                CompanyName = model.CompanyName;
                Industry1 = model.Industry1;
                Industry2 = model.Industry2;
                Balance = model.Balance;
                Budget = model.Budget;
                MvBudget = model.MvBudget;
                Resources = model.Resources;
                Status = model.Status;
                AllowDomain = model.AllowDomain;
                AllowMobileDomain = model.AllowMobileDomain;
            }
        }

        /// <summary>
        /// 实例化对象MReportAccountInfo
        /// </summary>
        public  void Create(long uid) {
            // Resets every value field directly: Uid takes the argument, strings become null and
            // numbers become 0. Flags keep whatever they held before, and no PropertyChanged is
            // raised.
            this.m_Uid = uid;
            this.m_UserName = null;
            this.m_Email = null;
            this.m_Category = null;
            this.m_CompanyName = null;
            this.m_Industry1 = null;
            this.m_Industry2 = null;
            this.m_Balance = 0;
            this.m_Budget = 0;
            this.m_MvBudget = 0;
            this.m_Resources = null;
            this.m_Status = 0;
            this.m_AllowDomain = null;
            this.m_AllowMobileDomain = null;
        }
        #endregion


        /// <summary>
        /// Delegate list behind the PropertyChanged event. The add and remove accessors replace it
        /// atomically, and NotifyPropertyChanged invokes it.
        /// </summary>
        private PropertyChangedEventHandler PropertyChangedEvent;
        public event PropertyChangedEventHandler PropertyChanged {
            add {
                // Takes a snapshot of the current handler list so that a combined list can be
                // built from it.
                PropertyChangedEventHandler handler = this.PropertyChangedEvent;
                PropertyChangedEventHandler handler2;
                do {
                    handler2 = handler;
                    // Delegate.Combine returns a new delegate rather than changing the snapshot. A
                    // null snapshot yields just the new handler.
                    PropertyChangedEventHandler value2 = (PropertyChangedEventHandler)Delegate.Combine(handler2, value);
                    // CompareExchange stores the combined list only if the field still holds the
                    // snapshot, and it returns the value that was actually there.
                    handler = System.Threading.Interlocked.CompareExchange<PropertyChangedEventHandler>(ref this.PropertyChangedEvent, value2, handler2);
                }
                while (handler != handler2);
            }
            remove {
                PropertyChangedEventHandler handler = this.PropertyChangedEvent;
                PropertyChangedEventHandler handler2;
                do {
                    handler2 = handler;
                    // Delegate.Remove drops the last matching occurrence of the handler. Removing
                    // one that is not present leaves the list as it was, and removing the only
                    // handler yields null.
                    PropertyChangedEventHandler value2 = (PropertyChangedEventHandler)Delegate.Remove(handler2, value);
                    handler = System.Threading.Interlocked.CompareExchange<PropertyChangedEventHandler>(ref this.PropertyChangedEvent, value2, handler2);
                }
                while (handler != handler2);
            }
        }
        /// <summary>
        /// Raises PropertyChanged with the given name, or does nothing when no handler is attached.
        /// The method is public, so callers can also raise the event for a name of their choosing
        /// without changing any value or flag.
        /// </summary>
        public void NotifyPropertyChanged(string info) {
            if (PropertyChangedEvent != null) {
                this.PropertyChangedEvent(this, new PropertyChangedEventArgs(info));
            }
        }
    }
    /*预留文件和目录，请不要创建目录和文件，并且不要修改文件中的类名称*/
    public class VReportAccountInfo : MReportAccountInfo {

    }
}
