using System;
using System.ComponentModel;
using EKeywordDayReportDownloadedDate = Pro.BidSogou.Model.BidData.ColumnName.EKeywordDayReportDownloadedDate;

namespace Pro.BidSogou.Model.BidData
{
    /// <summary>
    /// 表 KeywordDayReportDownloadedDate（已下载关键词日报的日期）的数据实体基类：一天一行。
    /// Is 标记记录属性是否经过 setter 赋值（DAL 只更新已赋值的列）；Set 方法只写字段。
    /// </summary>
    public class MKeywordDayReportDownloadedDateBase : INotifyPropertyChanged
    {
        protected DateTime _reportdate;
        protected bool _isreportdate;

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

        public bool IsReportDate { get { return _isreportdate; } set { _isreportdate = value; } }

        public void SetReportDate(DateTime reportdate) { _reportdate = reportdate; }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void NotifyPropertyChanged(string info)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(info));
        }

        /// <summary>
        /// 列名与枚举成员名相同。
        /// </summary>
        public static string GetColumnString(EKeywordDayReportDownloadedDate column)
        {
            return column.ToString();
        }

    }
}
