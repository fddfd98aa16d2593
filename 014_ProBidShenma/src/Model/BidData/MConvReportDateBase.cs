using System;
using System.ComponentModel;

namespace Pro.BidShenma.Model.BidData
{
    /// <summary>
    /// 转化报告已下载的日期
    /// </summary>
    public class MConvReportDateBase : INotifyPropertyChanged
    {
        public const string TableName = "ConvReportDate";

        protected DateTime _reportdate;
        protected bool _isreportdate;

        public virtual DateTime ReportDate
        {
            get { return _reportdate; }
            set { _isreportdate = true; if (!Equals(value, _reportdate)) { _reportdate = value; NotifyPropertyChanged("ReportDate"); } }
        }

        public bool IsReportDate { get { return _isreportdate; } set { _isreportdate = value; } }
        public void SetReportDate(DateTime reportdate) { _reportdate = reportdate; }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void NotifyPropertyChanged(String info)
        {
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(info));
        }

        public static string GetColumnString(ColumnName.EConvReportDate column)
        {
            switch (column)
            {
                case ColumnName.EConvReportDate.ReportDate: return "ReportDate";
                default: throw new Exception("unknow field");
            }
        }
    }
}
