namespace Pro.BidShenma.Client.BidKeyword.Editor
{
    /// <summary>
    /// 标签备份明细列表的列名（表头的 SortMemberPath 转小写）与它们的筛选所查的表列。
    /// </summary>
    public static class ChooseEnum
    {
        public const string _keyword = "keyword";
        public const string _mt = "mt";
        public const string _device = "device";
        public const string _tabName = "tabname";

        /// <summary>匹配方式筛选所查的列。</summary>
        public const string _mtColumn = "MatchType";

        /// <summary>标签名筛选所查的列。</summary>
        public const string _tabNameColumn = "TabName";

        /// <summary>备份 id 条件的列。</summary>
        public const string _backupUuid = "Backupuuid";
    }

    /// <summary>
    /// 当前登录的用户。
    /// </summary>
    public static class SetAccount
    {
        /// <summary>当前用户的 id（未登录为 0）。</summary>
        public static long GetUserId()
        {
            return Pro.BidShenma.Common.AppGlobal.CurrentUser == null ? 0 : Pro.BidShenma.Common.AppGlobal.CurrentUser.Uid;
        }
    }
}
