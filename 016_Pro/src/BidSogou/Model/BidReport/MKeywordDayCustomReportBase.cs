using System;
using System.ComponentModel;
using EKeywordDayCustomReport = Pro.BidSogou.Model.BidReport.ColumnName.EKeywordDayCustomReport;

namespace Pro.BidSogou.Model.BidReport
{
    /// <summary>
    /// 表 KeywordDayCustomReport（关键词按天自定义转化报告）的数据实体基类。
    /// Is 标记记录属性是否经过 setter 赋值（DAL 只更新已赋值的列）；Set 方法只写字段。
    /// </summary>
    public class MKeywordDayCustomReportBase : INotifyPropertyChanged
    {
        protected long _keywordid;
        protected long _planid;
        protected long _groupid;
        protected long _ideaid;
        protected DateTime _reportdate;
        protected int _devicetype;
        protected long _usefulconversation;
        protected long _sumconversation;
        protected long _usefulcustomer;
        protected long _sumcustomer;
        protected long _message;
        protected long _summessage;
        protected long _reserved1;
        protected Double _reserved2;
        protected long _reserved3;
        protected Double _reserved4;
        protected long _reserved5;
        protected Double _reserved6;
        protected DateTime _lastupdatetime;
        protected bool _iskeywordid;
        protected bool _isplanid;
        protected bool _isgroupid;
        protected bool _isideaid;
        protected bool _isreportdate;
        protected bool _isdevicetype;
        protected bool _isusefulconversation;
        protected bool _issumconversation;
        protected bool _isusefulcustomer;
        protected bool _issumcustomer;
        protected bool _ismessage;
        protected bool _issummessage;
        protected bool _isreserved1;
        protected bool _isreserved2;
        protected bool _isreserved3;
        protected bool _isreserved4;
        protected bool _isreserved5;
        protected bool _isreserved6;
        protected bool _islastupdatetime;

        public virtual long KeywordID
        {
            get { return _keywordid; }
            set
            {
                _iskeywordid = true;
                if (!Equals(value, _keywordid))
                {
                    _keywordid = value;
                    NotifyPropertyChanged("KeywordID");
                }
            }
        }

        public virtual long PlanID
        {
            get { return _planid; }
            set
            {
                _isplanid = true;
                if (!Equals(value, _planid))
                {
                    _planid = value;
                    NotifyPropertyChanged("PlanID");
                }
            }
        }

        public virtual long GroupID
        {
            get { return _groupid; }
            set
            {
                _isgroupid = true;
                if (!Equals(value, _groupid))
                {
                    _groupid = value;
                    NotifyPropertyChanged("GroupID");
                }
            }
        }

        public virtual long IdeaID
        {
            get { return _ideaid; }
            set
            {
                _isideaid = true;
                if (!Equals(value, _ideaid))
                {
                    _ideaid = value;
                    NotifyPropertyChanged("IdeaID");
                }
            }
        }

        public virtual DateTime ReportDate
        {
            get { return _reportdate; }
            set
            {
                _isreportdate = true;
                if (!Equals(value, _reportdate))
                {
                    _reportdate = value;
                    NotifyPropertyChanged("ReportDate");
                }
            }
        }

        public virtual int DeviceType
        {
            get { return _devicetype; }
            set
            {
                _isdevicetype = true;
                if (!Equals(value, _devicetype))
                {
                    _devicetype = value;
                    NotifyPropertyChanged("DeviceType");
                }
            }
        }

        public virtual long UsefulConversation
        {
            get { return _usefulconversation; }
            set
            {
                _isusefulconversation = true;
                if (!Equals(value, _usefulconversation))
                {
                    _usefulconversation = value;
                    NotifyPropertyChanged("UsefulConversation");
                }
            }
        }

        public virtual long SumConversation
        {
            get { return _sumconversation; }
            set
            {
                _issumconversation = true;
                if (!Equals(value, _sumconversation))
                {
                    _sumconversation = value;
                    NotifyPropertyChanged("SumConversation");
                }
            }
        }

        public virtual long UsefulCustomer
        {
            get { return _usefulcustomer; }
            set
            {
                _isusefulcustomer = true;
                if (!Equals(value, _usefulcustomer))
                {
                    _usefulcustomer = value;
                    NotifyPropertyChanged("UsefulCustomer");
                }
            }
        }

        public virtual long SumCustomer
        {
            get { return _sumcustomer; }
            set
            {
                _issumcustomer = true;
                if (!Equals(value, _sumcustomer))
                {
                    _sumcustomer = value;
                    NotifyPropertyChanged("SumCustomer");
                }
            }
        }

        public virtual long Message
        {
            get { return _message; }
            set
            {
                _ismessage = true;
                if (!Equals(value, _message))
                {
                    _message = value;
                    NotifyPropertyChanged("Message");
                }
            }
        }

        public virtual long SumMessage
        {
            get { return _summessage; }
            set
            {
                _issummessage = true;
                if (!Equals(value, _summessage))
                {
                    _summessage = value;
                    NotifyPropertyChanged("SumMessage");
                }
            }
        }

        public virtual long Reserved1
        {
            get { return _reserved1; }
            set
            {
                _isreserved1 = true;
                if (!Equals(value, _reserved1))
                {
                    _reserved1 = value;
                    NotifyPropertyChanged("Reserved1");
                }
            }
        }

        public virtual Double Reserved2
        {
            get { return _reserved2; }
            set
            {
                _isreserved2 = true;
                if (!Equals(value, _reserved2))
                {
                    _reserved2 = value;
                    NotifyPropertyChanged("Reserved2");
                }
            }
        }

        public virtual long Reserved3
        {
            get { return _reserved3; }
            set
            {
                _isreserved3 = true;
                if (!Equals(value, _reserved3))
                {
                    _reserved3 = value;
                    NotifyPropertyChanged("Reserved3");
                }
            }
        }

        public virtual Double Reserved4
        {
            get { return _reserved4; }
            set
            {
                _isreserved4 = true;
                if (!Equals(value, _reserved4))
                {
                    _reserved4 = value;
                    NotifyPropertyChanged("Reserved4");
                }
            }
        }

        public virtual long Reserved5
        {
            get { return _reserved5; }
            set
            {
                _isreserved5 = true;
                if (!Equals(value, _reserved5))
                {
                    _reserved5 = value;
                    NotifyPropertyChanged("Reserved5");
                }
            }
        }

        public virtual Double Reserved6
        {
            get { return _reserved6; }
            set
            {
                _isreserved6 = true;
                if (!Equals(value, _reserved6))
                {
                    _reserved6 = value;
                    NotifyPropertyChanged("Reserved6");
                }
            }
        }

        public virtual DateTime LastUpdateTime
        {
            get { return _lastupdatetime; }
            set
            {
                _islastupdatetime = true;
                if (!Equals(value, _lastupdatetime))
                {
                    _lastupdatetime = value;
                    NotifyPropertyChanged("LastUpdateTime");
                }
            }
        }

        public bool IsKeywordID { get { return _iskeywordid; } set { _iskeywordid = value; } }
        public bool IsPlanID { get { return _isplanid; } set { _isplanid = value; } }
        public bool IsGroupID { get { return _isgroupid; } set { _isgroupid = value; } }
        public bool IsIdeaID { get { return _isideaid; } set { _isideaid = value; } }
        public bool IsReportDate { get { return _isreportdate; } set { _isreportdate = value; } }
        public bool IsDeviceType { get { return _isdevicetype; } set { _isdevicetype = value; } }
        public bool IsUsefulConversation { get { return _isusefulconversation; } set { _isusefulconversation = value; } }
        public bool IsSumConversation { get { return _issumconversation; } set { _issumconversation = value; } }
        public bool IsUsefulCustomer { get { return _isusefulcustomer; } set { _isusefulcustomer = value; } }
        public bool IsSumCustomer { get { return _issumcustomer; } set { _issumcustomer = value; } }
        public bool IsMessage { get { return _ismessage; } set { _ismessage = value; } }
        public bool IsSumMessage { get { return _issummessage; } set { _issummessage = value; } }
        public bool IsReserved1 { get { return _isreserved1; } set { _isreserved1 = value; } }
        public bool IsReserved2 { get { return _isreserved2; } set { _isreserved2 = value; } }
        public bool IsReserved3 { get { return _isreserved3; } set { _isreserved3 = value; } }
        public bool IsReserved4 { get { return _isreserved4; } set { _isreserved4 = value; } }
        public bool IsReserved5 { get { return _isreserved5; } set { _isreserved5 = value; } }
        public bool IsReserved6 { get { return _isreserved6; } set { _isreserved6 = value; } }
        public bool IsLastUpdateTime { get { return _islastupdatetime; } set { _islastupdatetime = value; } }

        public void SetKeywordID(long keywordid) { _keywordid = keywordid; }
        public void SetPlanID(long planid) { _planid = planid; }
        public void SetGroupID(long groupid) { _groupid = groupid; }
        public void SetIdeaID(long ideaid) { _ideaid = ideaid; }
        public void SetReportDate(DateTime reportdate) { _reportdate = reportdate; }
        public void SetDeviceType(int devicetype) { _devicetype = devicetype; }
        public void SetUsefulConversation(long usefulconversation) { _usefulconversation = usefulconversation; }
        public void SetSumConversation(long sumconversation) { _sumconversation = sumconversation; }
        public void SetUsefulCustomer(long usefulcustomer) { _usefulcustomer = usefulcustomer; }
        public void SetSumCustomer(long sumcustomer) { _sumcustomer = sumcustomer; }
        public void SetMessage(long message) { _message = message; }
        public void SetSumMessage(long summessage) { _summessage = summessage; }
        public void SetReserved1(long reserved1) { _reserved1 = reserved1; }
        public void SetReserved2(Double reserved2) { _reserved2 = reserved2; }
        public void SetReserved3(long reserved3) { _reserved3 = reserved3; }
        public void SetReserved4(Double reserved4) { _reserved4 = reserved4; }
        public void SetReserved5(long reserved5) { _reserved5 = reserved5; }
        public void SetReserved6(Double reserved6) { _reserved6 = reserved6; }
        public void SetLastUpdateTime(DateTime lastupdatetime) { _lastupdatetime = lastupdatetime; }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void NotifyPropertyChanged(string info)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(info));
        }

        /// <summary>
        /// 列名与枚举成员名相同。
        /// </summary>
        public static string GetColumnString(EKeywordDayCustomReport column)
        {
            return column.ToString();
        }

    }
}
