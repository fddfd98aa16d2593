#region 版本信息
/*
 * 文件名：MReportIdea.cs
 * 文件功能描述：创意报表数据模型
 */
#endregion
#region 命名空间
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
#endregion
namespace Pro.Model.ShenmaReport
{
    /// <summary>
    /// 创意报表数据模型
    /// </summary>
    public class MReportIdea : INotifyPropertyChanged
    {
        #region 定义变量
        /// <summary>
        /// Any long is accepted here and by every path that writes it (DeviceType, SetDeviceType,
        /// Create and Copy); nothing limits it to the two values the field comment lists.
        /// </summary>
        private long _devicetype = 0;       //设备类型，0：PC展现；1：移动展现
        private long _groupid = 0;          //推广组唯一ID
        private string _groupname = "";     //推广组名称
        private string _ideades1 = "";      //创意描述1
        private string _ideades2 = "";      //创意描述2
        private long _ideaid = 0;           //创意唯一ID
        private string _ideatitle = "";     //创意标题
        /// <summary>
        /// Each Is flag starts false and is raised only by its matching property setter, and only
        /// when the new value differs from the stored one. SetXxx, Create and the Is setters never
        /// raise a flag. A flag therefore records that a property assignment changed that column
        /// since construction or since a caller last cleared the flag.
        /// </summary>
        private bool _isdevicetype = false; //是否显示设备类型，false：不显示；true：显示
        private bool _isgroupid = false;    //是否显示推广组ID，false：不显示；true：显示
        private bool _isgroupname = false;  //是否显示推广组名称，false：不显示；true：显示
        private bool _isideades1 = false;   //是否显示创意描述1，false：不显示；true：显示
        private bool _isideades2 = false;   //是否显示创意描述2，false：不显示；true：显示
        private bool _isideaid = false;     //是否显示创意ID，false：不显示；true：显示
        private bool _isideatitle = false;  //是否显示创意标题，false：不显示；true：显示
        private bool _isplanid = false;     //是否显示计划ID，false：不显示；true：显示
        private bool _isplanname = false;   //是否显示计划名称，false：不显示；true：显示
        private bool _isrclick = false;     //是否显示点击量，false：不显示；true：显示
        private bool _isrcost = false;      //是否显示消费，false：不显示；true：显示
        private bool _isrcpc = false;       //是否显示平均点击花费，false：不显示；true：显示
        private bool _isrctr = false;       //是否显示点击率，false：不显示；true：显示
        private bool _isreportdate = false; //是否显示报表日期，false：不显示；true：显示
        private bool _isreportuuid = false; //是否显示报表唯一ID，false：不显示；true：显示
        private bool _isrimpression = false;//是否显示展现量，false：不显示；true：显示
        private long _planid = 0;           //计划唯一ID
        private string _planname = "";      //计划名称
        private long _rclick = 0;           //点击量，单位：次
        /// <summary>
        /// Cost is a double compared exactly in the RCost setter, so a value recomputed with
        /// rounding error (0.1 + 0.2 against 0.3) counts as a change.
        /// </summary>
        private double _rcost = 0;          //消费，单位：元
        private double _rcpc = 0;           //平均点击花费，单位：元
        /// <summary>
        /// Because this is a long, it can hold only whole percentages. A rate such as 2.5 cannot be
        /// stored exactly, and how it is rounded depends on whoever supplies the value.
        /// </summary>
        private long _rctr = 0;             //点击率，单位：%
        /// <summary>
        /// The field is set once, when the instance is built, to the local time at that moment. An
        /// incoming report date almost never equals it, so the first assignment through ReportDate
        /// nearly always raises IsReportDate and the event.
        /// </summary>
        private DateTime _reportdate = DateTime.Now;    //报表日期
        private string _reportuuid = "";    //报表唯一ID
        private long _rimpression = 0;      //展现量，单位：次
        /// <summary>
        /// This is the only data field with no Is flag. Copy and Create also leave it untouched, so
        /// a copied or created instance keeps its own value.
        /// </summary>
        private string _customreportDate = "";  //自定义报表日期

        /// <summary>
        /// A plain property: assigning it raises no PropertyChanged, so bound views won't refresh
        /// when it changes.
        /// </summary>
        public string CustomReportDate
        {
            get { return _customreportDate; }
            set { _customreportDate = value; }
        }
        #endregion
        #region 定义属性
        /// <summary>
        /// 设备类型，0：PC；1：移动设备
        /// </summary>
        public long DeviceType
        {
            get
            {
                return this._devicetype;
            }
            set
            {
                // This is the setter pattern every data property repeats: compare, raise the flag,
                // store, then notify. The flag is set before the event fires, so handlers already
                // see IsDeviceType as true. Example: on a new instance, DeviceType = 0 equals the
                // default, so there is no flag and no event. DeviceType = 1 sets IsDeviceType to
                // true, stores 1 and raises "DeviceType".
                if (value != this._devicetype)
                {
                    this._isdevicetype = true;
                    this._devicetype = value;
                    this.NotifyPropertyChanged("DeviceType");
                }
            }
        }
        /// <summary>
        /// 推广组ID
        /// </summary>
        public long GroupID
        {
            get
            {
                return this._groupid;
            }
            set
            {
                // Assigning 0 matches the default, so a zero group ID arriving through this setter
                // leaves IsGroupID false.
                if (value != this._groupid)
                {
                    this._isgroupid = true;
                    this._groupid = value;
                    this.NotifyPropertyChanged("GroupID");
                }
            }
        }
        /// <summary>
        /// 推广组名称
        /// </summary>
        public string GroupName
        {
            get
            {
                return this._groupname;
            }
            set
            {
                // For strings, != compares text, so the same text in another string instance is no
                // change. Null differs from the empty default: assigning null raises the flag and
                // the event, and the getter then returns null.
                if (value != this._groupname)
                {
                    this._isgroupname = true;
                    this._groupname = value;
                    this.NotifyPropertyChanged("GroupName");
                }
            }
        }
        /// <summary>
        /// 创意描述1
        /// </summary>
        public string IdeaDes1
        {
            get
            {
                return this._ideades1;
            }
            set
            {
                // An empty description equals the empty default, so assigning "" to a new instance
                // leaves IsIdeaDes1 false.
                if (value != this._ideades1)
                {
                    this._isideades1 = true;
                    this._ideades1 = value;
                    this.NotifyPropertyChanged("IdeaDes1");
                }
            }
        }
        /// <summary>
        /// 创意描述2
        /// </summary>
        public string IdeaDes2
        {
            get
            {
                return this._ideades2;
            }
            set
            {
                // This behaves the same as IdeaDes1 but keeps its own flag, so the two
                // descriptions are tracked independently.
                if (value != this._ideades2)
                {
                    this._isideades2 = true;
                    this._ideades2 = value;
                    this.NotifyPropertyChanged("IdeaDes2");
                }
            }
        }
        /// <summary>
        /// 创意ID
        /// </summary>
        public long IdeaID
        {
            get
            {
                return this._ideaid;
            }
            set
            {
                // Only a change raises the flag. Reloading the same idea ID into an instance that
                // already holds it fires nothing.
                if (value != this._ideaid)
                {
                    this._isideaid = true;
                    this._ideaid = value;
                    this.NotifyPropertyChanged("IdeaID");
                }
            }
        }
        /// <summary>
        /// 创意标题
        /// </summary>
        public string IdeaTitle
        {
            get
            {
                return this._ideatitle;
            }
            set
            {
                // The name passed to NotifyPropertyChanged is a literal that must match the
                // property name exactly for bindings to react. Renaming a property means updating
                // its literal too.
                if (value != this._ideatitle)
                {
                    this._isideatitle = true;
                    this._ideatitle = value;
                    this.NotifyPropertyChanged("IdeaTitle");
                }
            }
        }
        /// <summary>
        /// 是否显示设备类型
        /// </summary>
        public bool IsDeviceType
        {
            // The Is properties are plain stores. Setting one raises no event, and setting it to
            // false only clears the record; the next changing assignment through the data property
            // sets it back to true.
            get { return this._isdevicetype; }
            set { this._isdevicetype = value; }
        }
        /// <summary>
        /// 是否显示推广组ID
        /// </summary>
        public bool IsGroupID
        {
            get { return this._isgroupid; }
            set { this._isgroupid = value; }
        }
        /// <summary>
        /// 是否显示推广组名称
        /// </summary>
        public bool IsGroupName
        {
            get { return this._isgroupname; }
            set { this._isgroupname = value; }
        }
        /// <summary>
        /// 是否创意描述1
        /// </summary>
        public bool IsIdeaDes1
        {
            get { return this._isideades1; }
            set { this._isideades1 = value; }
        }
        /// <summary>
        /// 是否创意描述2
        /// </summary>
        public bool IsIdeaDes2
        {
            get { return this._isideades2; }
            set { this._isideades2 = value; }
        }
        /// <summary>
        /// 是否创意ID
        /// </summary>
        public bool IsIdeaID
        {
            get { return this._isideaid; }
            set { this._isideaid = value; }
        }
        /// <summary>
        /// 是否创意标题
        /// </summary>
        public bool IsIdeaTitle
        {
            get { return this._isideatitle; }
            set { this._isideatitle = value; }
        }
        /// <summary>
        /// 是否计划ID
        /// </summary>
        public bool IsPlanID
        {
            get { return this._isplanid; }
            set { this._isplanid = value; }
        }
        /// <summary>
        /// 是否推广计划名称
        /// </summary>
        public bool IsPlanName
        {
            get { return this._isplanname; }
            set { this._isplanname = value; }
        }
        /// <summary>
        /// 是否点击量
        /// </summary>
        public bool IsRClick
        {
            get { return this._isrclick; }
            set { this._isrclick = value; }
        }
        /// <summary>
        /// 是否消费
        /// </summary>
        public bool IsRCost
        {
            get { return this._isrcost; }
            set { this._isrcost = value; }
        }
        /// <summary>
        /// 是否平均点击花费
        /// </summary>
        public bool IsRCpc
        {
            get { return this._isrcpc; }
            set { this._isrcpc = value; }
        }
        /// <summary>
        /// 是否显示点击率
        /// </summary>
        public bool IsRCtr
        {
            get { return this._isrctr; }
            set { this._isrctr = value; }
        }
        /// <summary>
        /// 是否报表日期
        /// </summary>
        public bool IsReportDate
        {
            get { return this._isreportdate; }
            set { this._isreportdate = value; }
        }
        /// <summary>
        /// 是否报表唯一ID
        /// </summary>
        public bool IsReportUuid
        {
            get { return this._isreportuuid; }
            set { this._isreportuuid = value; }
        }
        /// <summary>
        /// 是否展现量
        /// </summary>
        public bool IsRImpression
        {
            get { return this._isrimpression; }
            set { this._isrimpression = value; }
        }
        /// <summary>
        /// 推广计划ID
        /// </summary>
        public long PlanID
        {
            get
            {
                return this._planid;
            }
            set
            {
                // A plan ID of 0 matches the default, so it cannot be told apart from "not
                // assigned" by IsPlanID.
                if (value != this._planid)
                {
                    this._isplanid = true;
                    this._planid = value;
                    this.NotifyPropertyChanged("PlanID");
                }
            }
        }
        /// <summary>
        /// 推广计划名称
        /// </summary>
        public string PlanName
        {
            get
            {
                return this._planname;
            }
            set
            {
                // Null and "" are different here, the same as for the other string setters.
                if (value != this._planname)
                {
                    this._isplanname = true;
                    this._planname = value;
                    this.NotifyPropertyChanged("PlanName");
                }
            }
        }
        /// <summary>
        /// 点击量
        /// </summary>
        public long RClick
        {
            get
            {
                return _rclick;
            }
            set
            {
                // A click count of 0 equals the default and leaves IsRClick false, even when the
                // report really has zero clicks.
                if (value != this._rclick)
                {
                    this._isrclick = true;
                    this._rclick = value;
                    this.NotifyPropertyChanged("RClick");
                }
            }
        }
        /// <summary>
        /// 消费
        /// </summary>
        public double RCost
        {
            get
            {
                return _rcost;
            }
            set
            {
                // The comparison is exact. Because NaN != NaN is true, assigning NaN raises
                // IsRCost and the event on every assignment, even when NaN is already stored.
                if (value != this._rcost)
                {
                    this._isrcost = true;
                    this._rcost = value;
                    this.NotifyPropertyChanged("RCost");
                }
            }
        }
        /// <summary>
        /// 平均点击花费
        /// </summary>
        public double RCpc
        {
            get
            {
                return this._rcpc;
            }
            set
            {
                // Like RCost, this compares doubles exactly, and NaN always counts as a change.
                if (value != this._rcpc)
                {
                    this._isrcpc = true;
                    this._rcpc = value;
                    this.NotifyPropertyChanged("RCpc");
                }
            }
        }
        /// <summary>
        /// 点击率
        /// </summary>
        public long RCtr
        {
            get
            {
                return this._rctr;
            }
            set
            {
                // Only the whole-number rate is compared, so two rates that were rounded to the
                // same integer count as equal.
                if (value != this._rctr)
                {
                    this._isrctr = true;
                    this._rctr = value;
                    this.NotifyPropertyChanged("RCtr");
                }
            }
        }
        /// <summary>
        /// 报表日期
        /// </summary>
        public DateTime ReportDate
        {
            get
            {
                return this._reportdate;
            }
            set
            {
                // DateTime inequality compares ticks only and ignores Kind. A UTC value and a
                // local value with the same ticks are treated as equal, so neither the flag nor
                // the event is raised.
                if (value != this._reportdate)
                {
                    this._isreportdate = true;
                    this._reportdate = value;
                    this.NotifyPropertyChanged("ReportDate");
                }
            }
        }
        /// <summary>
        /// 报表唯一ID
        /// </summary>
        public string ReportUuid
        {
            get
            {
                return this._reportuuid;
            }
            set
            {
                // String equality works as in the other string setters: the same text is no
                // change, and null versus "" is a change.
                if (value != this._reportuuid)
                {
                    this._isreportuuid = true;
                    this._reportuuid = value;
                    this.NotifyPropertyChanged("ReportUuid");
                }
            }
        }
        /// <summary>
        /// 展现量
        /// </summary>
        public long RImpression
        {
            get
            {
                return this._rimpression;
            }
            set
            {
                // The last of the change-tracked setters; the same compare, flag, store and notify
                // order applies.
                if (value != this._rimpression)
                {
                    this._isrimpression = true;
                    this._rimpression = value;
                    this.NotifyPropertyChanged("RImpression");
                }
            }
        }
        #endregion
        #region 方法
        /// <summary>
        /// Each SetXxx method writes its backing field directly: no comparison, no Is flag, no
        /// PropertyChanged. After using them, views bound to this instance show stale values until
        /// NotifyPropertyChanged is called. NoInlining keeps the JIT from inlining these calls.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetDeviceType(long devicetype)
        {
            this._devicetype = devicetype;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetGroupID(long groupid)
        {
            this._groupid = groupid;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetGroupName(string groupname)
        {
            this._groupname = groupname;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetIdeaDes1(string ideades1)
        {
            this._ideades1 = ideades1;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetIdeaDes2(string ideades2)
        {
            this._ideades2 = ideades2;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetIdeaID(long ideaid)
        {
            this._ideaid = ideaid;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetIdeaTitle(string ideatitle)
        {
            this._ideatitle = ideatitle;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetPlanID(long planid)
        {
            this._planid = planid;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetPlanName(string planname)
        {
            this._planname = planname;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetRClick(long rclick)
        {
            this._rclick = rclick;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetRCost(double rcost)
        {
            this._rcost = rcost;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetRCpc(double rcpc)
        {
            this._rcpc = rcpc;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetRCtr(long rctr)
        {
            this._rctr = rctr;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetReportDate(DateTime reportdate)
        {
            this._reportdate = reportdate;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetReportUuid(string reportuuid)
        {
            this._reportuuid = reportuuid;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetRImpression(long rimpression)
        {
            this._rimpression = rimpression;
        }

        /// <summary>
        /// 复制数据
        /// </summary>
        /// <param name="model"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Copy(MReportIdea model)
        {
            // A null model is ignored without error. Every value goes through its property setter,
            // so only fields that differ from this instance raise their flag and event. The
            // model's Is flags and CustomReportDate are not copied. Example: if both hold RClick
            // 5, IsRClick here stays as it was and no "RClick" event fires.
            if (null != model)
            {
                // The assignments run in this order, so handlers receive events from ReportUuid
                // first through DeviceType last. A handler reading other properties mid-copy may
                // see a mix of old and new values.
                this.ReportUuid = model.ReportUuid;
                this.ReportDate = model.ReportDate;
                this.IdeaID = model.IdeaID;
                this.IdeaTitle = model.IdeaTitle;
                this.IdeaDes1 = model.IdeaDes1;
                this.IdeaDes2 = model.IdeaDes2;
                this.GroupID = model.GroupID;
                this.GroupName = model.GroupName;
                this.PlanID = model.PlanID;
                this.PlanName = model.PlanName;
                this.RCost = model.RCost;
                this.RCpc = model.RCpc;
                this.RClick = model.RClick;
                this.RImpression = model.RImpression;
                this.RCtr = model.RCtr;
                // DeviceType is copied last. A handler for any earlier event still sees this
                // instance's old device type.
                this.DeviceType = model.DeviceType;
            }
        }

        /// <summary>
        /// 创建创意报表数据
        /// </summary>
        /// <param name="reportuuid">报表唯一ID</param>
        /// <param name="ideaid">创意唯一ID</param>
        /// <param name="groupid">推广组唯一ID</param>
        /// <param name="planid">推广计划唯一ID</param>
        /// <param name="reportdate">报表日期</param>
        /// <param name="ideatitle">创意标题</param>
        /// <param name="ideades1">创意描述1</param>
        /// <param name="ideades2">创意描述2</param>
        /// <param name="groupname">推广组名称</param>
        /// <param name="planname">推广计划名称</param>
        /// <param name="rcost">消费，单位：元</param>
        /// <param name="rcpc">点击花费，单位：元</param>
        /// <param name="rclick">点击量，单位：次</param>
        /// <param name="rimpression">展现量，单位：次</param>
        /// <param name="rctr">点击率，单位：百分比</param>
        /// <param name="devicetype">设备类型</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Create(string reportuuid, long ideaid, long groupid, long planid, DateTime reportdate, string ideatitle,
            string ideades1, string ideades2, string groupname, string planname,
            double rcost, double rcpc, long rclick, long rimpression, long rctr, long devicetype)
        {
            // Create fills all sixteen data fields directly. No Is flag changes and no event
            // fires, so an instance filled only by Create reports every Is flag as false. The
            // parameter order differs from the field order, and rctr and devicetype come last, so
            // positional calls must follow the signature exactly.
            this._reportuuid = reportuuid;
            this._ideaid = ideaid;
            this._groupid = groupid;
            this._planid = planid;
            this._reportdate = reportdate;
            this._ideatitle = ideatitle;
            this._ideades1 = ideades1;
            this._ideades2 = ideades2;
            this._groupname = groupname;
            this._planname = planname;
            this._rcost = rcost;
            this._rcpc = rcpc;
            this._rclick = rclick;
            this._rimpression = rimpression;
            this._rctr = rctr;
            // Create leaves CustomReportDate untouched, so an instance reused through Create keeps
            // any earlier custom date.
            this._devicetype = devicetype;
        }
        #endregion
        #region 附加方法
        /// <summary>
        /// NotifyPropertyChanged接口实现
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// This is public, so callers can raise a change for any name, for example after SetXxx or
        /// Create to refresh bound views. With no subscribers nothing happens. Otherwise handlers
        /// run on the calling thread before the setter returns, after the field is already stored.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void NotifyPropertyChanged(string info)
        {
            if (PropertyChanged != null)
            {
                // The sender is this instance, and the argument carries only the property name,
                // not the old or new value.
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MReportIdea()
        {
        }
        #endregion
    }
}
