namespace Pro.BidQH360.Client.BidKeyword
{
    /// <summary>
    /// 账户树的节点类型
    /// </summary>
    public enum TreeItemType
    {
        /// <summary>
        /// 账户组名（管理账户）
        /// </summary>
        User,

        /// <summary>
        /// 账户
        /// </summary>
        Account,

        /// <summary>
        /// 计划
        /// </summary>
        Plan,

        /// <summary>
        /// 组
        /// </summary>
        Group,

        /// <summary>
        /// 词库查询
        /// </summary>
        SearchGroup,

        /// <summary>
        /// 词库查询端口
        /// </summary>
        SearchBaseGroup,

        /// <summary>
        /// 与之关系A
        /// </summary>
        SearchBaseItem,

        /// <summary>
        /// 与之关系B
        /// </summary>
        SearchBaseValue,

        /// <summary>
        /// 计划属性
        /// </summary>
        SearchAdvanceGroup,

        /// <summary>
        /// 计划属性A
        /// </summary>
        SearchAdvanceValue,

        /// <summary>
        /// 投放圈
        /// </summary>
        BiddingFolderGroup,

        /// <summary>
        /// 投放圈组
        /// </summary>
        BiddingFolder,

        /// <summary>
        /// 省份
        /// </summary>
        Province,

        /// <summary>
        /// 城市
        /// </summary>
        City,

        /// <summary>
        /// 全部地域
        /// </summary>
        AllRegion
    }
}
