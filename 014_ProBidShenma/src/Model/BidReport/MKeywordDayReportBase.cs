/*
 * Holds one keyword-by-day report row as thirteen values with change notification for bound views.
 * Each public property setter marks a per-column flag and raises PropertyChanged when the value
 * really changes, while the SetX methods write the backing field with neither effect, and the IsX
 * properties read or clear the flags. Row identity for hashing and equality comes from a string
 * key that ToString builds from RType, RDateTime, KeywordID and DeviceType. GetColumnString turns
 * a column enum into the matching property name, and Copy clones the row through the setters.
 */
using System;
using System.Xml.Serialization;
using System.ComponentModel;

namespace Pro.BidShenma.Model.BidReport
{
    public class MKeywordDayReportBase:INotifyPropertyChanged
    {
        /// <summary>
        /// Backing fields for the thirteen columns; getters read them, public setters write them
        /// with flag and notification, and the SetX methods write them directly.
        /// </summary>
        protected Int64 _accountid;
        protected Int64 _rtype;
        protected DateTime _rdatetime;
        protected Int64 _planid;
        protected Int64 _groupid;
        protected Int64 _keywordid;
        protected Double _rcost;
        protected Double _rcpc;
        protected Int64 _rclick;
        protected Int64 _rimpression;
        protected Double _rctr;
        protected int _devicetype;
        protected Double _avgrank;


        /// <summary>
        /// One flag per column, true once that column's public setter has been called, even when it
        /// was given the value it already held.
        /// </summary>
        protected bool _isaccountid;
        protected bool _isrtype;
        protected bool _isrdatetime;
        protected bool _isplanid;
        protected bool _isgroupid;
        protected bool _iskeywordid;
        protected bool _isrcost;
        protected bool _isrcpc;
        protected bool _isrclick;
        protected bool _isrimpression;
        protected bool _isrctr;
        protected bool _isdevicetype;
        protected bool _isavgrank;


        /// <summary>
        /// Every setter here follows this pattern: the flag is set first and unconditionally, then
        /// the field is written and PropertyChanged raised only when the new value differs, so
        /// setting AccountID from 5 to 5 marks it assigned without notifying.
        /// </summary>
        public virtual long AccountID
        {
            get { return _accountid; }
            set { _isaccountid = true;
                if (value != this._accountid) {
                    this._accountid = value; this.NotifyPropertyChanged("AccountID");
                } 
            }
        }
        

        public virtual long RType
        {
            get { return _rtype; }
            set { _isrtype = true;
                if (value != this._rtype) {
                    this._rtype = value; this.NotifyPropertyChanged("RType");
                } 
            }
        }
        

        public virtual DateTime RDateTime
        {
            get { return _rdatetime; }
            set { _isrdatetime = true;
                if (value != this._rdatetime) {
                    this._rdatetime = value; this.NotifyPropertyChanged("RDateTime");
                } 
            }
        }
        

        public virtual long PlanID
        {
            get { return _planid; }
            set { _isplanid = true;
                if (value != this._planid) {
                    this._planid = value; this.NotifyPropertyChanged("PlanID");
                } 
            }
        }
        

        public virtual long GroupID
        {
            get { return _groupid; }
            set { _isgroupid = true;
                if (value != this._groupid) {
                    this._groupid = value; this.NotifyPropertyChanged("GroupID");
                } 
            }
        }
        

        public virtual long KeywordID
        {
            get { return _keywordid; }
            set { _iskeywordid = true;
                if (value != this._keywordid) {
                    this._keywordid = value; this.NotifyPropertyChanged("KeywordID");
                } 
            }
        }
        

        public virtual double RCost
        {
            get { return _rcost; }
            set { _isrcost = true;
                if (value != this._rcost) {
                    this._rcost = value; this.NotifyPropertyChanged("RCost");
                } 
            }
        }
        

        public virtual double RCpc
        {
            get { return _rcpc; }
            set { _isrcpc = true;
                if (value != this._rcpc) {
                    this._rcpc = value; this.NotifyPropertyChanged("RCpc");
                } 
            }
        }
        

        public virtual long RClick
        {
            get { return _rclick; }
            set { _isrclick = true;
                if (value != this._rclick) {
                    this._rclick = value; this.NotifyPropertyChanged("RClick");
                } 
            }
        }
        

        public virtual long RImpression
        {
            get { return _rimpression; }
            set { _isrimpression = true;
                if (value != this._rimpression) {
                    this._rimpression = value; this.NotifyPropertyChanged("RImpression");
                } 
            }
        }
        

        public virtual double RCtr
        {
            get { return _rctr; }
            set { _isrctr = true;
                if (value != this._rctr) {
                    this._rctr = value; this.NotifyPropertyChanged("RCtr");
                } 
            }
        }
        

        public virtual int DeviceType
        {
            get { return _devicetype; }
            set { _isdevicetype = true;
                if (value != this._devicetype) {
                    this._devicetype = value; this.NotifyPropertyChanged("DeviceType");
                } 
            }
        }
        

        /// <summary>
        /// MKeywordDayReport.Add accumulates ranks into this property as a running sum and divides
        /// by its own count in AAvgRank, so on such rows it can hold a total rather than an
        /// average.
        /// </summary>
        public virtual double AvgRank
        {
            get { return _avgrank; }
            set { _isavgrank = true;
                if (value != this._avgrank) {
                    this._avgrank = value; this.NotifyPropertyChanged("AvgRank");
                } 
            }
        }


        /// <summary>
        /// The IsX properties read or overwrite the assignment flags directly; setting one to false
        /// does not touch the stored value.
        /// </summary>
        public bool IsAccountID { get { return this._isaccountid; } set { this._isaccountid = value; } }

        public bool IsRType { get { return this._isrtype; } set { this._isrtype = value; } }

        public bool IsRDateTime { get { return this._isrdatetime; } set { this._isrdatetime = value; } }

        public bool IsPlanID { get { return this._isplanid; } set { this._isplanid = value; } }

        public bool IsGroupID { get { return this._isgroupid; } set { this._isgroupid = value; } }

        public bool IsKeywordID { get { return this._iskeywordid; } set { this._iskeywordid = value; } }

        public bool IsRCost { get { return this._isrcost; } set { this._isrcost = value; } }

        public bool IsRCpc { get { return this._isrcpc; } set { this._isrcpc = value; } }

        public bool IsRClick { get { return this._isrclick; } set { this._isrclick = value; } }

        public bool IsRImpression { get { return this._isrimpression; } set { this._isrimpression = value; } }

        public bool IsRCtr { get { return this._isrctr; } set { this._isrctr = value; } }

        public bool IsDeviceType { get { return this._isdevicetype; } set { this._isdevicetype = value; } }

        public bool IsAvgRank { get { return this._isavgrank; } set { this._isavgrank = value; } }
        


        /// <summary>
        /// The SetX methods store a value while leaving the column's flag as it was and raising no
        /// PropertyChanged, so bound views are not told of the change.
        /// </summary>
        public void SetAccountID(Int64 accountid)
        {
            this._accountid = accountid;
        }

        public void SetRType(Int64 rtype)
        {
            this._rtype = rtype;
        }

        public void SetRDateTime(DateTime rdatetime)
        {
            this._rdatetime = rdatetime;
        }

        public void SetPlanID(Int64 planid)
        {
            this._planid = planid;
        }

        public void SetGroupID(Int64 groupid)
        {
            this._groupid = groupid;
        }

        public void SetKeywordID(Int64 keywordid)
        {
            this._keywordid = keywordid;
        }

        public void SetRCost(Double rcost)
        {
            this._rcost = rcost;
        }

        public void SetRCpc(Double rcpc)
        {
            this._rcpc = rcpc;
        }

        public void SetRClick(Int64 rclick)
        {
            this._rclick = rclick;
        }

        public void SetRImpression(Int64 rimpression)
        {
            this._rimpression = rimpression;
        }

        public void SetRCtr(Double rctr)
        {
            this._rctr = rctr;
        }

        public void SetDeviceType(int devicetype)
        {
            this._devicetype = devicetype;
        }

        public void SetAvgRank(Double avgrank)
        {
            this._avgrank = avgrank;
        }

        /// <summary>
        /// Raised by the public setters only when a value actually changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged with the given property name when at least one handler is
        /// attached; with none attached it does nothing.
        /// </summary>
        protected void NotifyPropertyChanged(String info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        /// <summary>
        /// Builds the row key by joining RType, RDateTime, KeywordID and DeviceType with no
        /// separator, with RDateTime formatted by the current culture; for example RType 1,
        /// KeywordID 55 and DeviceType 2 give "1", then the date text, then "552".
        /// </summary>
        public override string ToString()
        {
            return RType.ToString() + 
                RDateTime.ToString() + 
                KeywordID.ToString() + 
                DeviceType.ToString();
        }

        /// <summary>
        /// Hashes the ToString key, so only those four columns matter; rows that differ only in
        /// AccountID, PlanID, GroupID, cost, clicks, CTR or rank hash the same.
        /// </summary>
        public override int GetHashCode()
        {
            return this.ToString().GetHashCode();
        }
        /// <summary>
        /// Two rows are equal when they have the same runtime type and equal hash codes, so a
        /// MKeywordDayReportBase never equals a MKeywordDayReport even when their values match.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null || this.GetType() != obj.GetType())
                return false;
            return GetHashCode() == obj.GetHashCode();
        }


        /// <summary>
        /// Maps a column of ColumnName.EKeywordDayReport to the name of the matching property in
        /// this class, for example RCtr to "RCtr".
        /// </summary>
        public static string GetColumnString(ColumnName.EKeywordDayReport column)
        {
            switch (column)
            { 
            case Pro.BidShenma.Model.BidReport.ColumnName.EKeywordDayReport.AccountID: return "AccountID";
case Pro.BidShenma.Model.BidReport.ColumnName.EKeywordDayReport.RType: return "RType";
case Pro.BidShenma.Model.BidReport.ColumnName.EKeywordDayReport.RDateTime: return "RDateTime";
case Pro.BidShenma.Model.BidReport.ColumnName.EKeywordDayReport.PlanID: return "PlanID";
case Pro.BidShenma.Model.BidReport.ColumnName.EKeywordDayReport.GroupID: return "GroupID";
case Pro.BidShenma.Model.BidReport.ColumnName.EKeywordDayReport.KeywordID: return "KeywordID";
case Pro.BidShenma.Model.BidReport.ColumnName.EKeywordDayReport.RCost: return "RCost";
case Pro.BidShenma.Model.BidReport.ColumnName.EKeywordDayReport.RCpc: return "RCpc";
case Pro.BidShenma.Model.BidReport.ColumnName.EKeywordDayReport.RClick: return "RClick";
case Pro.BidShenma.Model.BidReport.ColumnName.EKeywordDayReport.RImpression: return "RImpression";
case Pro.BidShenma.Model.BidReport.ColumnName.EKeywordDayReport.RCtr: return "RCtr";
case Pro.BidShenma.Model.BidReport.ColumnName.EKeywordDayReport.DeviceType: return "DeviceType";
case Pro.BidShenma.Model.BidReport.ColumnName.EKeywordDayReport.AvgRank: return "AvgRank";

                // Any enum value not listed above, such as one cast from an out-of-range integer,
                // throws a plain Exception.
                default: throw new Exception("参数输入错误。");
            }
        }

        /// <summary>
        /// Builds a new base instance through the public setters, so all thirteen flags on the copy
        /// are true whatever the source's flags were; no events fire because the new object has no
        /// handlers yet. MKeywordDayReport declares its own Copy, which hides this one.
        /// </summary>
        public MKeywordDayReportBase Copy()
        {
            MKeywordDayReportBase item = new MKeywordDayReportBase()
            {
                AccountID = this.AccountID, 
                RType = this.RType, 
                RDateTime = this.RDateTime, 
                PlanID = this.PlanID, 
                GroupID = this.GroupID, 
                KeywordID = this.KeywordID, 
                RCost = this.RCost, 
                RCpc = this.RCpc, 
                RClick = this.RClick, 
                RImpression = this.RImpression, 
                RCtr = this.RCtr, 
                DeviceType = this.DeviceType, 
                AvgRank = this.AvgRank
            };
            return item;
        }

        /// <summary>
        /// All thirteen flags start false, so a fresh row reports no column as assigned until a
        /// public setter runs.
        /// </summary>
        public MKeywordDayReportBase(){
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
