/*
 * Keyword daily report row that can be duplicated and summed while keeping an average rank. Add
 * sums clicks, cost and impressions and keeps AvgRank as a running sum of nonzero ranks, with
 * _avgcount counting them. AAvgRank divides the sum by the count. Copy seeds the count so that the
 * copied rank is the first sample.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Pro.BidSogou.Model.BidReport
{
    /// <summary>
    /// MReport 
    /// </summary>
    public class MKeywordDayReport : MKeywordDayReportBase, INotifyPropertyChanged
    {
        #region 字段
        /// <summary>
        /// Number of nonzero rank samples added into AvgRank; while it is zero, AAvgRank reports 0.
        /// </summary>
        private Int32 _avgcount;
        #endregion
        #region 构造函数
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MKeywordDayReport()
            : base()
        {
            this._avgcount = 0;
        }

        #endregion
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Add(Pro.BidSogou.Model.BidReport.MKeywordDayReport additem)
        {
            if (additem == null)
                return;

            this.RClick = this.RClick + additem.RClick;
            this.RCost = this.RCost + additem.RCost;
            this.RImpression = this.RImpression + additem.RImpression;
            // A zero rank is treated as no data and adds to neither the sum nor the count. RCpc
            // and RCtr are not summed and keep this instance's values.
            if (additem.AvgRank != 0)
            {
                this.AvgRank = this.AvgRank + additem.AvgRank;
                this._avgcount++;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public MKeywordDayReport Copy()
        {
            MKeywordDayReport ret = new MKeywordDayReport();

            ret.AccountID = this.AccountID;
            ret.RType = this.RType;
            ret.RDateTime = this.RDateTime;
            ret.PlanID = this.PlanID;
            ret.GroupID = this.GroupID;
            ret.KeywordID = this.KeywordID;
            ret.RCost = this.RCost;
            ret.RCpc = this.RCpc;
            ret.RClick = this.RClick;
            ret.RImpression = this.RImpression;
            ret.RCtr = this.RCtr;
            ret.DeviceType = this.DeviceType;
            // With a nonzero rank the copy starts with one sample; otherwise AvgRank and the count
            // both stay 0. Example: copying rank 2 and then adding rank 4 gives sum 6, count 2 and
            // AAvgRank 3.
            if (this.AvgRank != 0)
            {
                ret.AvgRank = this.AvgRank;
                ret._avgcount = 1;
            }

            return ret;
        }

        public double AAvgRank
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Returns 0 instead of dividing by zero when no sample was counted.
                if (this.AvgRank == 0 || this._avgcount == 0)
                    return 0;
                return this.AvgRank / this._avgcount;
            }
        }
    }
}
