/*
 * Defines the searchable columns for the four levels of ad entity (plan, group, keyword and idea).
 * Each member is tagged with its level, the kind of value it takes, a field name and a Chinese
 * label. Values are implicit, so they run 0 through 26 in declaration order, grouped by level.
 */
using System;
using Pro.Common.Attributes;

namespace Pro.ProBiddingAd.Shenma.Common
{
    /// <summary>
    /// Field names such as Status, Tag and OnlineStatus repeat across levels, so the level in each
    /// attribute is what tells PStatus apart from GStatus or KStatus.
    /// </summary>
    public enum MSearchColumns
    {
        #region 计划
        /// <summary>
        /// Status, Tag, OnlineStatus and MatchType columns use Radio; names, titles, descriptions
        /// and URLs use Text; budget and prices use Decimal.
        /// </summary>
        [AttachSearchColumnData(SearchColumnType.Plan, SearchColumnValueType.Radio, "Status", "计划启用/暂停")]
        PStatus,//计划启用/暂停
        [AttachSearchColumnData(SearchColumnType.Plan, SearchColumnValueType.Radio, "Tag", "计划编辑状态")]
        PTag,//计划编辑状态
        [AttachSearchColumnData(SearchColumnType.Plan, SearchColumnValueType.Text, "PlanName", "计划名称")]
        PName,//计划名称
        [AttachSearchColumnData(SearchColumnType.Plan, SearchColumnValueType.Decimal, "Budget", "计划预算")]
        PBudget,//计划预算
        [AttachSearchColumnData(SearchColumnType.Plan, SearchColumnValueType.Radio, "OnlineStatus", "计划审核状态")]
        POnlineStatus,//计划审核状态（通过等）
        /// <summary>
        /// Only the plan level has Date columns, and its start and end dates are the members valued
        /// 5 and 6.
        /// </summary>
        [AttachSearchColumnData(SearchColumnType.Plan, SearchColumnValueType.Date, "StartDate", "开始时间")]
        PStartDate,//开始时间
        [AttachSearchColumnData(SearchColumnType.Plan, SearchColumnValueType.Date, "EndDate", "结束时间")]
        PEndDate,//结束时间
        #endregion

        #region 组
        /// <summary>
        /// Group columns take values 7 to 11, and inserting any member above shifts every later
        /// number.
        /// </summary>
        [AttachSearchColumnData(SearchColumnType.Group, SearchColumnValueType.Radio, "Status", "组启用/暂停")]
        GStatus,//组启用/暂停
        [AttachSearchColumnData(SearchColumnType.Group, SearchColumnValueType.Radio, "Tag", "组编辑状态")]
        GTag,//组编辑状态
        [AttachSearchColumnData(SearchColumnType.Group, SearchColumnValueType.Text, "GroupName", "组名称")]
        GName,//组名称
        [AttachSearchColumnData(SearchColumnType.Group, SearchColumnValueType.Decimal, "Price", "组出价")]
        GPrice,//组出价
        [AttachSearchColumnData(SearchColumnType.Group, SearchColumnValueType.Radio, "OnlineStatus", "组审核状态")]
        GOnlineStatus,//组审核状态（通过等）
        #endregion

        #region 关键词
        /// <summary>
        /// Keyword columns run 12 to 18, ending with KMathType, whose field name string is
        /// MatchType.
        /// </summary>
        [AttachSearchColumnData(SearchColumnType.Keyword, SearchColumnValueType.Radio, "Status", "关键词启用/暂停")]
        KStatus,//关键词启用/暂停
        [AttachSearchColumnData(SearchColumnType.Keyword, SearchColumnValueType.Radio, "Tag", "关键词编辑状态")]
        KTag,//关键词编辑状态
        [AttachSearchColumnData(SearchColumnType.Keyword, SearchColumnValueType.Text, "Keyword", "关键词名称")]
        KKeyword,//关键词名称
        [AttachSearchColumnData(SearchColumnType.Keyword, SearchColumnValueType.Radio, "OnlineStatus", "关键词审核状态")]
        KOnlineStatus,//关键词审核状态
        [AttachSearchColumnData(SearchColumnType.Keyword, SearchColumnValueType.Decimal, "Price", "关键词出价")]
        KPrice,//关键词出价
        [AttachSearchColumnData(SearchColumnType.Keyword, SearchColumnValueType.Text, "Url", "关键词访问URL")]
        KUrl,//关键词访问URL
        [AttachSearchColumnData(SearchColumnType.Keyword, SearchColumnValueType.Radio, "MatchType", "关键词匹配方式")]
        KMathType,//关键词匹配方式
        #endregion

        #region 创意
        /// <summary>
        /// Idea columns run 19 to 26, making this the largest level with eight members, five of
        /// them Text.
        /// </summary>
        [AttachSearchColumnData(SearchColumnType.Idea, SearchColumnValueType.Radio, "Status", "创意启用/暂停")]
        IStatus,//创意启用/暂停
        [AttachSearchColumnData(SearchColumnType.Idea, SearchColumnValueType.Radio, "Tag", "创意编辑状态")]
        ITag,//创意编辑状态
        [AttachSearchColumnData(SearchColumnType.Idea, SearchColumnValueType.Text, "Title", "创意标题")]
        ITitle,//创意标题
        [AttachSearchColumnData(SearchColumnType.Idea, SearchColumnValueType.Text, "Description1", "创意描述1")]
        IDescription1,//创意描述1
        [AttachSearchColumnData(SearchColumnType.Idea, SearchColumnValueType.Text, "Description2", "创意描述2")]
        IDescription2,//创意描述2
        [AttachSearchColumnData(SearchColumnType.Idea, SearchColumnValueType.Text, "VisitUrl", "创意访问URL")]
        IVisitUrl,//创意访问URL
        [AttachSearchColumnData(SearchColumnType.Idea, SearchColumnValueType.Text, "ShowUrl", "创意显示URL")]
        IShowUrl,//创意显示URL
        [AttachSearchColumnData(SearchColumnType.Idea, SearchColumnValueType.Radio, "OnlineStatus", "创意审核状态")]
        IOnlineStatus//创意审核状态
        #endregion
    }
}
