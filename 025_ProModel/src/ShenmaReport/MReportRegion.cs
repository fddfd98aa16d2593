/*
 * Holds one row of a regional report (identifiers, names, a date, a UUID, and click, cost and
 * impression figures) as a bindable model that raises PropertyChanged through
 * NotifyPropertyChanged. Each data property's setter acts only when the new value differs from the
 * stored one. It then sets the matching Is flag to true, stores the value and notifies, so the
 * flags record which fields have received a differing value. The SetX methods and Create write the
 * backing fields directly, so they raise no notification and leave the flags alone, while Copy
 * goes through the properties and so does both. Nothing resets a flag to false except its own Is
 * setter.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;

namespace Pro.Model.ShenmaReport
{
    /// <summary>
    /// No constructor is declared, so numbers start at zero, strings at null, ReportDate at
    /// default(DateTime) and every Is flag at false.
    /// </summary>
    public class MReportRegion : INotifyPropertyChanged
    {
        #region  这是为了实现列表自定义列显示而加的
        // Private fields.
        private long _DeviceType;
        private long _GroupID;
        private string _GroupName;

        /// <summary>
        /// Each Is flag pairs with the backing field of the same name without the prefix. It turns
        /// true on the first differing assignment through the property and stays true even if the
        /// value is later set back.
        /// </summary>
        private bool _IsDeviceType;
        private bool _IsGroupID;
        private bool _IsGroupName;
        private bool _IsPlanID;
        private bool _IsPlanName;
        private bool _IsRClick;
        private bool _IsRCost;
        private bool _IsRCpc;
        private bool _IsRCtr;
        private bool _IsRegionID;
        private bool _IsRegionName;
        private bool _IsReportDate;
        private bool _IsReportUuid;
        private bool _IsRImpression;
        private long _PlanID;
        private string _PlanName;
        private long _RClick;
        private double _RCost;
        private double _RCpc;
        /// <summary>
        /// A long holds no fraction, so any rate assigned through RCtr or SetRCtr must already be a
        /// whole number when it arrives.
        /// </summary>
        private long _RCtr;
        private long _RegionID;
        private string _RegionName;
        private DateTime _ReportDate;
        private string _ReportUuid;
        private long _RImpression;
        #endregion

        #region 自定义列赋值
        /// <summary>
        /// A plain auto-property outside the flag scheme: setting it raises no PropertyChanged and
        /// touches no Is flag, and Copy and Create leave it as it is.
        /// </summary>
        public string CustomReportDate { get; set; }
        #endregion

        #region 这是为了实现列表自定义列显示而加的
        /// <summary>
        /// Every data property below follows this pattern: compare with the backing field, and only
        /// on a difference set the flag, store the value, then notify with the property's own name.
        /// Assigning the current value does nothing, so setting DeviceType = 2 twice raises one
        /// event.
        /// </summary>
        public long DeviceType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _DeviceType; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != _DeviceType)
                {
                    _IsDeviceType = true;
                    _DeviceType = value;
                    // This literal must match the property name exactly, because bindings look the
                    // property up by this string; renaming the property without changing the
                    // literal silently stops the refresh.
                    NotifyPropertyChanged("DeviceType");
                }
            }
        }
        public long GroupID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _GroupID; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != _GroupID)
                {
                    _IsGroupID = true;
                    _GroupID = value;
                    NotifyPropertyChanged("GroupID");
                }
            }
        }
        public string GroupName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _GroupName; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // String != compares contents, not references, so assigning an equal string built
                // elsewhere neither sets the flag nor notifies. Null against null counts as equal,
                // while null against an empty string counts as a change.
                if (value != _GroupName)
                {
                    _IsGroupName = true;
                    _GroupName = value;
                    NotifyPropertyChanged("GroupName");
                }
            }
        }
        /// <summary>
        /// The Is setters write only the flag: they raise no notification and leave the data value
        /// unchanged.
        /// </summary>
        public bool IsDeviceType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _IsDeviceType; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _IsDeviceType = value; }
        }
        public bool IsGroupID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _IsGroupID; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _IsGroupID = value; }
        }
        public bool IsGroupName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _IsGroupName; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _IsGroupName = value; }
        }
        public bool IsPlanID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _IsPlanID; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _IsPlanID = value; }
        }
        public bool IsPlanName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _IsPlanName; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _IsPlanName = value; }
        }
        public bool IsRClick
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _IsRClick; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _IsRClick = value; }
        }
        public bool IsRCost
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _IsRCost; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _IsRCost = value; }
        }
        public bool IsRCpc
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _IsRCpc; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _IsRCpc = value; }
        }
        public bool IsRCtr
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _IsRCtr; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _IsRCtr = value; }
        }
        public bool IsRegionID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _IsRegionID; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _IsRegionID = value; }
        }
        public bool IsRegionName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _IsRegionName; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _IsRegionName = value; }
        }
        public bool IsReportDate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _IsReportDate; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _IsReportDate = value; }
        }
        public bool IsReportUuid
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _IsReportUuid; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _IsReportUuid = value; }
        }
        public bool IsRImpression
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _IsRImpression; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _IsRImpression = value; }
        }
        public long PlanID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _PlanID; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != _PlanID)
                {
                    _IsPlanID = true;
                    _PlanID = value;
                    NotifyPropertyChanged("PlanID");
                }
            }
        }

        public string PlanName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _PlanName; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != _PlanName)
                {
                    _IsPlanName = true;
                    _PlanName = value;
                    NotifyPropertyChanged("PlanName");
                }
            }
        }
        public long RClick
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _RClick; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != _RClick)
                {
                    _IsRClick = true;
                    _RClick = value;
                    NotifyPropertyChanged("RClick");
                }
            }
        }
        public double RCost
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _RCost; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // NaN never equals itself, so assigning NaN sets the flag and raises a
                // notification every time, even when the field already holds NaN.
                if (value != _RCost)
                {
                    _IsRCost = true;
                    _RCost = value;
                    NotifyPropertyChanged("RCost");
                }
            }
        }
        public double RCpc
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _RCpc; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != _RCpc)
                {
                    _IsRCpc = true;
                    _RCpc = value;
                    NotifyPropertyChanged("RCpc");
                }
            }
        }
        public long RCtr
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _RCtr; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != _RCtr)
                {
                    _IsRCtr = true;
                    _RCtr = value;
                    NotifyPropertyChanged("RCtr");
                }
            }
        }
        public long RegionID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _RegionID; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != _RegionID)
                {
                    _IsRegionID = true;
                    _RegionID = value;
                    NotifyPropertyChanged("RegionID");
                }
            }
        }
        public string RegionName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _RegionName; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != _RegionName)
                {
                    _IsRegionName = true;
                    _RegionName = value;
                    NotifyPropertyChanged("RegionName");
                }
            }
        }
        public DateTime ReportDate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _ReportDate; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // DateTime inequality compares ticks only, so a value that differs just in Kind
                // (local versus UTC with the same ticks) is treated as unchanged.
                if (value != _ReportDate)
                {
                    _IsReportDate = true;
                    _ReportDate = value;
                    NotifyPropertyChanged("ReportDate");
                }
            }
        }
        public string ReportUuid
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _ReportUuid; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != _ReportUuid)
                {
                    _IsReportUuid = true;
                    _ReportUuid = value;
                    NotifyPropertyChanged("ReportUuid");
                }
            }
        }
        public long RImpression
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _RImpression; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != _RImpression)
                {
                    _IsRImpression = true;
                    _RImpression = value;
                    NotifyPropertyChanged("RImpression");
                }
            }
        }
        #endregion

        #region 这是为了兼容以前的通用代码
        // Setters.
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetDeviceType(long devicetype)
        {
            // Writes the backing field directly, with no equality check, no flag and no
            // PropertyChanged, so a view bound to DeviceType keeps showing the old value. Each
            // SetX method below behaves the same way.
            _DeviceType = devicetype;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetGroupID(long groupid)
        {
            _GroupID = groupid;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetGroupName(string groupname)
        {
            _GroupName = groupname;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetPlanID(long planid)
        {
            _PlanID = planid;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetPlanName(string planname)
        {
            _PlanName = planname;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetRClick(long rclick)
        {
            _RClick = rclick;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetRCost(double rcost)
        {
            _RCost = rcost;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetRCpc(double rcpc)
        {
            _RCpc = rcpc;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetRCtr(long rctr)
        {
            _RCtr = rctr;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetRegionID(long regionid)
        {
            _RegionID = regionid;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetRegionName(string regionname)
        {
            _RegionName = regionname;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetReportDate(DateTime reportdate)
        {
            _ReportDate = reportdate;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetReportUuid(string reportuuid)
        {
            _ReportUuid = reportuuid;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetRImpression(long rimpression)
        {
            _RImpression = rimpression;
        }
        /// <summary>
        /// Takes each data value from model through the public properties, so only values that
        /// differ set their Is flags and raise PropertyChanged, one event per changed property. The
        /// Is flags and CustomReportDate of model are not copied, and event handlers stay with
        /// their own object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Copy(MReportRegion model)
        {
            if (model == null)
            {
                // A null model leaves this object entirely untouched, with no exception.
                return;
            }

            // The order of these assignments is the order in which handlers see events. A handler
            // that reads other properties mid-copy can see a mix of old and new values.
            ReportUuid = model.ReportUuid;
            ReportDate = model.ReportDate;
            RegionID = model.RegionID;
            RegionName = model.RegionName;
            GroupID = model.GroupID;
            GroupName = model.GroupName;
            PlanID = model.PlanID;
            PlanName = model.PlanName;
            RCost = model.RCost;
            RCpc = model.RCpc;
            RClick = model.RClick;
            RImpression = model.RImpression;
            RCtr = model.RCtr;
            DeviceType = model.DeviceType;
        }
        /// <summary>
        /// Fills every data field from the arguments at once, with no notifications and no flag
        /// changes, so a view already bound to this object does not refresh after Create. The
        /// arguments are positional, and several share a type: swapping rclick and rimpression,
        /// both long, compiles without complaint.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Create(
            string reportuuid,
            long regionid,
            long groupid,
            long planid,
            DateTime reportdate,
            string regionname,
            string groupname,
            string planname,
            double rcost,
            double rcpc,
            long rclick,
            long rimpression,
            long rctr,
            long devicetype)
        {
            _ReportUuid = reportuuid;
            _RegionID = regionid;
            _GroupID = groupid;
            _PlanID = planid;
            _ReportDate = reportdate;
            _RegionName = regionname;
            _GroupName = groupname;
            _PlanName = planname;
            _RCost = rcost;
            _RCpc = rcpc;
            _RClick = rclick;
            _RImpression = rimpression;
            _RCtr = rctr;
            _DeviceType = devicetype;
        }
        #endregion

        #region INotifyPropertyChanged成员
        /// <summary>
        /// Null while no handler is attached.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void NotifyPropertyChanged(string info)
        {
            // The null check makes notifying a no-op when nothing is subscribed. Otherwise
            // handlers run synchronously on the caller's thread before the setter returns.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }
        #endregion
    }
}
