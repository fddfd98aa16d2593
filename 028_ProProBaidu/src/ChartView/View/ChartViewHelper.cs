/*
 * Gathers the settings for one chart line: the brush it is drawn with, its list of daily report
 * records, a display name, a maximum scale value, and the binding name, message and unit text for
 * its values. Every member is a plain get/set property with no validation and no change
 * notification.
 */
using Pro.Model.Baidu;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace Pro.ProBaidu.ChartView.View
{
    /// <summary>
    /// 图形控件助手
    /// </summary>
    public class ChartViewHelper
    {
        //折线颜色
        private Brush color;
        public Brush Color
        {
            get { return color; }
            set { color = value; }
        }

        //数据源
        private List<MReportDay> data;
        /// <summary>
        /// The setter keeps the caller's list reference, so later changes to that list are seen
        /// through Data.
        /// </summary>
        public List<MReportDay> Data
        {
            get { return data; }
            set { data = value; }
        }

        //折线名称
        private string lineName;
        public string LineName
        {
            get { return lineName; }
            set { lineName = value; }
        }

        //最大刻度
        private long maximum;
        /// <summary>
        /// There is no range check, so zero or negative values are kept as given.
        /// </summary>
        public long Maximum
        {
            get { return maximum; }
            set { maximum = value; }
        }

        //值绑定名称
        private string valueBindName;
        public string ValueBindName
        {
            get { return valueBindName; }
            set { valueBindName = value; }
        }

        //值消息
        private string valueMeaasge;
        public string ValueMeaasge
        {
            get { return valueMeaasge; }
            set { valueMeaasge = value; }
        }

        //值单位
        private string valueUnit;
        public string ValueUnit
        {
            get { return valueUnit; }
            set { valueUnit = value; }
        }
    }
}
