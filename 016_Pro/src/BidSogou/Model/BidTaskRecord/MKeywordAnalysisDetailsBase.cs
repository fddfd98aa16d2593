/*
 * Holds one keyword analysis detail record of fourteen values and tells listeners when a value
 * changes. Each public setter marks a paired "is set" flag and raises PropertyChanged only when
 * the stored value really differs. The Set methods write the backing field quietly, with no flag
 * and no event. ToString, GetHashCode and Equals all rest on Detailuuid alone. GetColumnString
 * turns a column enum member into its property name, and Copy builds a new instance through the
 * public setters.
 */
using System;
using System.ComponentModel;
using Pro.BidSogou.Model.BidTaskRecord.ColumnName;
namespace Pro.BidSogou.Model.BidTaskRecord
{
    public class MKeywordAnalysisDetailsBase : INotifyPropertyChanged
    {
        /// <summary>
        /// Backing fields are protected, so derived types can read or write them directly,
        /// bypassing the setters' flag and notification logic.
        /// </summary>
        protected string _detailuuid;
        protected string _analysisuuid;
        protected long _accountid;
        protected long _groupid;
        protected long _planid;
        protected int _sourcetype;
        protected string _domain;
        protected string _chinaurl;
        protected string _displayurl;
        protected string _title;
        protected string _descript1;
        protected string _descript2;
        protected string _idearepeattag;
        protected DateTime _createtime;
        /// <summary>
        /// One flag per value, recording whether its public setter has been called since
        /// construction or since the flag was cleared through its Is property. A setter sets the
        /// flag even when the assigned value equals the current one, so the flag means "assigned",
        /// not "changed".
        /// </summary>
        protected bool _isdetailuuid;
        protected bool _isanalysisuuid;
        protected bool _isaccountid;
        protected bool _isgroupid;
        protected bool _isplanid;
        protected bool _issourcetype;
        protected bool _isdomain;
        protected bool _ischinaurl;
        protected bool _isdisplayurl;
        protected bool _istitle;
        protected bool _isdescript1;
        protected bool _isdescript2;
        protected bool _isidearepeattag;
        protected bool _iscreatetime;
        /// <summary>
        /// Every public setter follows the same order: mark the flag first, then store and notify
        /// only on a real change. Assigning "a" twice sets the flag both times but raises
        /// PropertyChanged once. The properties are virtual, so a derived override can replace this
        /// behaviour.
        /// </summary>
        public virtual string Detailuuid
        {
            get => _detailuuid;
            set
            {
                _isdetailuuid = true;
                // String != compares by value, so an equal string from another source raises no
                // event, and assigning null over null also counts as unchanged while still setting
                // the flag.
                if (value != _detailuuid)
                {
                    _detailuuid = value;
                    NotifyPropertyChanged("Detailuuid");
                }
            }
        }
        public virtual string Analysisuuid
        {
            get => _analysisuuid;
            set
            {
                _isanalysisuuid = true;
                if (value != _analysisuuid)
                {
                    _analysisuuid = value;
                    NotifyPropertyChanged("Analysisuuid");
                }
            }
        }
        /// <summary>
        /// Assigning 0 to a fresh object sets IsAccountId to true but raises no event, because 0 is
        /// already the field's default.
        /// </summary>
        public virtual long AccountId
        {
            get => _accountid;
            set
            {
                _isaccountid = true;
                if (value != _accountid)
                {
                    _accountid = value;
                    NotifyPropertyChanged("AccountId");
                }
            }
        }
        public virtual long GroupId
        {
            get => _groupid;
            set
            {
                _isgroupid = true;
                if (value != _groupid)
                {
                    _groupid = value;
                    NotifyPropertyChanged("GroupId");
                }
            }
        }
        public virtual long PlanId
        {
            get => _planid;
            set
            {
                _isplanid = true;
                if (value != _planid)
                {
                    _planid = value;
                    NotifyPropertyChanged("PlanId");
                }
            }
        }
        public virtual int SourceType
        {
            get => _sourcetype;
            set
            {
                _issourcetype = true;
                if (value != _sourcetype)
                {
                    _sourcetype = value;
                    NotifyPropertyChanged("SourceType");
                }
            }
        }
        public virtual string Domain
        {
            get => _domain;
            set
            {
                _isdomain = true;
                if (value != _domain)
                {
                    _domain = value;
                    NotifyPropertyChanged("Domain");
                }
            }
        }
        public virtual string ChinaURL
        {
            get => _chinaurl;
            set
            {
                _ischinaurl = true;
                if (value != _chinaurl)
                {
                    _chinaurl = value;
                    NotifyPropertyChanged("ChinaURL");
                }
            }
        }
        public virtual string DisplayURL
        {
            get => _displayurl;
            set
            {
                _isdisplayurl = true;
                if (value != _displayurl)
                {
                    _displayurl = value;
                    NotifyPropertyChanged("DisplayURL");
                }
            }
        }
        public virtual string Title
        {
            get => _title;
            set
            {
                _istitle = true;
                if (value != _title)
                {
                    _title = value;
                    NotifyPropertyChanged("Title");
                }
            }
        }
        public virtual string Descript1
        {
            get => _descript1;
            set
            {
                _isdescript1 = true;
                if (value != _descript1)
                {
                    _descript1 = value;
                    NotifyPropertyChanged("Descript1");
                }
            }
        }
        public virtual string Descript2
        {
            get => _descript2;
            set
            {
                _isdescript2 = true;
                if (value != _descript2)
                {
                    _descript2 = value;
                    NotifyPropertyChanged("Descript2");
                }
            }
        }
        public virtual string IdeaRepeatTag
        {
            get => _idearepeattag;
            set
            {
                _isidearepeattag = true;
                if (value != _idearepeattag)
                {
                    _idearepeattag = value;
                    NotifyPropertyChanged("IdeaRepeatTag");
                }
            }
        }
        /// <summary>
        /// DateTime equality compares ticks only, so a value that differs from the stored one only
        /// in its Kind is treated as unchanged and raises no event.
        /// </summary>
        public virtual DateTime CreateTime
        {
            get => _createtime;
            set
            {
                _iscreatetime = true;
                if (value != _createtime)
                {
                    _createtime = value;
                    NotifyPropertyChanged("CreateTime");
                }
            }
        }
        /// <summary>
        /// The Is properties expose the flags read-write. Callers can clear them, for example after
        /// the values are stored, or force them on, without touching the value or raising an event.
        /// </summary>
        public bool IsDetailuuid
        {
            get => _isdetailuuid;
            set { _isdetailuuid = value; }
        }
        public bool IsAnalysisuuid
        {
            get => _isanalysisuuid;
            set { _isanalysisuuid = value; }
        }
        public bool IsAccountId
        {
            get => _isaccountid;
            set { _isaccountid = value; }
        }
        public bool IsGroupId
        {
            get => _isgroupid;
            set { _isgroupid = value; }
        }
        public bool IsPlanId
        {
            get => _isplanid;
            set { _isplanid = value; }
        }
        public bool IsSourceType
        {
            get => _issourcetype;
            set { _issourcetype = value; }
        }
        public bool IsDomain
        {
            get => _isdomain;
            set { _isdomain = value; }
        }
        public bool IsChinaURL
        {
            get => _ischinaurl;
            set { _ischinaurl = value; }
        }
        public bool IsDisplayURL
        {
            get => _isdisplayurl;
            set { _isdisplayurl = value; }
        }
        public bool IsTitle
        {
            get => _istitle;
            set { _istitle = value; }
        }
        public bool IsDescript1
        {
            get => _isdescript1;
            set { _isdescript1 = value; }
        }
        public bool IsDescript2
        {
            get => _isdescript2;
            set { _isdescript2 = value; }
        }
        public bool IsIdeaRepeatTag
        {
            get => _isidearepeattag;
            set { _isidearepeattag = value; }
        }
        public bool IsCreateTime
        {
            get => _iscreatetime;
            set { _iscreatetime = value; }
        }
        /// <summary>
        /// The Set methods write only the backing field. No flag is set and no PropertyChanged is
        /// raised, so stored values can be loaded without being reported as assigned or changed.
        /// </summary>
        public void SetDetailuuid(string detailuuid)
        {
            _detailuuid = detailuuid;
        }
        public void SetAnalysisuuid(string analysisuuid)
        {
            _analysisuuid = analysisuuid;
        }
        public void SetAccountId(long accountid)
        {
            _accountid = accountid;
        }
        public void SetGroupId(long groupid)
        {
            _groupid = groupid;
        }
        public void SetPlanId(long planid)
        {
            _planid = planid;
        }
        public void SetSourceType(int sourcetype)
        {
            _sourcetype = sourcetype;
        }
        public void SetDomain(string domain)
        {
            _domain = domain;
        }
        public void SetChinaURL(string chinaurl)
        {
            _chinaurl = chinaurl;
        }
        public void SetDisplayURL(string displayurl)
        {
            _displayurl = displayurl;
        }
        public void SetTitle(string title)
        {
            _title = title;
        }
        public void SetDescript1(string descript1)
        {
            _descript1 = descript1;
        }
        public void SetDescript2(string descript2)
        {
            _descript2 = descript2;
        }
        public void SetIdeaRepeatTag(string idearepeattag)
        {
            _idearepeattag = idearepeattag;
        }
        public void SetCreateTime(DateTime createtime)
        {
            _createtime = createtime;
        }
        /// <summary>
        /// In this class only the public setters raise this event, through NotifyPropertyChanged.
        /// Derived types can raise it the same way.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Does nothing when no handler is attached. The name passed must match the property name
        /// exactly, or listeners that bind by name will not match it.
        /// </summary>
        protected void NotifyPropertyChanged(string info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }
        /// <summary>
        /// A null Detailuuid gives an empty string, so GetHashCode and Equals still work.
        /// </summary>
        public override string ToString()
        {
            return Detailuuid ?? string.Empty;
        }
        /// <summary>
        /// The hash comes from the same string that Equals compares, so equal objects share a hash
        /// code. Every instance with a null or empty Detailuuid hashes alike. Changing Detailuuid
        /// while the object is a key in a hash-based collection changes its hash, and the entry can
        /// no longer be found.
        /// </summary>
        public override int GetHashCode()
        {
            return ToString().GetHashCode();
        }
        public override bool Equals(object obj)
        {
            // Only an argument of the same runtime type can compare equal. Equality is decided by
            // comparing the Detailuuid-based strings.
            if (obj == null || GetType() != obj.GetType())
                return false;
            // An object with a null Detailuuid equals one with an empty Detailuuid, because both
            // become string.Empty through ToString. Two different instances with the same
            // Detailuuid are equal even if every other value differs.
            return ToString() == obj.ToString();
        }
        /// <summary>
        /// Maps each column enum member to the matching property name string, for example
        /// EKeywordAnalysisDetails.Title gives "Title". Any value without a case, such as an
        /// integer cast to the enum that matches no member, reaches default and throws.
        /// </summary>
        public static string GetColumnString(Model.BidTaskRecord.ColumnName.EKeywordAnalysisDetails column)
        {
            switch (column)
            {
                case Model.BidTaskRecord.ColumnName.EKeywordAnalysisDetails.Detailuuid:
                    {
                        return "Detailuuid";
                    }
                case Model.BidTaskRecord.ColumnName.EKeywordAnalysisDetails.Analysisuuid:
                    {
                        return "Analysisuuid";
                    }
                case Model.BidTaskRecord.ColumnName.EKeywordAnalysisDetails.AccountId:
                    {
                        return "AccountId";
                    }
                case Model.BidTaskRecord.ColumnName.EKeywordAnalysisDetails.GroupId:
                    {
                        return "GroupId";
                    }
                case Model.BidTaskRecord.ColumnName.EKeywordAnalysisDetails.PlanId:
                    {
                        return "PlanId";
                    }
                case Model.BidTaskRecord.ColumnName.EKeywordAnalysisDetails.SourceType:
                    {
                        return "SourceType";
                    }
                case Model.BidTaskRecord.ColumnName.EKeywordAnalysisDetails.Domain:
                    {
                        return "Domain";
                    }
                case Model.BidTaskRecord.ColumnName.EKeywordAnalysisDetails.ChinaURL:
                    {
                        return "ChinaURL";
                    }
                case Model.BidTaskRecord.ColumnName.EKeywordAnalysisDetails.DisplayURL:
                    {
                        return "DisplayURL";
                    }
                case Model.BidTaskRecord.ColumnName.EKeywordAnalysisDetails.Title:
                    {
                        return "Title";
                    }
                case Model.BidTaskRecord.ColumnName.EKeywordAnalysisDetails.Descript1:
                    {
                        return "Descript1";
                    }
                case Model.BidTaskRecord.ColumnName.EKeywordAnalysisDetails.Descript2:
                    {
                        return "Descript2";
                    }
                case Model.BidTaskRecord.ColumnName.EKeywordAnalysisDetails.IdeaRepeatTag:
                    {
                        return "IdeaRepeatTag";
                    }
                case Model.BidTaskRecord.ColumnName.EKeywordAnalysisDetails.CreateTime:
                    {
                        return "CreateTime";
                    }
                default:
                    // This is a plain Exception with a fixed message, so a caller that wants to
                    // handle an unmapped column must catch Exception itself.
                    throw new Exception("系统异常");
            }
        }
        /// <summary>
        /// Copies through the public setters rather than the fields, so all fourteen flags on the
        /// copy become true whatever the source's flags were. The new object has no handlers yet,
        /// so its change events reach no one. The result is always the base type, even when called
        /// on a derived instance. Because Detailuuid is carried over, the copy is Equal to the
        /// source and has the same hash code.
        /// </summary>
        public MKeywordAnalysisDetailsBase Copy()
        {
            MKeywordAnalysisDetailsBase NewObj = new MKeywordAnalysisDetailsBase();
            NewObj.Detailuuid = Detailuuid;
            NewObj.Analysisuuid = Analysisuuid;
            NewObj.AccountId = AccountId;
            NewObj.GroupId = GroupId;
            NewObj.PlanId = PlanId;
            NewObj.SourceType = SourceType;
            NewObj.Domain = Domain;
            NewObj.ChinaURL = ChinaURL;
            NewObj.DisplayURL = DisplayURL;
            NewObj.Title = Title;
            NewObj.Descript1 = Descript1;
            NewObj.Descript2 = Descript2;
            NewObj.IdeaRepeatTag = IdeaRepeatTag;
            NewObj.CreateTime = CreateTime;
            return NewObj;
        }
        /// <summary>
        /// Clears every flag, which bool fields already are by default. A fresh object therefore
        /// reports no value as assigned, with null strings, zero numbers and DateTime.MinValue for
        /// CreateTime.
        /// </summary>
        public MKeywordAnalysisDetailsBase()
        {
            _isdetailuuid = false;
            _isanalysisuuid = false;
            _isaccountid = false;
            _isgroupid = false;
            _isplanid = false;
            _issourcetype = false;
            _isdomain = false;
            _ischinaurl = false;
            _isdisplayurl = false;
            _istitle = false;
            _isdescript1 = false;
            _isdescript2 = false;
            _isidearepeattag = false;
            _iscreatetime = false;
        }
    }
}
