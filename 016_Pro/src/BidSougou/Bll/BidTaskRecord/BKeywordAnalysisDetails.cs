namespace Pro.BidSogou.Bll.BidTaskRecord
{
    /// <summary>
    /// 关键词报告统计
    /// </summary>
    public class BKeywordAnalysisDetails : BKeywordAnalysisDetailsBase
    {
        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public BKeywordAnalysisDetails() : base()
        {

        }
        #endregion
    }
}
