/*
 * Lets a keyword-day custom report row be cloned field by field and lets another row's five
 * counters be summed into it. A caller can Copy one row to start a running total and then Add the
 * remaining rows into that copy.
 */
namespace Pro.BidQH360.Model.BidReport
{
    /// <summary>
    /// 继承自：Pro.BidQH360.Model.BidReport.MKeywordDayCustomReportBase 类
    /// 作用：可以直接在这个继承类中修改代码，比如增加删除一些属性和方法
    /// </summary>
    public class MKeywordDayCustomReport : MKeywordDayCustomReportBase, System.ComponentModel.INotifyPropertyChanged
    {
        public MKeywordDayCustomReport Copy()
        {
            // The clone takes every field, including IDs, date, Message and LastUpdateTime, so the
            // result can serve as an independent accumulator without changing the source row.
            MKeywordDayCustomReport DayCustom = new MKeywordDayCustomReport();
            DayCustom.DeviceType = this.DeviceType;
            DayCustom.GroupID = this.GroupID;
            DayCustom.IdeaID = this.IdeaID;
            DayCustom.KeywordID = this.KeywordID;
            DayCustom.LastUpdateTime = this.LastUpdateTime;
            DayCustom.Message = this.Message;
            DayCustom.PlanID = this.PlanID;
            DayCustom.ReportDate = this.ReportDate;
            DayCustom.SumConversation = this.SumConversation;
            DayCustom.SumCustomer = this.SumCustomer;
            DayCustom.SumMessage = this.SumMessage;
            DayCustom.UsefulConversation = this.UsefulConversation;
            DayCustom.UsefulCustomer = this.UsefulCustomer;
            return DayCustom;
        }


        /// <summary>
        /// Only the five counters are summed; IDs, DeviceType, ReportDate, Message and
        /// LastUpdateTime keep this row's values, and a null report leaves it unchanged. Example:
        /// SumMessage 3 plus 4 gives 7.
        /// </summary>
        public void Add(MKeywordDayCustomReport report)
        {
            if (report == null) return;
            this.UsefulCustomer = this.UsefulCustomer + report.UsefulCustomer;
            this.UsefulConversation = this.UsefulConversation + report.UsefulConversation;
            this.SumMessage = this.SumMessage + report.SumMessage;
            this.SumCustomer = this.SumCustomer + report.SumCustomer;
            this.SumConversation = this.SumConversation + report.SumConversation;
        }

        public MKeywordDayCustomReport()
        {
        }
    }
}
