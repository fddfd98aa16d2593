namespace Pro.BidSogou.Bll.BidTaskRecord
{
    /// <summary>
    /// 关键词统计报告,位置遍历
    /// </summary>
   public class BKeywordAnalysisPostion : BKeywordAnalysisPostionBase
    {
        /// <summary>
        /// 构造
        /// </summary>
        public BKeywordAnalysisPostion() : base()
        {

        }
    }
}
