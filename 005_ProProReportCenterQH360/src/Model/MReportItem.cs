using System;
using System.ComponentModel;
using System.Windows.Controls;
using Pro.API.QH360.MyEnum;
using Pro.ProReportCenterQH360.Enum;
using ReportItemType = Pro.Model.Enum.QH360Enum.ReportItemType;

namespace Pro.ProReportCenterQH360.Model
{
    /// <summary>
    /// 一份报告：账户、日期范围、层级与种类、文件，以及本地文件是否还在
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
        /// 下载报告的层级（账户或计划）
        /// </summary>
        public Level RegionLevel { get; set; }

        /// <summary>
        /// 分析报告所用的模版；数据报告、地域报告为 null
        /// </summary>
        public ReportTemplateType? TemplateType { get; set; }

        /// <summary>
        /// 报告写下的文件的扩展名：分析报告为 .xlsx，其余为 .csv
        /// </summary>
        public string Extension
        {
            get { return TemplateType == null ? ".csv" : ".xlsx"; }
        }

        /// <summary>
        /// 重新下载时暂存的原文件名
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

    /// <summary>
    /// 分析报告中账户在上一周期（Pre*）与本周期的合计
    /// </summary>
    public class MMonthAccount
    {
        public long PreImpression { get; set; }
        public long PreClick { get; set; }
        public double PreCost { get; set; }
        public long Impression { get; set; }
        public long Click { get; set; }
        public double Cost { get; set; }
    }

    /// <summary>
    /// 分析报告中一个计划在上一周期（Pre*）与本周期的合计
    /// </summary>
    public class MMonthPlan : MMonthAccount
    {
        public long Planid { get; set; }
        public string Planname { get; set; }
    }

    /// <summary>
    /// 生成报告按钮：生成进行中（IsCreat）时不能再点
    /// </summary>
    public class ReportButton : Button
    {
        private bool _IsCreat;

        public bool IsCreat
        {
            get { return _IsCreat; }
            set { _IsCreat = value; IsEnabled = !value; }
        }
    }
}
