using System;
using System.ComponentModel;
using Pro.Common;
using Pro.Common.Attributes;
using static Pro.Model.Enum.QH360Enum;

namespace Pro.ProReportCenter.Model
{
    /// <summary>
    /// 报告种类：数据报告或地域报告
    /// </summary>
    public enum ReportEnum
    {
        [AttachBinderData("数据报告")]
        DataReport = 0,
        [AttachBinderData("地域报告")]
        RegionReport = 1
    }

    /// <summary>
    /// 报告的层级（界面上选中的报告项）
    /// </summary>
    public enum RItemType
    {
        None, Account, Plan, Group, Keyword, Idea, Sublink, SearchWord
    }

    /// <summary>
    /// 下载历史中的一份报告：账户、日期范围、种类、文件与文件是否还在
    /// </summary>
    public class MReportItem : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string name)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(name));
        }

        public string reportUuid { get; set; }
        public string accountName { get; set; }
        public DateTime startDate { get; set; }
        public DateTime endDate { get; set; }
        public ReportItemType SearchType { get; set; }
        public string name { get; set; }
        public bool isDaily { get; set; }
        public string lastModify { get; set; }
        public string dateRange { get; set; }
        public string fileName { get; set; }
        public ReportEnum isRegion { get; set; }
        public string rDataType { get; set; }

        /// <summary>
        /// 改名前的文件名（确认对话框改名时暂存）
        /// </summary>
        public object Tag { get; set; }

        private bool _IsExist;
        /// <summary>
        /// 本地文件是否还在
        /// </summary>
        public bool IsExist
        {
            get { return _IsExist; }
            set { _IsExist = value; OnPropertyChanged("IsExist"); }
        }

        private string _TipValue;
        public string TipValue
        {
            get { return _TipValue; }
            set { _TipValue = value; OnPropertyChanged("TipValue"); }
        }
    }
}
