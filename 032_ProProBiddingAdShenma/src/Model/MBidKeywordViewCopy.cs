namespace Pro.ProBiddingAd.Shenma.Model
{
    public partial class MBidKeywordView
    {
        /// <summary>
        /// Takes every value of another row (the grid copies a reloaded row into the shown one).
        /// </summary>
        public void Copy(MBidKeywordView other)
        {
            if (other == null) return;
            foreach (System.Reflection.PropertyInfo p in typeof(MBidKeywordView).GetProperties())
            {
                if (p.CanRead && p.CanWrite) p.SetValue(this, p.GetValue(other, null), null);
            }
        }

        /// <summary>
        /// Sets the bidding state shown.
        /// </summary>
        public void SetBiddingStatus(Pro.Model.Bidding.EBiddingStatus status)
        {
            BiddingStatus = status;
        }

        /// <summary>
        /// Sets the state of the round shown (a round that starts shows as bidding).
        /// </summary>
        public void SetBiddingStatus(Pro.Model.Bidding.ECompleteStatus status)
        {
            Status = status;
            if (status == Pro.Model.Bidding.ECompleteStatus.开启) BiddingStatus = Pro.Model.Bidding.EBiddingStatus.开启调价;
        }
    }
}
