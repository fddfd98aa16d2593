namespace Pro.BidShenma.Model.BidTaskRecord
{
    /// <summary>
    /// 业务层 of the 关键词分析 table.
    /// </summary>
    public class BKeywordAnalysisBase
    {
    }
}
