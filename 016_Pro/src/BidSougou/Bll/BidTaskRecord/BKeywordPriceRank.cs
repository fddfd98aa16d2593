namespace Pro.BidSogou.Bll.BidTaskRecord
{
    /// <summary>
    /// 业务逻辑层
    /// </summary>
    public class BKeywordPriceRank : BKeywordPriceRankBase
    {
        #region 构造,析构
        /// <summary>
        /// 构造
        /// </summary>
        public BKeywordPriceRank() : base()
        {

        }
        #endregion   
    }
}
