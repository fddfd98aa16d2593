using System;
using System.ComponentModel;
using EReportDay = Pro.BidSogou.Model.BidData.ColumnName.EReportDay;

namespace Pro.BidSogou.Model.BidData
{
    /// <summary>
    /// 表 ReportDay（昨日消费数据）的数据实体基类，键为 ReportDayuuid。
    /// Is 标记记录属性是否经过 setter 赋值（DAL 只更新已赋值的列）；Set 方法只写字段。
    /// </summary>
    public class MReportDayBase : INotifyPropertyChanged
    {
        protected string _reportdayuuid;
        protected Int64 _accountid;
        protected Int64 _rtype;
        protected DateTime _rdatetime;
        protected Int64 _planid;
        protected Int64 _groupid;
        protected Int64 _keywordid;
        protected Int64 _ideaid;
        protected Double _rcost;
        protected Double _rcpc;
        protected Int64 _rclick;
        protected Int64 _rimpression;
        protected Double _rctr;
        protected string _accountname;
        protected string _planname;
        protected string _groupname;
        protected string _keywordname;
        protected string _ideatitle;
        protected string _ideades1;
        protected string _ideades2;
        protected string _ideavisiturl;
        protected string _ideashowurl;
        protected Double _rcpm;
        protected Int64 _rconversion;
        protected Double _rposition;
        protected DateTime _createtime;
        protected bool _isreportdayuuid;
        protected bool _isaccountid;
        protected bool _isrtype;
        protected bool _isrdatetime;
        protected bool _isplanid;
        protected bool _isgroupid;
        protected bool _iskeywordid;
        protected bool _isideaid;
        protected bool _isrcost;
        protected bool _isrcpc;
        protected bool _isrclick;
        protected bool _isrimpression;
        protected bool _isrctr;
        protected bool _isaccountname;
        protected bool _isplanname;
        protected bool _isgroupname;
        protected bool _iskeywordname;
        protected bool _isideatitle;
        protected bool _isideades1;
        protected bool _isideades2;
        protected bool _isideavisiturl;
        protected bool _isideashowurl;
        protected bool _isrcpm;
        protected bool _isrconversion;
        protected bool _isrposition;
        protected bool _iscreatetime;

        public virtual string ReportDayuuid
        {
            get { return _reportdayuuid; }
            set
            {
                _isreportdayuuid = true;
                if (!Equals(value, _reportdayuuid))
                {
                    _reportdayuuid = value;
                    NotifyPropertyChanged("ReportDayuuid");
                }
            }
        }

        public virtual Int64 AccountID
        {
            get { return _accountid; }
            set
            {
                _isaccountid = true;
                if (!Equals(value, _accountid))
                {
                    _accountid = value;
                    NotifyPropertyChanged("AccountID");
                }
            }
        }

        public virtual Int64 RType
        {
            get { return _rtype; }
            set
            {
                _isrtype = true;
                if (!Equals(value, _rtype))
                {
                    _rtype = value;
                    NotifyPropertyChanged("RType");
                }
            }
        }

        public virtual DateTime RDateTime
        {
            get { return _rdatetime; }
            set
            {
                _isrdatetime = true;
                if (!Equals(value, _rdatetime))
                {
                    _rdatetime = value;
                    NotifyPropertyChanged("RDateTime");
                }
            }
        }

        public virtual Int64 PlanID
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

        public virtual Int64 GroupID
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

        public virtual Int64 KeywordID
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

        public virtual Int64 IdeaID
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

        public virtual Double RCost
        {
            get { return _rcost; }
            set
            {
                _isrcost = true;
                if (!Equals(value, _rcost))
                {
                    _rcost = value;
                    NotifyPropertyChanged("RCost");
                }
            }
        }

        public virtual Double RCpc
        {
            get { return _rcpc; }
            set
            {
                _isrcpc = true;
                if (!Equals(value, _rcpc))
                {
                    _rcpc = value;
                    NotifyPropertyChanged("RCpc");
                }
            }
        }

        public virtual Int64 RClick
        {
            get { return _rclick; }
            set
            {
                _isrclick = true;
                if (!Equals(value, _rclick))
                {
                    _rclick = value;
                    NotifyPropertyChanged("RClick");
                }
            }
        }

        public virtual Int64 RImpression
        {
            get { return _rimpression; }
            set
            {
                _isrimpression = true;
                if (!Equals(value, _rimpression))
                {
                    _rimpression = value;
                    NotifyPropertyChanged("RImpression");
                }
            }
        }

        public virtual Double RCtr
        {
            get { return _rctr; }
            set
            {
                _isrctr = true;
                if (!Equals(value, _rctr))
                {
                    _rctr = value;
                    NotifyPropertyChanged("RCtr");
                }
            }
        }

        public virtual string AccountName
        {
            get { return _accountname; }
            set
            {
                _isaccountname = true;
                if (!Equals(value, _accountname))
                {
                    _accountname = value;
                    NotifyPropertyChanged("AccountName");
                }
            }
        }

        public virtual string PlanName
        {
            get { return _planname; }
            set
            {
                _isplanname = true;
                if (!Equals(value, _planname))
                {
                    _planname = value;
                    NotifyPropertyChanged("PlanName");
                }
            }
        }

        public virtual string GroupName
        {
            get { return _groupname; }
            set
            {
                _isgroupname = true;
                if (!Equals(value, _groupname))
                {
                    _groupname = value;
                    NotifyPropertyChanged("GroupName");
                }
            }
        }

        public virtual string KeywordName
        {
            get { return _keywordname; }
            set
            {
                _iskeywordname = true;
                if (!Equals(value, _keywordname))
                {
                    _keywordname = value;
                    NotifyPropertyChanged("KeywordName");
                }
            }
        }

        public virtual string IdeaTitle
        {
            get { return _ideatitle; }
            set
            {
                _isideatitle = true;
                if (!Equals(value, _ideatitle))
                {
                    _ideatitle = value;
                    NotifyPropertyChanged("IdeaTitle");
                }
            }
        }

        public virtual string IdeaDes1
        {
            get { return _ideades1; }
            set
            {
                _isideades1 = true;
                if (!Equals(value, _ideades1))
                {
                    _ideades1 = value;
                    NotifyPropertyChanged("IdeaDes1");
                }
            }
        }

        public virtual string IdeaDes2
        {
            get { return _ideades2; }
            set
            {
                _isideades2 = true;
                if (!Equals(value, _ideades2))
                {
                    _ideades2 = value;
                    NotifyPropertyChanged("IdeaDes2");
                }
            }
        }

        public virtual string IdeaVisitUrl
        {
            get { return _ideavisiturl; }
            set
            {
                _isideavisiturl = true;
                if (!Equals(value, _ideavisiturl))
                {
                    _ideavisiturl = value;
                    NotifyPropertyChanged("IdeaVisitUrl");
                }
            }
        }

        public virtual string IdeaShowUrl
        {
            get { return _ideashowurl; }
            set
            {
                _isideashowurl = true;
                if (!Equals(value, _ideashowurl))
                {
                    _ideashowurl = value;
                    NotifyPropertyChanged("IdeaShowUrl");
                }
            }
        }

        public virtual Double RCpm
        {
            get { return _rcpm; }
            set
            {
                _isrcpm = true;
                if (!Equals(value, _rcpm))
                {
                    _rcpm = value;
                    NotifyPropertyChanged("RCpm");
                }
            }
        }

        public virtual Int64 RConversion
        {
            get { return _rconversion; }
            set
            {
                _isrconversion = true;
                if (!Equals(value, _rconversion))
                {
                    _rconversion = value;
                    NotifyPropertyChanged("RConversion");
                }
            }
        }

        public virtual Double RPosition
        {
            get { return _rposition; }
            set
            {
                _isrposition = true;
                if (!Equals(value, _rposition))
                {
                    _rposition = value;
                    NotifyPropertyChanged("RPosition");
                }
            }
        }

        public virtual DateTime CreateTime
        {
            get { return _createtime; }
            set
            {
                _iscreatetime = true;
                if (!Equals(value, _createtime))
                {
                    _createtime = value;
                    NotifyPropertyChanged("CreateTime");
                }
            }
        }

        public bool IsReportDayuuid { get { return _isreportdayuuid; } set { _isreportdayuuid = value; } }
        public bool IsAccountID { get { return _isaccountid; } set { _isaccountid = value; } }
        public bool IsRType { get { return _isrtype; } set { _isrtype = value; } }
        public bool IsRDateTime { get { return _isrdatetime; } set { _isrdatetime = value; } }
        public bool IsPlanID { get { return _isplanid; } set { _isplanid = value; } }
        public bool IsGroupID { get { return _isgroupid; } set { _isgroupid = value; } }
        public bool IsKeywordID { get { return _iskeywordid; } set { _iskeywordid = value; } }
        public bool IsIdeaID { get { return _isideaid; } set { _isideaid = value; } }
        public bool IsRCost { get { return _isrcost; } set { _isrcost = value; } }
        public bool IsRCpc { get { return _isrcpc; } set { _isrcpc = value; } }
        public bool IsRClick { get { return _isrclick; } set { _isrclick = value; } }
        public bool IsRImpression { get { return _isrimpression; } set { _isrimpression = value; } }
        public bool IsRCtr { get { return _isrctr; } set { _isrctr = value; } }
        public bool IsAccountName { get { return _isaccountname; } set { _isaccountname = value; } }
        public bool IsPlanName { get { return _isplanname; } set { _isplanname = value; } }
        public bool IsGroupName { get { return _isgroupname; } set { _isgroupname = value; } }
        public bool IsKeywordName { get { return _iskeywordname; } set { _iskeywordname = value; } }
        public bool IsIdeaTitle { get { return _isideatitle; } set { _isideatitle = value; } }
        public bool IsIdeaDes1 { get { return _isideades1; } set { _isideades1 = value; } }
        public bool IsIdeaDes2 { get { return _isideades2; } set { _isideades2 = value; } }
        public bool IsIdeaVisitUrl { get { return _isideavisiturl; } set { _isideavisiturl = value; } }
        public bool IsIdeaShowUrl { get { return _isideashowurl; } set { _isideashowurl = value; } }
        public bool IsRCpm { get { return _isrcpm; } set { _isrcpm = value; } }
        public bool IsRConversion { get { return _isrconversion; } set { _isrconversion = value; } }
        public bool IsRPosition { get { return _isrposition; } set { _isrposition = value; } }
        public bool IsCreateTime { get { return _iscreatetime; } set { _iscreatetime = value; } }

        public void SetReportDayuuid(string reportdayuuid) { _reportdayuuid = reportdayuuid; }
        public void SetAccountID(Int64 accountid) { _accountid = accountid; }
        public void SetRType(Int64 rtype) { _rtype = rtype; }
        public void SetRDateTime(DateTime rdatetime) { _rdatetime = rdatetime; }
        public void SetPlanID(Int64 planid) { _planid = planid; }
        public void SetGroupID(Int64 groupid) { _groupid = groupid; }
        public void SetKeywordID(Int64 keywordid) { _keywordid = keywordid; }
        public void SetIdeaID(Int64 ideaid) { _ideaid = ideaid; }
        public void SetRCost(Double rcost) { _rcost = rcost; }
        public void SetRCpc(Double rcpc) { _rcpc = rcpc; }
        public void SetRClick(Int64 rclick) { _rclick = rclick; }
        public void SetRImpression(Int64 rimpression) { _rimpression = rimpression; }
        public void SetRCtr(Double rctr) { _rctr = rctr; }
        public void SetAccountName(string accountname) { _accountname = accountname; }
        public void SetPlanName(string planname) { _planname = planname; }
        public void SetGroupName(string groupname) { _groupname = groupname; }
        public void SetKeywordName(string keywordname) { _keywordname = keywordname; }
        public void SetIdeaTitle(string ideatitle) { _ideatitle = ideatitle; }
        public void SetIdeaDes1(string ideades1) { _ideades1 = ideades1; }
        public void SetIdeaDes2(string ideades2) { _ideades2 = ideades2; }
        public void SetIdeaVisitUrl(string ideavisiturl) { _ideavisiturl = ideavisiturl; }
        public void SetIdeaShowUrl(string ideashowurl) { _ideashowurl = ideashowurl; }
        public void SetRCpm(Double rcpm) { _rcpm = rcpm; }
        public void SetRConversion(Int64 rconversion) { _rconversion = rconversion; }
        public void SetRPosition(Double rposition) { _rposition = rposition; }
        public void SetCreateTime(DateTime createtime) { _createtime = createtime; }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void NotifyPropertyChanged(string info)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(info));
        }

        /// <summary>
        /// 列名与枚举成员名相同。
        /// </summary>
        public static string GetColumnString(EReportDay column)
        {
            return column.ToString();
        }

    }
}
