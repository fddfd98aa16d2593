/*
 * Holds one report date for keyword day-report downloads and tracks whether that date has been
 * assigned. Assigning ReportDate through the property sets the IsReportDate flag and raises
 * PropertyChanged only when the value actually changes. SetReportDate writes the field directly
 * and skips both. Equality and hashing are based on the date's ToString text.
 */
using Pro.BidShenma.Model.BidData.ColumnName;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Pro.BidShenma.Model.BidData
{
    public class MKeywordDayReportDownloadedDateBase : INotifyPropertyChanged
    {
        protected DateTime _reportdate;
        protected bool _isreportdate;
        public virtual DateTime ReportDate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _reportdate; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // The flag is set before the comparison, so assigning the same date still marks it
                // as set.
                _isreportdate = true;
                if (value != _reportdate)
                {
                    _reportdate = value;
                    // The event's property name comes from the column enum's name, which keeps it
                    // matching GetColumnString.
                    NotifyPropertyChanged(EKeywordDayReportDownloadedDate.ReportDate.ToString());
                }
            }
        }
        public bool IsReportDate { [MethodImpl(MethodImplOptions.NoInlining)] get { return _isreportdate; } [MethodImpl(MethodImplOptions.NoInlining)] set { _isreportdate = value; } }                
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetReportDate(DateTime reportdate)
        {
            // Bypasses the IsReportDate flag and the change notification.
            _reportdate = reportdate;
        }
        public event PropertyChangedEventHandler PropertyChanged;
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void NotifyPropertyChanged(String info)
        {
            if (PropertyChanged != null){
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            return this.ReportDate.ToString();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int GetHashCode()
        {
            // Equal dates give equal strings and therefore equal hashes.
            return ToString().GetHashCode();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool Equals(object obj)
        {
            // This requires an exact type match, so an instance of a subclass never equals a base
            // instance.
            if (obj == null || typeof(MKeywordDayReportDownloadedDateBase) != obj.GetType())
            {
                return false;
            }
            // This compares the hashes of the formatted text, so two dates that format to the same
            // string compare equal.
            return this.GetHashCode() == obj.GetHashCode();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetColumnString(EKeywordDayReportDownloadedDate column)
        {
            switch (column)
            {
                case EKeywordDayReportDownloadedDate.ReportDate: return EKeywordDayReportDownloadedDate.ReportDate.ToString();
                // Any column other than ReportDate throws.
                default: throw new Exception("no such column ");
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MKeywordDayReportDownloadedDateBase Copy()
        {
            MKeywordDayReportDownloadedDateBase obj = new MKeywordDayReportDownloadedDateBase();
              // Because the copy goes through the property setter, the copy's IsReportDate is true
              // even if the source's flag was false.
              obj.ReportDate = this.ReportDate;
            return obj;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public MKeywordDayReportDownloadedDateBase()
        {
            this.IsReportDate = false;
        }
    }
}
