/*
 * Holds a pair of untyped values, one for each side, together with a DateTime. The properties only
 * store and return their backing fields, with no checks or change notification.
 */
using System;
using System.Windows;

namespace Pro.ProBaidu.ChartView.View
{
    /// <summary>
    /// 基准数据助手类
    /// </summary>
    public class ChartDataHelper
    {
        //左侧数据
        private object dataLeft;

        /// <summary>
        /// Typed as object, so any value or null is accepted and a caller must cast when reading
        /// it.
        /// </summary>
        public object DataLeft
        {
            get { return dataLeft; }
            set { dataLeft = value; }
        }

        //右侧数据
        private object dataRight;

        public object DataRight
        {
            get { return dataRight; }
            set { dataRight = value; }
        }

        private DateTime rDateTime;

        public DateTime RDateTime
        {
            get { return rDateTime; }
            set { rDateTime = value; }
        }
    }
}
