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
    }
}
