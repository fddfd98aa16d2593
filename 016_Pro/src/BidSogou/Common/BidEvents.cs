namespace Pro.BidSogou.Common
{
    /// <summary>
    /// 竞价业务层写日志、抛异常时用的提示文字。
    /// </summary>
    public static class BidEvents
    {
        public const string Log2817 = "修改标签失败：";
        public const string EditTabError = "批量修改标签发生异常：";
        public const string Bll2836 = "插入的标签为空！";
        public const string Bll2840 = "插入新标签失败！";
        public const string Bll2942 = "标签导入数据库失败！";
        public const string BidLog100003 = "同步线上标签失败：";
    }

    /// <summary>
    /// 数据库键的标记：同一标记的编辑操作共用一个事务连接。
    /// </summary>
    public static class BaseEvents
    {
        /// <summary>
        /// 编辑关键词数据（规则、标签）时的连接标记，与 BBidKeywordRules 的编辑相同。
        /// </summary>
        public const string TagBidKeywordOpString = "edit_data_key";
    }
}
