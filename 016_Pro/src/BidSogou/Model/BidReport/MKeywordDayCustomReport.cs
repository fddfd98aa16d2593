/*
 * Keyword daily custom report row with helpers for duplicating and summing rows. Copy builds a new
 * instance property by property, and Add folds another row's five counters into this one. A copy
 * of one row can therefore act as a running total that later rows are added to.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Pro.BidSogou.Model.BidReport
{
    public class MKeywordDayCustomReport : MKeywordDayCustomReportBase, INotifyPropertyChanged
    {
        /// <summary>
        /// Copies identifiers, dates, Message and counters alike, so the result has the same key as
        /// the source.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MKeywordDayCustomReport Copy()
        {
            MKeywordDayCustomReport ret = new MKeywordDayCustomReport();

            ret.DeviceType = this.DeviceType;
            ret.GroupID = this.GroupID;
            ret.IdeaID = this.IdeaID;
            ret.KeywordID = this.KeywordID;
            ret.LastUpdateTime = this.LastUpdateTime;
            ret.Message = this.Message;
            ret.PlanID = this.PlanID;
            ret.ReportDate = this.ReportDate;
            ret.SumConversation = this.SumConversation;
            ret.SumCustomer = this.SumCustomer;
            ret.SumMessage = this.SumMessage;
            ret.UsefulConversation = this.UsefulConversation;
            ret.UsefulCustomer = this.UsefulCustomer;

            return ret;
        }

        /// <summary>
        /// Sums only the five counters; identifiers, dates and Message keep this instance's values.
        /// For example, UsefulCustomer 3 plus 2 gives 5.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Add(MKeywordDayCustomReport report)
        {
            // A null report is skipped, leaving every total as it was instead of throwing.
            if (report == null)
                return;
            this.UsefulCustomer = this.UsefulCustomer + report.UsefulCustomer;
            this.UsefulConversation = this.UsefulConversation + report.UsefulConversation;
            this.SumMessage = this.SumMessage + report.SumMessage;
            this.SumCustomer = this.SumCustomer + report.SumCustomer;
            this.SumConversation = this.SumConversation + report.SumConversation;
        }

        #region  构造函数
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MKeywordDayCustomReport()
            : base()
        {
        }
        #endregion

    }
}
