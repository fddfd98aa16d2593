/*
 * Aggregates keyword-day report rows and derives an average rank from them. Add sums clicks, cost
 * and impressions. It also sums AvgRank, but only when the rank is nonzero, and counts those ranks
 * in _avgcount. AAvgRank then divides the rank sum by that count. Copy seeds the count with 1 when
 * the source has a rank, so a copy used as the running total counts its own rank.
 */
namespace Pro.BidQH360.Model.BidReport
{
    /// <summary>
    /// 继承自：Pro.BidQH360.Model.BidReport.MKeywordDayReportBase 类
    /// 作用：可以直接在这个继承类中修改代码，比如增加删除一些属性和方法
    /// </summary>
    public class MKeywordDayReport : MKeywordDayReportBase, System.ComponentModel.INotifyPropertyChanged
    {

        public void Add(MKeywordDayReport additem)
        {
            // A null row is ignored. RCpc and RCtr are not summed; they keep this row's values.
            if (additem == null) return;
            this.RClick = this.RClick + additem.RClick;
            this.RCost = this.RCost + additem.RCost;
            this.RImpression = this.RImpression + additem.RImpression;
            // A rank of 0 means no rank, so it is left out of both the sum and the count. Example:
            // a copy with rank 3 (count 1), then Add with rank 5 gives sum 8 and count 2, and Add
            // with rank 0 leaves both unchanged.
            if (additem.AvgRank != 0)
            {
                this.AvgRank = this.AvgRank + additem.AvgRank;
                _avgcount++;
            }
        }

        /// <summary>
        /// 复制一份
        /// </summary>
        /// <returns></returns>
        public MKeywordDayReport Copy()
        {
            // This method hides the base Copy, so only a call made through a MKeywordDayReport
            // reference returns this type with _avgcount seeded.
            MKeywordDayReport reportItem = new MKeywordDayReport();
            reportItem.AccountID = this.AccountID;
            reportItem.RType = this.RType;
            reportItem.RDateTime = this.RDateTime;
            reportItem.PlanID = this.PlanID;
            reportItem.GroupID = this.GroupID;
            reportItem.KeywordID = this.KeywordID;
            reportItem.RCost = this.RCost;
            reportItem.RCpc = this.RCpc;
            reportItem.RClick = this.RClick;
            reportItem.RImpression = this.RImpression;
            reportItem.RCtr = this.RCtr;
            reportItem.DeviceType = this.DeviceType;
            if (this.AvgRank != 0)
            {
                reportItem.AvgRank = this.AvgRank;
                reportItem._avgcount = 1;
            }
            return reportItem;
        }

        /// <summary>
        /// 平均排名
        /// </summary>
        public double AAvgRank
        {
            get
            {
                // Returns 0 when nothing was counted, so a row with no rank never divides by zero.
                // Example: sum 8, count 2 gives 4.
                if (AvgRank == 0 || _avgcount == 0) return 0;
                return AvgRank / this._avgcount;
            }
        }

        /// <summary>
        /// Number of nonzero ranks summed into AvgRank; it is set only by Copy and Add.
        /// </summary>
        private int _avgcount;

        public MKeywordDayReport()
        {
            _avgcount = 0;
        }
    }
}
