namespace Pro.BidSogou.Bll.BidTaskRecord
{
    /// <summary>
    /// 表：KeywordAnalysis 的业务层基类（目前没有调用方使用的方法）。
    /// </summary>
    public class BKeywordAnalysisBase
    {
    }
}
