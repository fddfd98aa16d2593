using System;
using System.ComponentModel;
using Pro.Bidding.Enum;

namespace Pro.BidShenma.Model.BidData
{
    /// <summary>
    /// 转化报告: the conversions of one keyword/idea on one day and device.
    /// </summary>
    public class MConvReportBase : INotifyPropertyChanged
    {
        public const string TableName = "ConvReport";

        protected long _keywordid;
        protected bool _iskeywordid;
        protected long _planid;
        protected bool _isplanid;
        protected long _groupid;
        protected bool _isgroupid;
        protected long _ideaid;
        protected bool _isideaid;
        protected DateTime _reportdate;
        protected bool _isreportdate;
        protected BidEnum.EDeviceType _devicetype;
        protected bool _isdevicetype;
        protected long _conv;
        protected bool _isconv;
        protected DateTime _lastupdatetime;
        protected bool _islastupdatetime;

        public virtual long KeywordID
        {
            get { return _keywordid; }
            set { _iskeywordid = true; if (!Equals(value, _keywordid)) { _keywordid = value; NotifyPropertyChanged("KeywordID"); } }
        }
        public virtual long PlanID
        {
            get { return _planid; }
            set { _isplanid = true; if (!Equals(value, _planid)) { _planid = value; NotifyPropertyChanged("PlanID"); } }
        }
        public virtual long GroupID
        {
            get { return _groupid; }
            set { _isgroupid = true; if (!Equals(value, _groupid)) { _groupid = value; NotifyPropertyChanged("GroupID"); } }
        }
        public virtual long IdeaID
        {
            get { return _ideaid; }
            set { _isideaid = true; if (!Equals(value, _ideaid)) { _ideaid = value; NotifyPropertyChanged("IdeaID"); } }
        }
        public virtual DateTime ReportDate
        {
            get { return _reportdate; }
            set { _isreportdate = true; if (!Equals(value, _reportdate)) { _reportdate = value; NotifyPropertyChanged("ReportDate"); } }
        }
        public virtual BidEnum.EDeviceType DeviceType
        {
            get { return _devicetype; }
            set { _isdevicetype = true; if (!Equals(value, _devicetype)) { _devicetype = value; NotifyPropertyChanged("DeviceType"); } }
        }
        public virtual long Conv
        {
            get { return _conv; }
            set { _isconv = true; if (!Equals(value, _conv)) { _conv = value; NotifyPropertyChanged("Conv"); } }
        }
        public virtual DateTime LastUpdateTime
        {
            get { return _lastupdatetime; }
            set { _islastupdatetime = true; if (!Equals(value, _lastupdatetime)) { _lastupdatetime = value; NotifyPropertyChanged("LastUpdateTime"); } }
        }

        public bool IsKeywordID { get { return _iskeywordid; } set { _iskeywordid = value; } }
        public bool IsPlanID { get { return _isplanid; } set { _isplanid = value; } }
        public bool IsGroupID { get { return _isgroupid; } set { _isgroupid = value; } }
        public bool IsIdeaID { get { return _isideaid; } set { _isideaid = value; } }
        public bool IsReportDate { get { return _isreportdate; } set { _isreportdate = value; } }
        public bool IsDeviceType { get { return _isdevicetype; } set { _isdevicetype = value; } }
        public bool IsConv { get { return _isconv; } set { _isconv = value; } }
        public bool IsLastUpdateTime { get { return _islastupdatetime; } set { _islastupdatetime = value; } }
        public void SetKeywordID(long keywordid) { _keywordid = keywordid; }
        public void SetPlanID(long planid) { _planid = planid; }
        public void SetGroupID(long groupid) { _groupid = groupid; }
        public void SetIdeaID(long ideaid) { _ideaid = ideaid; }
        public void SetReportDate(DateTime reportdate) { _reportdate = reportdate; }
        public void SetDeviceType(BidEnum.EDeviceType devicetype) { _devicetype = devicetype; }
        public void SetConv(long conv) { _conv = conv; }
        public void SetLastUpdateTime(DateTime lastupdatetime) { _lastupdatetime = lastupdatetime; }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void NotifyPropertyChanged(String info)
        {
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(info));
        }

        public static string GetColumnString(ColumnName.EConvReport column)
        {
            switch (column)
            {
                case ColumnName.EConvReport.KeywordID: return "KeywordID";
                case ColumnName.EConvReport.PlanID: return "PlanID";
                case ColumnName.EConvReport.GroupID: return "GroupID";
                case ColumnName.EConvReport.IdeaID: return "IdeaID";
                case ColumnName.EConvReport.ReportDate: return "ReportDate";
                case ColumnName.EConvReport.DeviceType: return "DeviceType";
                case ColumnName.EConvReport.Conv: return "Conv";
                case ColumnName.EConvReport.LastUpdateTime: return "LastUpdateTime";
                default: throw new Exception("unknow field");
            }
        }
    }
}
