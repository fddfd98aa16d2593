/*
 * Holds one daily conversion-count row for a keyword, keyed by keyword, idea, report date and
 * device type, as a bindable model that records which fields were assigned. Property setters mark
 * the field's Is flag true on every assignment and raise PropertyChanged only when the value
 * differs. The Set methods write backing fields alone, so values loaded through them are not
 * flagged. ToString builds the key string used by GetHashCode, while Equals compares the same four
 * key fields directly and requires the same runtime type. GetColumnString maps the column enum to
 * names, and Copy duplicates all eight values.
 */
using System;
using System.ComponentModel;

namespace Pro.BidShenma.Model.BidReport
{
    public class MKeywordDayConvReportBase : INotifyPropertyChanged
    {
        #region 属性

        /// <summary>
        /// Backing fields for the eight stored values; the Set methods assign these directly, with
        /// no flag and no event.
        /// </summary>
        protected long _keywordid;
        protected long _planid;
        protected long _groupid;
        protected long _ideaid;
        protected DateTime _reportdate;
        protected int _devicetype;
        protected long _conv;
        protected DateTime _lastupdatetime;
        /// <summary>
        /// One change flag per value, turned true by the matching property setter and otherwise
        /// changed only through the Is properties.
        /// </summary>
        protected bool _iskeywordid;
        protected bool _isplanid;
        protected bool _isgroupid;
        protected bool _isideaid;
        protected bool _isreportdate;
        protected bool _isdevicetype;
        protected bool _isconv;
        protected bool _islastupdatetime;

        /// <summary>
        ///  关键词ID
        /// </summary>
        public virtual long KeywordID
        {
            get { return _keywordid; }
            set
            {
                // Flag first, compare second: reassigning the same KeywordID still marks it
                // changed, though no event is raised.
                _iskeywordid = true;
                if (value != _keywordid)
                {
                    _keywordid = value;
                    NotifyPropertyChanged("KeywordID");
                }
            }
        }

        /// <summary>
        ///  计划ID
        /// </summary>
        public virtual long PlanID
        {
            get { return _planid; }
            set
            {
                _isplanid = true;
                if (value != _planid)
                {
                    _planid = value;
                    NotifyPropertyChanged("PlanID");
                }
            }
        }

        /// <summary>
        ///  组ID
        /// </summary>
        public virtual long GroupID
        {
            get { return _groupid; }
            set
            {
                _isgroupid = true;
                if (value != _groupid)
                {
                    _groupid = value;
                    NotifyPropertyChanged("GroupID");
                }
            }
        }

        /// <summary>
        ///  创意ID
        /// </summary>
        public virtual long IdeaID
        {
            get { return _ideaid; }
            set
            {
                _isideaid = true;
                if (value != _ideaid)
                {
                    _ideaid = value;
                    NotifyPropertyChanged("IdeaID");
                }
            }
        }

        /// <summary>
        ///  报告日期年月日
        /// </summary>
        public virtual DateTime ReportDate
        {
            get { return _reportdate; }
            set
            {
                _isreportdate = true;
                // DateTime comparison uses ticks only, so a value that differs just in Kind is
                // treated as equal and raises no event; the time of day is stored as given, not
                // cut down to the date.
                if (value != _reportdate)
                {
                    _reportdate = value;
                    NotifyPropertyChanged("ReportDate");
                }
            }
        }

        /// <summary>
        ///  设备类型eDeviceType
        /// </summary>
        public virtual int DeviceType
        {
            get { return _devicetype; }
            set
            {
                _isdevicetype = true;
                // Any int is accepted and stored; nothing here checks it against a set of device
                // values.
                if (value != _devicetype)
                {
                    _devicetype = value;
                    NotifyPropertyChanged("DeviceType");
                }
            }
        }

        /// <summary>
        ///  转化数
        /// </summary>
        public virtual long Conv
        {
            get { return _conv; }
            set
            {
                _isconv = true;
                // No range check is made, so a negative count is stored and flagged like any other
                // value.
                if (value != _conv)
                {
                    _conv = value;
                    NotifyPropertyChanged("Conv");
                }
            }
        }

        /// <summary>
        ///  最后更新时间
        /// </summary>
        public virtual DateTime LastUpdateTime
        {
            get { return _lastupdatetime; }
            set
            {
                _islastupdatetime = true;
                if (value != _lastupdatetime)
                {
                    _lastupdatetime = value;
                    NotifyPropertyChanged("LastUpdateTime");
                }
            }
        }

        /// <summary>
        ///  关键词ID是否被改动过，true表示改动过
        /// </summary>
        public bool IsKeywordID
        {
            // Writing false here is the only way in this class to clear the flag; the setter and
            // Copy only ever set it true.
            get { return _iskeywordid; }
            set { _iskeywordid = value; }
        }

        /// <summary>
        ///  计划ID是否被改动过，true表示改动过
        /// </summary>
        public bool IsPlanID
        {
            get { return _isplanid; }
            set { _isplanid = value; }
        }

        /// <summary>
        ///  组ID是否被改动过，true表示改动过
        /// </summary>
        public bool IsGroupID
        {
            get { return _isgroupid; }
            set { _isgroupid = value; }
        }

        /// <summary>
        ///  创意ID是否被改动过，true表示改动过
        /// </summary>
        public bool IsIdeaID
        {
            get { return _isideaid; }
            set { _isideaid = value; }
        }

        /// <summary>
        ///  报告日期年月日是否被改动过，true表示改动过
        /// </summary>
        public bool IsReportDate
        {
            get { return _isreportdate; }
            set { _isreportdate = value; }
        }

        /// <summary>
        ///  设备类型eDeviceType是否被改动过，true表示改动过
        /// </summary>
        public bool IsDeviceType
        {
            get { return _isdevicetype; }
            set { _isdevicetype = value; }
        }

        /// <summary>
        ///  转化数是否被改动过，true表示改动过
        /// </summary>
        public bool IsConv
        {
            get { return _isconv; }
            set { _isconv = value; }
        }

        /// <summary>
        ///  最后更新时间是否被改动过，true表示改动过
        /// </summary>
        public bool IsLastUpdateTime
        {
            get { return _islastupdatetime; }
            set { _islastupdatetime = value; }
        }

        #endregion

        #region Set数据值，只有在第一次获取初始化数量使用（因为涉及到数据库改动判断）

        /// <summary>
        ///  设置关键词ID的值
        /// </summary>
        public void SetKeywordID(long keywordid)
        {
            // Loads the value with no flag and no event, so IsKeywordID keeps reporting only
            // assignments made later through KeywordID.
            _keywordid = keywordid;
        }

        /// <summary>
        ///  设置计划ID的值
        /// </summary>
        public void SetPlanID(long planid)
        {
            _planid = planid;
        }

        /// <summary>
        ///  设置组ID的值
        /// </summary>
        public void SetGroupID(long groupid)
        {
            _groupid = groupid;
        }

        /// <summary>
        ///  设置创意ID的值
        /// </summary>
        public void SetIdeaID(long ideaid)
        {
            _ideaid = ideaid;
        }

        /// <summary>
        ///  设置报告日期年月日的值
        /// </summary>
        public void SetReportDate(DateTime reportdate)
        {
            _reportdate = reportdate;
        }

        /// <summary>
        ///  设置设备类型eDeviceType的值
        /// </summary>
        public void SetDeviceType(int devicetype)
        {
            _devicetype = devicetype;
        }

        /// <summary>
        ///  设置转化数的值
        /// </summary>
        public void SetConv(long conv)
        {
            _conv = conv;
        }

        /// <summary>
        ///  设置最后更新时间的值
        /// </summary>
        public void SetLastUpdateTime(DateTime lastupdatetime)
        {
            _lastupdatetime = lastupdatetime;
        }

        #endregion

        /// <summary>
        /// 属性值变更的句柄
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// 执行一次属性改变
        /// </summary>
        /// <param name="info">改变的属性</param>
        protected void NotifyPropertyChanged(String info)
        {
            // Fires only when a handler is attached, passing the property name exactly as given by
            // the setter.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(info));
        }

        /// <summary>
        /// 获取对象哈希值的字串
        /// </summary>
        public override string ToString()
        {
            // The identity key joins KeywordID, IdeaID, ReportDate and DeviceType with no
            // separator. PlanID, GroupID, Conv and LastUpdateTime are left out, so rows that
            // differ only in those fields are equal. Because of the missing separator, keyword 12
            // with idea 3 and keyword 1 with idea 23 both start "123", and the two keys match if
            // the date and device agree (Equals compares the fields, so those rows stay unequal).
            return this.KeywordID.ToString() + this.IdeaID.ToString() + this.ReportDate.ToString() + this.DeviceType.ToString();
        }

        /// <summary>
        /// Hashes the ToString key, which is built from the same four fields that Equals compares,
        /// so equal rows hash alike; for example, keyword 5 and idea 7 with the same date and
        /// device give the same string and therefore the same hash.
        /// </summary>
        public override int GetHashCode()
        {
            return ToString().GetHashCode();
        }

        /// <summary>
        /// Requires both objects to have the same runtime type.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (null == obj || GetType() != obj.GetType())
                return false;

            // Equality is decided by comparing the key fields.
            MKeywordDayConvReportBase other = (MKeywordDayConvReportBase)obj;
            // ReportDate is compared to the tick, so two rows for the same day at different times
            // of day are unequal and usually hash differently too.
            return KeywordID == other.KeywordID && IdeaID == other.IdeaID && ReportDate == other.ReportDate && DeviceType == other.DeviceType;
        }

        /// <summary>
        /// 通过ColumnName字段枚举获取ColumnName字符串名称
        /// </summary>
        public static String GetColumnString(Pro.BidShenma.Model.BidReport.ColumnName.EKeywordDayConvReport column)
        {
            // Each listed enum value returns the matching property name; an unlisted value, such
            // as an int cast to the enum, reaches the exception below.
            switch (column)
            {
                case Pro.BidShenma.Model.BidReport.ColumnName.EKeywordDayConvReport.KeywordID:
                    return "KeywordID";
                case Pro.BidShenma.Model.BidReport.ColumnName.EKeywordDayConvReport.PlanID:
                    return "PlanID";
                case Pro.BidShenma.Model.BidReport.ColumnName.EKeywordDayConvReport.GroupID:
                    return "GroupID";
                case Pro.BidShenma.Model.BidReport.ColumnName.EKeywordDayConvReport.IdeaID:
                    return "IdeaID";
                case Pro.BidShenma.Model.BidReport.ColumnName.EKeywordDayConvReport.ReportDate:
                    return "ReportDate";
                case Pro.BidShenma.Model.BidReport.ColumnName.EKeywordDayConvReport.DeviceType:
                    return "DeviceType";
                case Pro.BidShenma.Model.BidReport.ColumnName.EKeywordDayConvReport.Conv:
                    return "Conv";
                case Pro.BidShenma.Model.BidReport.ColumnName.EKeywordDayConvReport.LastUpdateTime:
                    return "LastUpdateTime";
            }
            throw new Exception("获取ColumnName失败");
        }

        /// <summary>
        /// 复制对象数据
        /// </summary>
        /// <returns>复制出来的对象</returns>
        public MKeywordDayConvReportBase Copy()
        {
            // The copy is built through the setters, so all eight Is flags end up true regardless
            // of the source's flags, and no event fires because the new object has no handlers
            // yet; the result is always the base type, even when called on a subclass.
            MKeywordDayConvReportBase modelT = new MKeywordDayConvReportBase();
            modelT.KeywordID = this.KeywordID;
            modelT.PlanID = this.PlanID;
            modelT.GroupID = this.GroupID;
            modelT.IdeaID = this.IdeaID;
            modelT.ReportDate = this.ReportDate;
            modelT.DeviceType = this.DeviceType;
            modelT.Conv = this.Conv;
            modelT.LastUpdateTime = this.LastUpdateTime;
            return modelT;
        }

    }
}
