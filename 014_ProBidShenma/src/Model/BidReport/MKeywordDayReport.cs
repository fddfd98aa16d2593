using System;
using System.Xml.Serialization;
using System.ComponentModel;

namespace Pro.BidShenma.Model.BidReport
{
    /// <summary>
    /// 对应表[KeywordDayReport] 
    /// </summary>
    public class MKeywordDayReport:MKeywordDayReportBase,INotifyPropertyChanged
    {
        /// <summary>
        /// Accumulates clicks, cost and impressions. AvgRank holds a running sum of non-zero ranks,
        /// and countRank counts how many were added. RCpc and RCtr are not recomputed.
        /// </summary>
        public void Add(MKeywordDayReport additem)
        {
            if (additem == null) return;

            this.RClick = this.RClick + additem.RClick;
            this.RCost = this.RCost + additem.RCost;
            this.RImpression = this.RImpression + additem.RImpression;
            // A zero rank means the row has no rank data, so it is left out of both the sum and
            // the count.
            if (additem.AvgRank != 0)
            {
                if (this.AvgRank == 0) countRank = 0;
                this.AvgRank = this.AvgRank + additem.AvgRank;
                countRank++;
            }
        }

        public MKeywordDayReport Copy()
        {
            var myModel = new MKeywordDayReport
            {
                AccountID = this.AccountID,
                RType = this.RType,
                RDateTime = this.RDateTime,
                PlanID = this.PlanID,
                GroupID = this.GroupID,
                KeywordID = this.KeywordID,
                RCost = this.RCost,
                RCpc = this.RCpc,
                RClick = this.RClick,
                RImpression = this.RImpression,
                RCtr = this.RCtr,
                DeviceType = this.DeviceType
            };
            // The copy sets countRank to 1 only when there is a rank. With no rank, the
            // constructor default of 1 still applies.
            if (AvgRank != 0)
            {
                myModel.AvgRank = this.AvgRank;
                myModel.countRank = 1;
            }
            return myModel;
        }
        /// <summary>
        /// 平均值
        /// </summary>
        public double AAvgRank
        {
            // The average of the accumulated ranks. For example, ranks 2 and 4 gathered into a
            // fresh row give AvgRank 6 and countRank 2, so 3. A row with a zero rank that receives
            // one non-zero rank ends at countRank 1, so the result is that rank.
            get { if (AvgRank == 0 || countRank == 0) return 0; else return AvgRank / countRank; }
        }


        private Int32 countRank;

        /// <summary>
        /// Starting at 1 counts this row's own rank as one sample before any Add.
        /// </summary>
        public MKeywordDayReport()
        {
            this.countRank = 1;
        }

    }

}
