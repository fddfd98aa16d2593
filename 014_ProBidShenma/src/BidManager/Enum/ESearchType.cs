/*
 * Lists the fields that a keyword search, filter or search template can target. The first members
 * carry Chinese display labels through AttachBinderData. The later ones are bare names used by
 * search conditions and templates. All but the final alias take implicit values in declaration
 * order.
 */
using System;
using Pro.Common;

namespace Pro.BidShenma.BidManager.Enum
{
    public enum ESearchType
    {
        /// <summary>
        /// Values count up from 0 in order, so Device is 0, BiddingStatus 1 and Keyword 3.
        /// Inserting a member here shifts every later value, which matters wherever the number is
        /// stored or compared.
        /// </summary>
        [AttachBinderData("设备类型")]
        Device,
        [AttachBinderData("调价状态")]
        BiddingStatus,
        [AttachBinderData("调价详情")]
        CompleteStatus,
        [AttachBinderData("关键词")]
        Keyword,
        [AttachBinderData("PC原始出价")]
        InitPCPrice,
        [AttachBinderData("PC出价")]
        PCPrice,
        [AttachBinderData("移动原始出价")]
        InitMobilePrice,
        [AttachBinderData("移动出价")]
        MobilePrice,
        [AttachBinderData("调价规则")]
        BidRule,
        [AttachBinderData("标记")]
        Tabs,
        [AttachBinderData("排名变化")]
        PostionChange,
        [AttachBinderData("调价完成时间")]
        FinishDate,
        [AttachBinderData("文件夹规则模式")]
        RuleMode,
        [AttachBinderData("启用/暂停")]
        Pause,
        [AttachBinderData("关键词状态")]
        OnlineStatus,
        [AttachBinderData("调价文件夹")]
        BidFolder,
        [AttachBinderData("匹配模式")]
        MatchType,
        [AttachBinderData("所属组")]
        Group,
        [AttachBinderData("所属计划")]
        Plan,
        [AttachBinderData("访问网址")]
        Visiturl,
        [AttachBinderData("移动访问网址")]
        MobileVisiturl,
        [AttachBinderData("上一位")]
        PreAdUrl,
        [AttachBinderData("下一位")]
        LastAdUrl,
        [AttachBinderData("第一位")]
        FirstAdUrl,
        [AttachBinderData("第二位")]
        SecAdUrl,
        [AttachBinderData("PC质量度")]
        PCQuality,
        [AttachBinderData("移动质量度")]
        MobileQuality,
        [AttachBinderData("运行方式")]
        Ways, //运行方式
        [AttachBinderData("优先等级")]
        Priority, //优先等级
        [AttachBinderData("最高限价")]
        MaxBid, //最高限价
        [AttachBinderData("最高限价类型")]
        MaxBidType, //最高限价类型
        [AttachBinderData("最低限价")]
        MinBid, //最低限价
        [AttachBinderData("超出限价")]
        Strategy, //超出限价
        [AttachBinderData("调词速度")]
        IsEnableEstimate, //调词速度
        [AttachBinderData("目标排名类型")]
        RankType, //目标排名类型
        [AttachBinderData("目标排名")]
        Rank, //目标排名
        [AttachBinderData("地域类型")]
        RegionType, //地域类型
        [AttachBinderData("地域")]
        Region, //地域
        // The search-template conditions also name these (they are read as plain where-lists).
        IP,
        /// <summary>
        /// IP (38), NegativeKeyWord (39), LinkText (40) and LinkUrl (41) carry no AttachBinderData
        /// label, so anything that reads a member's label finds none for them.
        /// </summary>
        NegativeKeyWord,
        LinkText,
        LinkUrl,
        // The fields the bid client's search templates list (MySearchControlItem, SearchTemplateManager).
        AdjustmentOperation,
        /// <summary>
        /// From AdjustmentOperation at 42, these template fields continue the implicit numbering,
        /// with BidKeywordStatus at 43.
        /// </summary>
        BidKeywordStatus,
        BidStatus,
        BidStatusDesc,
        BidWord,
        CreativeBaseStatus,
        CreativeCropType,
        CreativeIdea,
        CreativeMonitorStatus,
        CreativeStatusDesc,
        CreativeSubCropType,
        CreativeTitle,
        DateTime,
        /// <summary>
        /// DeviceType (55) is a separate member from Device (0), not an alias, so the two never
        /// compare equal.
        /// </summary>
        DeviceType,
        DialVolumeSpendMost,
        DialVolumeTargetNum,
        ExtendInfo,
        Flow,
        FolderStatus,
        GroupByType,
        GroupByTypeSign,
        IPAddressProvider,
        IncreasePriceRule,
        IncreaseQuote,
        IncreaseStep,
        ItemIDType,
        /// <summary>
        /// KeywordId (68) likewise differs from Keyword (3).
        /// </summary>
        KeywordId,
        KeywordMathType,
        KeywordOnlineStatus,
        KeywordPauseStatus,
        LinkAddress,
        Location,
        MatchScopeType,
        Mediagroup,
        MobileLinkAddress,
        MobileReplace,
        /// <summary>
        /// NONE is an ordinary member with value 78, not a zero default; default(ESearchType) is
        /// Device.
        /// </summary>
        NONE,
        OpenType,
        PageType,
        PcDynamicCreative,
        PlanPrice,
        PlatformLimitType,
        PlatformPlanStatus,
        PlatformStatus,
        PortrayalStatus,
        PositionStatus,
        QueueNum,
        RankChange,
        RankPriceSwitch,
        RemarkInfo,
        ScheduleSettingType,
        SearchQualityWJSEnum,
        SearchQualityZJSEnum,
        SearchWord,
        SmallPortrayalNumber,
        SmallPortrayalQualifiedType,
        SmallPortrayalStatus,
        Tagstatus,
        TargetLink,
        TargetLinkType,
        /// <summary>
        /// ThresholdKeyword, the last implicit member, is 102. The KeyWord alias after it takes
        /// Keyword's value 3 and renumbers nothing.
        /// </summary>
        ThresholdKeyword,
        // Another name of Keyword; last, so that it does not renumber the members after it.
        KeyWord = Keyword
    }
}
