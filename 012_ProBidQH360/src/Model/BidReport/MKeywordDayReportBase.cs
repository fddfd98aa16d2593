/*
 * Holds one keyword-day report row (IDs, date, device and cost/click metrics) with change
 * notification and a per-property "was assigned" flag. A property setter always sets its flag, and
 * it raises PropertyChanged only when the value actually changes. The SetXxx methods write the
 * field directly and touch neither the flag nor the event. Equality and hashing use the ToString
 * text, which joins RType, RDateTime, KeywordID and DeviceType. GetColumnString and GetTableName
 * supply column and table names for the rows.
 */
using System;

namespace Pro.BidQH360.Model.BidReport
{
    //基类
    public class MKeywordDayReportBase : System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Static, so the table name is available without creating a row.
        /// </summary>
        public static string GetTableName()
        {
            return "KeywordDayReport";
        }

        #region 属性
        /// <summary>
        /// Backing fields are protected, so derived classes can write them without setting the flag
        /// or raising the event.
        /// </summary>
        protected long _accountid;
        public virtual long AccountID
        {
            set
            {
                // The flag is set before the comparison. Assigning the current value still marks
                // the property assigned, but no event is raised. Example: AccountID = 0 on a new
                // row sets IsAccountID true and notifies nobody.
                _isaccountid = true;
                if (value != _accountid)
                {
                    _accountid = value;
                    NotifyPropertyChanged("AccountID");
                }
            }
            get
            {
                return _accountid;
            }
        }

        //渠道ID
        protected long _rtype;
        /// <summary>
        /// RType and every property below it follow the same pattern: flag first, then notify only
        /// on a real change.
        /// </summary>
        public virtual long RType
        {
            set
            {
                _isrtype = true;
                if (value != _rtype)
                {
                    _rtype = value;
                    NotifyPropertyChanged("RType");
                }
            }
            get
            {
                return _rtype;
            }
        }



        /// <summary>
        /// 数据日期
        /// </summary>
        protected DateTime _rdatetime;
        /// <summary>
        /// DateTime inequality compares ticks only, so a value that differs only in Kind raises no
        /// event.
        /// </summary>
        public virtual DateTime RDateTime
        {
            set
            {
                _isrdatetime = true;
                if (value != _rdatetime)
                {
                    _rdatetime = value;
                    NotifyPropertyChanged("RDateTime");
                }
            }
            get
            {
                return _rdatetime;
            }
        }


        protected long _planid;
        public virtual long PlanID
        {
            set
            {
                _isplanid = true;
                if (value != _planid)
                {
                    _planid = value;
                    NotifyPropertyChanged("PlanID");
                }
            }
            get
            {
                return _planid;
            }
        }


        protected long _groupid;
        public virtual long GroupID
        {
            set
            {
                _isgroupid = true;
                if (value != _groupid)
                {
                    _groupid = value;
                    NotifyPropertyChanged("GroupID");
                }
            }
            get
            {
                return _groupid;
            }
        }


        protected long _keywordid;
        public virtual long KeywordID
        {
            set
            {
                _iskeywordid = true;
                if (value != _keywordid)
                {
                    _keywordid = value;
                    NotifyPropertyChanged("KeywordID");
                }
            }
            get
            {
                return _keywordid;
            }
        }


        /// <summary>
        /// For doubles, NaN never equals itself, so assigning NaN again raises the event every
        /// time.
        /// </summary>
        protected double _rcost;
        public virtual double RCost
        {
            set
            {
                _isrcost = true;
                if (value != _rcost)
                {
                    _rcost = value;
                    NotifyPropertyChanged("RCost");
                }
            }
            get
            {
                return _rcost;
            }
        }


        protected double _rcpc;
        public virtual double RCpc
        {
            set
            {
                _isrcpc = true;
                if (value != _rcpc)
                {
                    _rcpc = value;
                    NotifyPropertyChanged("RCpc");
                }
            }
            get
            {
                return _rcpc;
            }
        }


        protected long _rclick;
        public virtual long RClick
        {
            set
            {
                _isrclick = true;
                if (value != _rclick)
                {
                    _rclick = value;
                    NotifyPropertyChanged("RClick");
                }
            }
            get
            {
                return _rclick;
            }
        }


        protected long _rimpression;
        public virtual long RImpression
        {
            set
            {
                _isrimpression = true;
                if (value != _rimpression)
                {
                    _rimpression = value;
                    NotifyPropertyChanged("RImpression");
                }
            }
            get
            {
                return _rimpression;
            }
        }


        protected double _rctr;
        public virtual double RCtr
        {
            set
            {
                _isrctr = true;
                if (value != _rctr)
                {
                    _rctr = value;
                    NotifyPropertyChanged("RCtr");
                }
            }
            get
            {
                return _rctr;
            }
        }


        /// <summary>
        /// PC端=1
        /// 移动端=2
        /// </summary>
        protected int _devicetype;
        /// <summary>
        /// The existing note gives PC as 1 and mobile as 2; the setter accepts any int.
        /// </summary>
        public virtual int DeviceType
        {
            set
            {
                _isdevicetype = true;
                if (value != _devicetype)
                {
                    _devicetype = value;
                    NotifyPropertyChanged("DeviceType");
                }
            }
            get
            {
                return _devicetype;
            }
        }


        /// <summary>
        /// MKeywordDayReport treats 0 here as "no rank" when it sums and averages.
        /// </summary>
        protected double _avgrank;
        public virtual double AvgRank
        {
            set
            {
                _isavgrank = true;
                if (value != _avgrank)
                {
                    _avgrank = value;
                    NotifyPropertyChanged("AvgRank");
                }
            }
            get
            {
                return _avgrank;
            }
        }


        #endregion

        #region 判断属性是否被赋值
        /// <summary>
        /// The flags start false in the constructor, and only the property setters set them true.
        /// The public setters let a caller clear or force a flag, for example after the row has
        /// been saved.
        /// </summary>
        protected bool _isaccountid;
        public bool IsAccountID
        {
            set
            {
                _isaccountid = value;
            }
            get
            {
                return _isaccountid;
            }
        }


        protected bool _isrtype;
        public bool IsRType
        {
            set
            {
                _isrtype = value;
            }
            get
            {
                return _isrtype;
            }
        }


        protected bool _isrdatetime;
        public bool IsRDateTime
        {
            set
            {
                _isrdatetime = value;
            }
            get
            {
                return _isrdatetime;
            }
        }


        protected bool _isplanid;
        public bool IsPlanID
        {
            set
            {
                _isplanid = value;
            }
            get
            {
                return _isplanid;
            }
        }


        protected bool _isgroupid;
        public bool IsGroupID
        {
            set
            {
                _isgroupid = value;
            }
            get
            {
                return _isgroupid;
            }
        }


        protected bool _iskeywordid;
        public bool IsKeywordID
        {
            set
            {
                _iskeywordid = value;
            }
            get
            {
                return _iskeywordid;
            }
        }


        protected bool _isrcost;
        public bool IsRCost
        {
            set
            {
                _isrcost = value;
            }
            get
            {
                return _isrcost;
            }
        }


        protected bool _isrcpc;
        public bool IsRCpc
        {
            set
            {
                _isrcpc = value;
            }
            get
            {
                return _isrcpc;
            }
        }


        protected bool _isrclick;
        public bool IsRClick
        {
            set
            {
                _isrclick = value;
            }
            get
            {
                return _isrclick;
            }
        }


        protected bool _isrimpression;
        public bool IsRImpression
        {
            set
            {
                _isrimpression = value;
            }
            get
            {
                return _isrimpression;
            }
        }


        protected bool _isrctr;
        public bool IsRCtr
        {
            set
            {
                _isrctr = value;
            }
            get
            {
                return _isrctr;
            }
        }


        protected bool _isdevicetype;
        public bool IsDeviceType
        {
            set
            {
                _isdevicetype = value;
            }
            get
            {
                return _isdevicetype;
            }
        }


        protected bool _isavgrank;
        public bool IsAvgRank
        {
            set
            {
                _isavgrank = value;
            }
            get
            {
                return _isavgrank;
            }
        }

        #endregion

        #region 赋值方法


        /// <summary>
        /// Writes the field directly, so a value loaded this way leaves IsAccountID false and
        /// raises no PropertyChanged. Every SetXxx method below behaves the same way.
        /// </summary>
        public void SetAccountID(long accountid)
        {
            _accountid = accountid;
        }


        public void SetRType(long rtype)
        {
            _rtype = rtype;
        }


        public void SetRDateTime(DateTime rdatetime)
        {
            _rdatetime = rdatetime;
        }


        public void SetPlanID(long planid)
        {
            _planid = planid;
        }


        public void SetGroupID(long groupid)
        {
            _groupid = groupid;
        }


        public void SetKeywordID(long keywordid)
        {
            _keywordid = keywordid;
        }


        public void SetRCost(double rcost)
        {
            _rcost = rcost;
        }


        public void SetRCpc(double rcpc)
        {
            _rcpc = rcpc;
        }


        public void SetRClick(long rclick)
        {
            _rclick = rclick;
        }


        public void SetRImpression(long rimpression)
        {
            _rimpression = rimpression;
        }


        public void SetRCtr(double rctr)
        {
            _rctr = rctr;
        }


        public void SetDeviceType(int devicetype)
        {
            _devicetype = devicetype;
        }


        public void SetAvgRank(double avgrank)
        {
            _avgrank = avgrank;
        }

        #endregion

        /// <summary>
        /// With no subscribers the event is null, and the method does nothing.
        /// </summary>
        protected void NotifyPropertyChanged(string info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(info));
            }
        }
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Only RType, RDateTime, KeywordID and DeviceType form the key, joined with no separator.
        /// Rows that differ only in account, plan, group or metrics compare equal. The date part
        /// uses DateTime.ToString, so its text follows the current culture.
        /// </summary>
        public override string ToString()
        {
            return RType.ToString() + RDateTime.ToString() + KeywordID.ToString() + DeviceType.ToString();        
        }

        /// <summary>
        /// The hash comes from the same text as Equals, so rows that are equal hash alike, and the
        /// row works as a dictionary or set key.
        /// </summary>
        public override int GetHashCode()
        {
            return ToString().GetHashCode();
        }

        /// <summary>
        /// Equality accepts only an object of the same runtime type as this one. The comparison is
        /// by the ToString() text of both records.
        /// </summary>
        public override bool Equals(object obj)
        {
            // Because the runtime types are compared, a MKeywordDayReport and a base instance with
            // the same key text are unequal, even though their hash codes match.
            if (obj == null || GetType() != obj.GetType()) return false;
            else return this.ToString() == obj.ToString();
        }


        /// <summary>
        /// Maps each of the thirteen column enum values to its column-name text.
        /// </summary>
        public static string GetColumnString(ColumnName.EKeywordDayReport column)
        {
            switch (column)
            {
                case ColumnName.EKeywordDayReport.AccountID: return "AccountID";
                case ColumnName.EKeywordDayReport.RType: return "RType";
                case ColumnName.EKeywordDayReport.RDateTime: return "RDateTime";
                case ColumnName.EKeywordDayReport.PlanID: return "PlanID";
                case ColumnName.EKeywordDayReport.GroupID: return "GroupID";
                case ColumnName.EKeywordDayReport.KeywordID: return "KeywordID";
                case ColumnName.EKeywordDayReport.RCost: return "RCost";
                case ColumnName.EKeywordDayReport.RCpc: return "RCpc";
                case ColumnName.EKeywordDayReport.RClick: return "RClick";
                case ColumnName.EKeywordDayReport.RImpression: return "RImpression";
                case ColumnName.EKeywordDayReport.RCtr: return "RCtr";
                case ColumnName.EKeywordDayReport.DeviceType: return "DeviceType";
                case ColumnName.EKeywordDayReport.AvgRank: return "AvgRank";
                // Any enum value not listed above throws instead of returning a name.
                default: throw new Exception("没有主键！");
            }
        }
        /// <summary>
        /// 复制一份一样的数据
        /// </summary>
        /// <returns></returns>
        public MKeywordDayReportBase Copy()
        {
            // The result is always the base type, even when this is called on a derived row
            // through a base reference. Because values are assigned through the setters, all
            // thirteen flags are true in the copy, whatever they were in the source. The new
            // object has no subscribers, so its events reach nobody.
            MKeywordDayReportBase nitem = new MKeywordDayReportBase();
            nitem.AccountID = this.AccountID;
            nitem.RType = this.RType;
            nitem.RDateTime = this.RDateTime;
            nitem.PlanID = this.PlanID;
            nitem.GroupID = this.GroupID;
            nitem.KeywordID = this.KeywordID;
            nitem.RCost = this.RCost;
            nitem.RCpc = this.RCpc;
            nitem.RClick = this.RClick;
            nitem.RImpression = this.RImpression;
            nitem.RCtr = this.RCtr;
            nitem.DeviceType = this.DeviceType;
            nitem.AvgRank = this.AvgRank;
            return nitem;
        }

        public MKeywordDayReportBase()
        {
            // Bool fields already default to false, so a new row reports every property as
            // unassigned until a setter runs.
            _isaccountid = false;
            _isrtype = false;
            _isrdatetime = false;
            _isplanid = false;
            _isgroupid = false;
            _iskeywordid = false;
            _isrcost = false;
            _isrcpc = false;
            _isrclick = false;
            _isrimpression = false;
            _isrctr = false;
            _isdevicetype = false;
            _isavgrank = false;
        }
    }
}
