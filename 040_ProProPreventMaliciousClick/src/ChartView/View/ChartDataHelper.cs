/*
 * Holds two untyped data values and a reference DateTime in plain get/set properties with no
 * validation or logic; nothing in it ties the three values together.
 */
using System;

namespace Pro.ProPreventMaliciousClick.ChartView.View
{
    public class ChartDataHelper
    {
        private object dataLeft;

        public object DataLeft
        {
            get { return dataLeft; }
            set { dataLeft = value; }
        }

        private object dataRight;

        public object DataRight
        {
            get { return dataRight; }
            set { dataRight = value; }
        }

        private DateTime rDateTime;

        /// <summary>
        /// 指定一个数据端的时间,这个时间将作为双图表的时间参考
        /// </summary>
        public DateTime RDateTime
        {
            get { return rDateTime; }
            set { rDateTime = value; }
        }
    }
}
