/*
 * Extends the custom-report row so rows can be cloned and summed. Copy builds a new instance from
 * thirteen of its properties, and Add folds another row's five counters into this one. Calling
 * Copy first and then Add on the copy gives a total while the source row keeps its values.
 */
using System.Xml.Serialization;
using System.ComponentModel;

namespace Pro.BidShenma.Model.BidReport
{
    /// <summary>
    /// 对应表[KeywordDayCustomReport] 
    /// </summary>
    public class MKeywordDayCustomReport : MKeywordDayCustomReportBase, INotifyPropertyChanged
    {
        /// <summary>
        /// Each listed property is assigned from this instance; identifiers, report date, device,
        /// message, update time and all five counters carry over to the new row.
        /// </summary>
        public MKeywordDayCustomReport Copy()
        {
            return new MKeywordDayCustomReport
            {
                DeviceType = DeviceType,
                GroupID = GroupID,
                IdeaID = IdeaID,
                KeywordID = KeywordID,
                LastUpdateTime = LastUpdateTime,
                Message = Message,
                PlanID = PlanID,
                ReportDate = ReportDate,
                SumConversation = SumConversation,
                SumCustomer = SumCustomer,
                SumMessage = SumMessage,
                UsefulConversation = UsefulConversation,
                UsefulCustomer = UsefulCustomer
            };
        }

        /// <summary>
        /// Adds the other row's UsefulCustomer, UsefulConversation, SumMessage, SumCustomer and
        /// SumConversation to this row's values, for example UsefulCustomer 3 plus 2 becomes 5; the
        /// IDs, ReportDate, DeviceType, Message and LastUpdateTime keep this row's values.
        /// </summary>
        public void Add(MKeywordDayCustomReport report)
        {
            // A null row leaves this one unchanged instead of throwing.
            if (report == null) return;

            this.UsefulCustomer = this.UsefulCustomer + report.UsefulCustomer;
            this.UsefulConversation = this.UsefulConversation + report.UsefulConversation;
            this.SumMessage = this.SumMessage + report.SumMessage;
            this.SumCustomer = this.SumCustomer + report.SumCustomer;
            this.SumConversation = this.SumConversation + report.SumConversation;
        }


        public MKeywordDayCustomReport() { }

    }

}
