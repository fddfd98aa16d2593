using System.Windows;

namespace Pro.BidShenma.Client.BidKeyword
{
    /// <summary>
    /// Numbers follow tree depth for User through Group, then the filter and region kinds.
    /// </summary>
    public enum TreeItemType
    {
        User = 0,             // 用户
        Account = 1,          // 账户
        Plan = 2,             // 推广计划
        Group = 3,            // 推广组
        /// <summary>
        /// Values from 4 upward are filter, folder and region nodes, not account hierarchy.
        /// </summary>
        SearchGroup = 4,      // 快捷筛选组
        SearchBaseGroup = 5,  // 基础筛选项组
        SearchBaseItem = 6,   // 基础筛选项
        SearchBaseValue = 7,  // 基础筛选值
        SearchAdvanceGroup = 8, // 高级筛选组
        SearchAdvanceValue = 9, // 高级筛选值项
        BiddingFolderGroup = 10,  // 自动出价状态文件夹组
        BiddingFolder = 11, //自动出价状态文件夹
        /// <summary>
        /// Province and City nest under AllRegion in region trees.
        /// </summary>
        Province = 12, // 省
        City = 13,     // 市
        AllRegion = 14, // 全部地域
    }
}
