namespace Pro.BidQH360.Model.BidData.ColumnName
{
    /// <summary>
    /// Position order is the column order of the rank-history table.
    /// </summary>
    public enum EBidRankMemory
    {
        //历史排名表

        //关键字ID
        KeywordId,

        //设备:0：PC端1：移动端
        Device,

        //地域
        Region,

        //账户ID
        AccountId,

        /// <summary>
        /// Keyword is the keyword text stored beside its id.
        /// </summary>
        Keyword,

        //RuleFlag=0:示匹配了 Folder规则的历史 排名
        //RuleFlag={keywordid}+KeyWordCurRules:
        //TabRuleFrkeywordid}+TabRules
        //KeywordFrForce:强制降价的
        RuleFlag,

        //出价
        Price,

        /// <summary>
        /// Postion keeps its spelling, since the name may be used as the column name.
        /// </summary>
        Postion,

        //排名
        Rank,

        //任务ID(上次调价任务的UUID)
        FinishTaskuuid,

        //排名状态
        RankState,

        //更新日期：上次调价任务的结束时间
        UpdateDate

    }
}
