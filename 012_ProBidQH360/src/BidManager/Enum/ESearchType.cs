/*
 * Fields a keyword search or filter can target. Members 0 to 37 carry a display label through
 * AttachBinderData. The members after Region have neither a label nor an explicit value, so they
 * count on from 38.
 */
using Pro.Common;
using System;

namespace Pro.BidQH360.BidManager.Enum
{
    /// <summary>
    /// 搜索类型
    /// </summary>
    public enum ESearchType
    {
        [AttachBinderData("设备类型")]
        Device = 0,

        [AttachBinderData("调价状态")]
        BiddingStatus = 1,

        [AttachBinderData("调价详情")]
        CompleteStatus = 2,

        [AttachBinderData("关键词")]
        Keyword = 3,

        /// <summary>
        /// The original price and the current price are separate fields, and PC and mobile each
        /// have their own pair, 4 to 7.
        /// </summary>
        [AttachBinderData("PC原始出价")]
        InitPCPrice = 4,

        [AttachBinderData("PC出价")]
        PCPrice = 5,

        [AttachBinderData("移动原始出价")]
        InitMobilePrice = 6,

        [AttachBinderData("移动出价")]
        MobilePrice = 7,

        [AttachBinderData("调价规则")]
        BidRule = 8,

        [AttachBinderData("标记")]
        Tabs = 9,

        /// <summary>
        /// Rank change between bids, spelled PostionChange as declared.
        /// </summary>
        [AttachBinderData("排名变化")]
        PostionChange = 10,

        [AttachBinderData("调价完成时间")]
        FinishDate = 11,

        /// <summary>
        /// Selects on the folder rule mode, whose values are held by ERuleMode.
        /// </summary>
        [AttachBinderData("文件夹规则模式")]
        RuleMode = 12,

        [AttachBinderData("启用/暂停")]
        Pause = 13,

        [AttachBinderData("关键词状态")]
        OnlineStatus = 14,

        [AttachBinderData("调价文件夹")]
        BidFolder = 15,

        [AttachBinderData("匹配模式")]
        MatchType = 16,

        [AttachBinderData("所属组")]
        Group = 17,

        [AttachBinderData("所属计划")]
        Plan = 18,

        [AttachBinderData("PC访问网址")]
        Visiturl = 19,

        [AttachBinderData("移动访问网址")]
        MobileVisiturl = 20,

        /// <summary>
        /// Fields 21 to 24 match by the ad URL in a neighbouring or fixed ranking slot.
        /// </summary>
        [AttachBinderData("上一位")]
        PreAdUrl = 21,

        [AttachBinderData("下一位")]
        LastAdUrl = 22,

        [AttachBinderData("第一位")]
        FirstAdUrl = 23,

        [AttachBinderData("第二位")]
        SecAdUrl = 24,

        [AttachBinderData("PC质量度")]
        PCQuality = 25,

        [AttachBinderData("移动质量度")]
        MobileQuality = 26,

        [AttachBinderData("运行方式")]
        Ways = 27,

        [AttachBinderData("优先等级")]
        Priority = 28,

        /// <summary>
        /// Fields 29 to 37 mirror the bid rule settings: price limits, the over-limit strategy, bid
        /// speed, target rank and region.
        /// </summary>
        [AttachBinderData("最高限价")]
        MaxBid = 29,

        [AttachBinderData("最高限价类型")]
        MaxBidType = 30,

        [AttachBinderData("最低限价")]
        MinBid = 31,

        [AttachBinderData("超出限价")]
        Strategy = 32,

        [AttachBinderData("调词速度")]
        IsEnableEstimate = 33,

        [AttachBinderData("目标排名类型")]
        RankType = 34,

        [AttachBinderData("目标排名")]
        Rank = 35,

        [AttachBinderData("地域类型")]
        RegionType = 36,

        [AttachBinderData("地域")]
        Region = 37,

        // The fields the bid client's search templates list (MySearchControlItem, SearchTemplateManager).
        AcceptOfficePhone,
        /// <summary>
        /// AcceptOfficePhone above takes 38 and AcceptUnit 39. Each later member adds one, so
        /// inserting or reordering shifts every later value and changes any number that was stored
        /// or compared. These members get no label from AttachBinderData.
        /// </summary>
        AcceptUnit,
        AcceptUser,
        BOEClassName,
        BOEFrom,
        BOEName,
        BOEPublishTypeId,
        BidAgencyName,
        BidCategory,
        BidFee,
        BidFeeChargeTypeName,
        BidSection,
        BidSource,
        BidStatus,
        BidStatusDesc,
        BidTime,
        BidType,
        BiddingArea,
        BiddingAreaDisplayName,
        BiddingMode,
        BuildPlaceName,
        Buyers,
        CommitTimePeriod,
        Deadline,
        DeviceKey,
        ExpertCount,
        FolderId,
        InviteTenderPrice,
        KeywordMathType,
        /// <summary>
        /// KeywordOnLineStatus here is a separate member from OnlineStatus, 14, so the two never
        /// compare equal.
        /// </summary>
        KeywordOnLineStatus,
        KeywordPause,
        KeywordPauseDesc,
        KeywordPlatWord,
        KeywordStatus,
        KeywordStatusDesc,
        KeywordTag,
        KnowMethod,
        KnowType,
        LimitTimePeriod,
        OwnerName,
        PlanBidMobilePrice,
        PlanBidWebPrice,
        PlanLimitStatus,
        PlanLimitStatusDesc,
        PlanMobileLimitPrice,
        PlanNetworkTraffic,
        PlanOriginalAuthorMobilePrice,
        PlanOriginalAuthorWebPrice,
        PlanStatus,
        PlanStatusDesc,
        PlanTraffic,
        PlanType,
        PlanWebLimitPrice,
        Price,
        PubTimePeriod,
        PurCompareMethod,
        PurType,
        PurchaseUnit,
        RankChange,
        RankClass,
        RankInterval,
        RankOnline,
        RankSchedule,
        RankStatus,
        RatePrice,
        Relaters,
        Suppliers,
        WinMethodName,
        WinSupplierCountEnum,
        /// <summary>
        /// The last member, WinSuppliers, is 107.
        /// </summary>
        WinSuppliers
    }
}
