namespace Pro.BidSogou.Model.BidData
{
    /// <summary>
    /// 关键词替换（出价时用替换词去搜索）列表的一行：序号、关键词、当前替换词及修改前的替换词。
    /// </summary>
    public class KeywordReplaceItem
    {
        public int Index { get; set; }

        public long KeywordId { get; set; }

        public string Keyword { get; set; }

        public string ReplaceKeyword { get; set; }

        public string ReplaceKeywordBackup { get; set; }
    }
}
