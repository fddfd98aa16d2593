namespace Pro.BidSogou.Bll.BidTaskRecord
{
    /// <summary>
    /// 关键词统计报告表业务逻辑层
    /// </summary>
    public class BKeywordAnalysis : BKeywordAnalysisBase
    {
        #region 构造,析构
        /// <summary>
        /// 构造
        /// </summary>
        public BKeywordAnalysis() : base()
        {
        }
        #endregion
    }
}
