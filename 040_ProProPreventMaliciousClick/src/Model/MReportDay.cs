/*
 * Holds one row of daily report data for a table, with each tracked column backed by a private
 * field and a matching change flag. Assigning a different value through a public property stores
 * it, marks the column's flag and raises PropertyChanged so bound views refresh. The Set methods
 * and Create write fields directly, with no event and no flag. Copy pulls values from another row
 * through the properties, so only columns that actually differ get marked and announced. The
 * string form and hash of a row depend only on its ReportDayuuid, and a null uuid is treated as an
 * empty string.
 */
using System;
using System.ComponentModel;
using System.Windows;
using Pro.ProPreventMaliciousClick.Enum;

namespace Pro.ProPreventMaliciousClick.Model
{
    /// <summary>
    /// 报告日表格数据
    /// </summary>
    public class MReportDay : INotifyPropertyChanged
    {
        #region 属性

        /// <summary>
        /// Backing fields for the change-tracked columns. The public setters, the Set methods and
        /// Create are the only code in this class that writes them.
        /// </summary>
        private DateTime _rdatetime;
        private long _accountid;
        private string _accountname;
        private string _accountuuid;
        private long _groupid;
        private string _groupname;
        private string _ideades1;
        private string _ideades2;
        private long _ideaid;
        private string _ideashowurl;
        private string _ideatitle;
        private string _ideavisiturl;
        /// <summary>
        /// Per-column dirty flags. A setter turns one on when it stores a differing value. Nothing
        /// in this class turns it off again except assigning false through the matching Is
        /// property, and Create and the Set methods leave the flags as they are.
        /// </summary>
        private bool _isaccountid;
        private bool _isaccountname;
        private bool _isaccountuuid;
        private bool _isgroupid;
        private bool _isgroupname;
        private bool _isideades1;
        private bool _isideades2;
        private bool _isideaid;
        private bool _isideashowurl;
        private bool _isideatitle;
        private bool _isideavisiturl;
        private bool _iskeywordid;
        private bool _iskeywordname;
        private bool _isplanid;
        private bool _isplanname;
        private bool _isrclick;
        private bool _isrconversion;
        private bool _isrcost;
        private bool _isrcpc;
        private bool _isrcpm;
        private bool _isrctr;
        private bool _isrdatetime;
        private bool _isreportdayuuid;
        private bool _isrimpression;
        private bool _isrposition;
        private bool _isrtype;
        private long _keywordid;
        private string _keywordname;
        private long _planid;
        private string _planname;
        private long _rclick;
        private long _rconversion;
        private double _rcost;
        private double _rcpc;
        private double _rcpm;
        private long _rctr;
        private string _reportdayuuid;
        private long _rimpression;
        private double _rposition;
        private long _rtype;
        /// <summary>
        /// These count and date properties are plain auto-properties. They raise no
        /// PropertyChanged, have no flag, are not copied by Copy and are not reset by Create.
        /// </summary>
        public int vvCount { get; set; }
        public int IpCount { get; set; }
        public int UserCount { get; set; }
        public int uvCount { get; set; }
        public int malicePvCount { get; set; }
        public int pvCount { get; set; }
        public DateTime InterceptDate { get; set; }
        /// <summary>
        /// Every tracked setter follows the same pattern. A value equal to the stored one is
        /// ignored; otherwise the flag is set and the field stored before the event fires, so a
        /// listener reacting to it already sees the column marked and the new value. The string
        /// passed to NotifyPropertyChanged must match the property name exactly, or bindings will
        /// not refresh after a rename.
        /// </summary>
        public DateTime RDateTime { get { return _rdatetime; } set { if (value != _rdatetime) { _isrdatetime = true; _rdatetime = value; this.NotifyPropertyChanged("RDateTime"); } } }
        public long Accountid { get { return _accountid; } set { if (value != _accountid) { _isaccountid = true; _accountid = value; this.NotifyPropertyChanged("Accountid"); } } }
        /// <summary>
        /// String columns compare with the string equality operator, so the text is compared, not
        /// the reference. Assigning null over null, or "abc" over an equal "abc", raises nothing
        /// and leaves the flag unchanged.
        /// </summary>
        public string AccountName { get { return _accountname; } set { if (value != _accountname) { _isaccountname = true; _accountname = value; this.NotifyPropertyChanged("AccountName"); } } }
        public string Accountuuid { get { return _accountuuid; } set { if (value != _accountuuid) { _isaccountuuid = true; _accountuuid = value; this.NotifyPropertyChanged("Accountuuid"); } } }
        public long GroupID { get { return _groupid; } set { if (value != _groupid) { _isgroupid = true; _groupid = value; this.NotifyPropertyChanged("GroupID"); } } }
        public string GroupName { get { return _groupname; } set { if (value != _groupname) { _isgroupname = true; _groupname = value; this.NotifyPropertyChanged("GroupName"); } } }
        public string IdeaDes1 { get { return _ideades1; } set { if (value != _ideades1) { _isideades1 = true; _ideades1 = value; this.NotifyPropertyChanged("IdeaDes1"); } } }
        public string IdeaDes2 { get { return _ideades2; } set { if (value != _ideades2) { _isideades2 = true; _ideades2 = value; this.NotifyPropertyChanged("IdeaDes2"); } } }
        public long IdeaID { get { return _ideaid; } set { if (value != _ideaid) { _isideaid = true; _ideaid = value; this.NotifyPropertyChanged("IdeaID"); } } }
        public string IdeaShowUrl { get { return _ideashowurl; } set { if (value != _ideashowurl) { _isideashowurl = true; _ideashowurl = value; this.NotifyPropertyChanged("IdeaShowUrl"); } } }
        public string IdeaTitle { get { return _ideatitle; } set { if (value != _ideatitle) { _isideatitle = true; _ideatitle = value; this.NotifyPropertyChanged("IdeaTitle"); } } }
        public string IdeaVisitUrl { get { return _ideavisiturl; } set { if (value != _ideavisiturl) { _isideavisiturl = true; _ideavisiturl = value; this.NotifyPropertyChanged("IdeaVisitUrl"); } } }
        /// <summary>
        /// The Is properties read or overwrite a flag without touching its value or raising an
        /// event. Assigning false clears the mark, and assigning true marks a column that was never
        /// changed.
        /// </summary>
        public bool IsAccountid { get { return _isaccountid; } set { _isaccountid = value; } }
        public bool IsAccountName { get { return _isaccountname; } set { _isaccountname = value; } }
        public bool IsAccountuuid { get { return _isaccountuuid; } set { _isaccountuuid = value; } }
        public bool IsGroupID { get { return _isgroupid; } set { _isgroupid = value; } }
        public bool IsGroupName { get { return _isgroupname; } set { _isgroupname = value; } }
        public bool IsIdeaDes1 { get { return _isideades1; } set { _isideades1 = value; } }
        public bool IsIdeaDes2 { get { return _isideades2; } set { _isideades2 = value; } }
        public bool IsIdeaID { get { return _isideaid; } set { _isideaid = value; } }
        public bool IsIdeaShowUrl { get { return _isideashowurl; } set { _isideashowurl = value; } }
        public bool IsIdeaTitle { get { return _isideatitle; } set { _isideatitle = value; } }
        public bool IsIdeaVisitUrl { get { return _isideavisiturl; } set { _isideavisiturl = value; } }
        public bool IsKeywordID { get { return _iskeywordid; } set { _iskeywordid = value; } }
        public bool IsKeywordName { get { return _iskeywordname; } set { _iskeywordname = value; } }
        public bool IsPlanID { get { return _isplanid; } set { _isplanid = value; } }
        public bool IsPlanName { get { return _isplanname; } set { _isplanname = value; } }
        public bool IsRClick { get { return _isrclick; } set { _isrclick = value; } }
        public bool IsRConversion { get { return _isrconversion; } set { _isrconversion = value; } }
        public bool IsRCost { get { return _isrcost; } set { _isrcost = value; } }
        public bool IsRCpc { get { return _isrcpc; } set { _isrcpc = value; } }
        public bool IsRCpm { get { return _isrcpm; } set { _isrcpm = value; } }
        public bool IsRCtr { get { return _isrctr; } set { _isrctr = value; } }
        public bool IsRDateTime { get { return _isrdatetime; } set { _isrdatetime = value; } }
        public bool IsReportDayuuid { get { return _isreportdayuuid; } set { _isreportdayuuid = value; } }
        public bool IsRImpression { get { return _isrimpression; } set { _isrimpression = value; } }
        public bool IsRPosition { get { return _isrposition; } set { _isrposition = value; } }
        public bool IsRType { get { return _isrtype; } set { _isrtype = value; } }
        public long KeywordID { get { return _keywordid; } set { if (value != _keywordid) { _iskeywordid = true; _keywordid = value; this.NotifyPropertyChanged("KeywordID"); } } }
        public string KeywordName { get { return _keywordname; } set { if (value != _keywordname) { _iskeywordname = true; _keywordname = value; this.NotifyPropertyChanged("KeywordName"); } } }
        public long PlanID { get { return _planid; } set { if (value != _planid) { _isplanid = true; _planid = value; this.NotifyPropertyChanged("PlanID"); } } }
        public string PlanName { get { return _planname; } set { if (value != _planname) { _isplanname = true; _planname = value; this.NotifyPropertyChanged("PlanName"); } } }
        public long RClick
        {
            get { return _rclick; }
            set
            {
                //当前值和原先值不同则需要更新
                if (value != _rclick)
                {
                    _isrclick = true;
                    _rclick = value;
                    this.NotifyPropertyChanged("RClick");
                }
            }
        }
        public long RConversion
        {
            get { return _rconversion; }
            set
            {
                //当前值和原先值不同则需要更新
                if (value != _rconversion)
                {
                    _isrconversion = true;
                    _rconversion = value;
                    this.NotifyPropertyChanged("RConversion");
                }
            }
        }
        public double RCost
        {
            get { return _rcost; }
            set
            {
                //当前值和原先值不同则需要更新
                if (value != _rcost)
                {
                    // For double columns a NaN never equals anything, including itself, so
                    // assigning NaN again passes the check every time and raises RCost on each
                    // call. Because 0.0 and -0.0 compare equal, switching between them raises
                    // nothing.
                    _isrcost = true;
                    _rcost = value;
                    this.NotifyPropertyChanged("RCost");
                }
            }
        }
        public double RCpc
        {
            get { return _rcpc; }
            set
            {
                //当前值和原先值不同则需要更新
                if (value != _rcpc)
                {
                    _isrcpc = true;
                    _rcpc = value;
                    this.NotifyPropertyChanged("RCpc");
                }
            }
        }
        public double RCpm
        {
            get { return _rcpm; }
            set
            {
                //当前值和原先值不同则需要更新
                if (value != _rcpm)
                {
                    _isrcpm = true;
                    _rcpm = value;
                    this.NotifyPropertyChanged("RCpm");
                }
            }
        }
        public long RCtr
        {
            get { return _rctr; }
            set
            {
                //当前值和原先值不同则需要更新
                if (value != _rctr)
                {
                    _isrctr = true;
                    _rctr = value;
                    this.NotifyPropertyChanged("RCtr");
                }
            }
        }
        /// <summary>
        /// ReportDayuuid drives ToString, GetHashCode and Equals. Changing it on a row that sits in
        /// a hash-based collection changes the row's hash, and the row can then no longer be found
        /// there.
        /// </summary>
        public string ReportDayuuid { get { return _reportdayuuid; } set { if (value != _reportdayuuid) { _isreportdayuuid = true; _reportdayuuid = value; this.NotifyPropertyChanged("ReportDayuuid"); } } }
        public long RImpression
        {
            get { return _rimpression; }
            set
            {
                //当前值和原先值不同则需要更新
                if (value != _rimpression)
                {
                    _isrimpression = true;
                    _rimpression = value;
                    this.NotifyPropertyChanged("RImpression");
                }
            }
        }
        public double RPosition
        {
            get { return _rposition; }
            set
            {
                //当前值和原先值不同则需要更新
                if (value != _rposition)
                {
                    _isrposition = true;
                    _rposition = value;
                    this.NotifyPropertyChanged("RPosition");
                }
            }
        }
        public long RType
        {
            get { return _rtype; }
            set
            {
                //当前值和原先值不同则需要更新
                if (value != _rtype)
                {
                    _isrtype = true;
                    _rtype = value;
                    this.NotifyPropertyChanged("RType");
                }
            }
        }
        #endregion

        #region 定制方法
        /// <summary>
        /// The Set methods write the field only, with no comparison, no event and no flag. A view
        /// bound to the column keeps showing the old value until something raises PropertyChanged
        /// for it, and the value does not count as an edit in the Is flags.
        /// </summary>
        public void SetAccountid(long accountid)
        {
            _accountid = accountid;
        }
        public void SetAccountName(string accountname)
        {
            _accountname = accountname;
        }
        public void SetAccountuuid(string accountuuid)
        {
            _accountuuid = accountuuid;
        }
        public void SetGroupID(long groupid)
        {
            _groupid = groupid;
        }
        public void SetGroupName(string groupname)
        {
            _groupname = groupname;
        }
        public void SetIdeaDes1(string ideades1)
        {
            _ideades1 = ideades1;
        }
        public void SetIdeaDes2(string ideades2)
        {
            _ideades2 = ideades2;
        }
        public void SetIdeaID(long ideaid)
        {
            _ideaid = ideaid;
        }
        public void SetIdeaShowUrl(string ideashowurl)
        {
            _ideashowurl = ideashowurl;
        }
        public void SetIdeaTitle(string ideatitle)
        {
            _ideatitle = ideatitle;
        }
        public void SetIdeaVisitUrl(string ideavisiturl)
        {
            _ideavisiturl = ideavisiturl;
        }
        public void SetKeywordID(long keywordid)
        {
            _keywordid = keywordid;
        }
        public void SetKeywordName(string keywordname)
        {
            _keywordname = keywordname;
        }
        public void SetPlanID(long planid)
        {
            _planid = planid;
        }
        public void SetPlanName(string planname)
        {
            _planname = planname;
        }
        public void SetRClick(long rclick)
        {
            _rclick = rclick;
        }
        public void SetRConversion(long rconversion)
        {
            _rconversion = rconversion;
        }
        public void SetRCost(double rcost)
        {
            _rcost = rcost;
        }
        public void SetRCpc(double rcpc)
        {
            _rcpc = rcpc;
        }
        public void SetRCpm(double rcpm)
        {
            _rcpm = rcpm;
        }
        public void SetRCtr(long rctr)
        {
            _rctr = rctr;
        }
        public void SetRDateTime(DateTime rdatetime)
        {
            _rdatetime = rdatetime;
        }
        public void SetReportDayuuid(string reportdayuuid)
        {
            _reportdayuuid = reportdayuuid;
        }
        public void SetRImpression(long rimpression)
        {
            _rimpression = rimpression;
        }
        public void SetRPosition(double rposition)
        {
            _rposition = rposition;
        }
        public void SetRType(long rtype)
        {
            _rtype = rtype;
        }
        /// <summary>
        /// 把数据从 model中复制到自身,由于model对象中的属性名称和自身模型完全相同，因此不需要进行名称转换
        /// </summary>
        /// <param name="model">mobject对象，必须是属性名称和数据类型完全相同的对象，否则无法复制</param>
        public void Copy(MReportDay model)
        {
            // A null source returns without touching this row.
            if (null != model)
            {
                //向自身的属性赋值
                this.ReportDayuuid = model.ReportDayuuid;
                // Each assignment goes through the setter, so only columns whose value differs
                // from the current one are flagged and announced. For example, if both rows hold
                // RClick 5, RClick raises nothing and IsRClick keeps its previous state. The
                // auto-properties such as pvCount and InterceptDate are not copied.
                this.Accountid = model.Accountid;
                this.Accountuuid = model.Accountuuid;
                this.RType = model.RType;
                this.RDateTime = model.RDateTime;
                this.PlanID = model.PlanID;
                this.GroupID = model.GroupID;
                this.KeywordID = model.KeywordID;
                this.IdeaID = model.IdeaID;
                this.RCost = model.RCost;
                this.RCpc = model.RCpc;
                this.RClick = model.RClick;
                this.RImpression = model.RImpression;
                this.RCtr = model.RCtr;
                this.AccountName = model.AccountName;
                this.PlanName = model.PlanName;
                this.GroupName = model.GroupName;
                this.KeywordName = model.KeywordName;
                this.IdeaTitle = model.IdeaTitle;
                this.IdeaDes1 = model.IdeaDes1;
                this.IdeaDes2 = model.IdeaDes2;
                this.IdeaVisitUrl = model.IdeaVisitUrl;
                this.IdeaShowUrl = model.IdeaShowUrl;
                this.RCpm = model.RCpm;
                this.RConversion = model.RConversion;
                this.RPosition = model.RPosition;

            }
        }
        /// <summary>
        /// 此种创建方式不会引起属性变化事件，因此属性赋值变为直接 变量赋值
        /// </summary>
        /// <param name="reportdayuuid"></param>
        /// <param name="accountid"></param>
        /// <param name="accountuuid"></param>
        /// <param name="planid"></param>
        /// <param name="groupid"></param>
        /// <param name="keywordid"></param>
        /// <param name="ideaid"></param>
        public void Create(string reportdayuuid, long accountid, string accountuuid, 
                    long planid, long groupid, long keywordid, long ideaid)
        {
            // Fields are written directly, so a freshly created row raises no events. The seven
            // arguments set the identifying columns, and every other tracked column is reset to
            // zero, null or default DateTime, which is DateTime.MinValue. The change flags are not
            // cleared, so a row reused after edits keeps its old marks.
            _reportdayuuid = reportdayuuid;
            _accountid = accountid;
            _accountuuid = accountuuid;
            _planid = planid;
            _groupid = groupid;
            _keywordid = keywordid;
            _ideaid = ideaid;
            _rtype = 0;
            _rdatetime = new DateTime();
            _rcost = 0;
            _rcpc = 0;
            _rclick = 0;
            _rimpression = 0;
            _rctr = 0;
            _accountname = null;
            _planname = null;
            _groupname = null;
            _keywordname = null;
            _ideatitle = null;
            _ideades1 = null;
            _ideades2 = null;
            _ideavisiturl = null;
            _ideashowurl = null;
            _rcpm = 0;
            _rconversion = 0;
            _rposition = 0;
        }
        public void Edit(MReportDay data, params EReportDay[] columns)
        {
            // A null or empty column list returns before SetTag is reached. For example, calling
            // Edit(other) with no columns changes nothing at all.
            if (columns == null || columns.Length == 0)
            {
                return;
            }
            foreach (var item in columns)
            {
            }
            //需要更新数据过后执行此方法，完成行数据自身的tag属性及reserved属性等的更新。
            this.SetTag();
        }
        public void RevertBackup()
        {

        }
        public void SetTag()
        {
            //可以在自动变更的属性在执行完成后执行此方法
        }
        public void UpdateBackup()
        {

        }
        #endregion

        #region 公共方法

        /// <summary>
        /// Raised with the property name by the tracked setters, and therefore by Copy. The Set
        /// methods and Create never raise it.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The handler is invoked only when at least one subscriber is attached. With none, a
        /// setter still stores the value and sets its flag.
        /// </summary>
        private void NotifyPropertyChanged(string info)
        {
            if (PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        /// <summary>
        /// A null ReportDayuuid is returned as an empty string. That includes a
        /// row built by Create with a null uuid, or one never assigned a uuid.
        /// </summary>
        public override string ToString()
        {
            return this.ReportDayuuid ?? string.Empty;
        }

        public override int GetHashCode()
        {
            // The hash comes from the uuid text through ToString. Two rows with equal uuids get
            // the same hash whatever their other columns hold, as do two rows whose uuids are null
            // or empty, since both map to the empty string.
            return this.ToString().GetHashCode();
        }

        public override bool Equals(object obj)
        {
            // Only an object whose runtime type is exactly MReportDay gets past this check. A
            // subclass instance or any other type returns false here.
            if (obj == null || typeof(MReportDay) != obj.GetType())
            {
                return false;
            }
            return this.GetHashCode() == obj.GetHashCode();
        }

        #endregion
    }
}
