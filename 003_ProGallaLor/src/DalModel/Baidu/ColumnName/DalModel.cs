/*
 * Names the columns of account, plan, group, idea, keyword and sublink records and of their daily
 * and region reports, one enum per record type. Every enum sets its first member to 0 and numbers
 * the rest implicitly in declaration order, so a member's integer is its position, and the same
 * member name can carry different integers in different enums. IAccount, IGroup and IIdea take
 * EAccount, EGroup and EIdea as params column lists for their select builders and GetList.
 */
namespace Pro.GallaLor.DalModel.Baidu.ColumnName
{
    /// <summary>
    /// 账户列名
    /// </summary>
    public enum EAccount
    {
        /// <summary>
        /// 21 members, so CreateDate is 20; IAccount's select builders, GetList and GetMAccount
        /// accept these as params.
        /// </summary>
        AccountID = 0,
        AccountName,
        AccountSID,
        AccountUuid,
        Balance,
        Cost,
        Payment,
        BudgetType,
        Budget,
        RegionTarget,
        ExcludeIp,
        OpenDomains,
        RegDomains,
        BudgetOfflineTime,
        WeeklyBudget,
        IsDynamicCreative,
        DynamicCreativeParam,
        IsDynamicTagSublink,
        IsDynamicTitle,
        IsDynamicHotRedirect,
        CreateDate
    }

    /// <summary>
    /// 账户分日报表列名
    /// </summary>
    public enum EAccountReport
    {
        /// <summary>
        /// Device is 3 here but 5 in EPlanReport and EGroupReport, 4 in ERegionReport, 9 in
        /// EIdeaReport and 10 in EKeywordReport, so a report column can only be matched across
        /// enums by name.
        /// </summary>
        Reportuuid = 0,
        AccountID,
        AccountName,
        Device,
        Impression,
        Click,
        Cost,
        Ctr,
        Cpc,
        Cpm,
        Conversion,
        ReportDate,
        CreateDate
    }

    /// <summary>
    /// 单元列名
    /// </summary>
    public enum EGroup
    {
        /// <summary>
        /// Starts at the group's own Groupuuid, then Planuuid; CreateDate is 15, and IGroup's
        /// select builders and GetList take these columns.
        /// </summary>
        Groupuuid = 0,
        Planuuid,
        PlanID,
        GroupID,
        GroupName,
        MaxPrice,
        NegativeWords,
        ExactNegativeWords,
        Pause,
        Status,
        PriceRatio,
        AccuPriceFactor,
        WordPriceFactor,
        WidePriceFactor,
        MatchPriceFactorStatus,
        CreateDate
    }

    /// <summary>
    /// 单元分日报表列名
    /// </summary>
    public enum EGroupReport
    {
        /// <summary>
        /// Same prefix as EPlanReport up to Device (5), then GroupID and GroupName before the
        /// metric columns.
        /// </summary>
        Reportuuid = 0,
        AccountID,
        AccountName,
        PlanID,
        PlanName,
        Device,
        GroupID,
        GroupName,
        Impression,
        Click,
        Cost,
        Ctr,
        Cpc,
        Cpm,
        Conversion,
        ReportDate,
        CreateDate
    }

    /// <summary>
    /// 创意列名
    /// </summary>
    public enum EIdea
    {
        /// <summary>
        /// Parent keys lead, plan pair then group pair, so Ideauuid is 4 and IdeaID 5; CreateDate
        /// is 17, and IIdea takes these as its column list.
        /// </summary>
        Planuuid = 0,
        PlanID,
        Groupuuid,
        GroupID,
        Ideauuid,
        IdeaID,
        Title,
        Description1,
        Description2,
        PcDestinationUrl,
        PcDisplayUrl,
        MobileDestinationUrl,
        MobileDisplayUrl,
        Pause,
        Status,
        Temp,
        DevicePreference,
        CreateDate
    }

    /// <summary>
    /// 创意分日报表列名
    /// </summary>
    public enum EIdeaReport
    {
        /// <summary>
        /// Device sits after Title, at 9; Rposition (20) follows Conversion and precedes
        /// ReportDate.
        /// </summary>
        Reportuuid = 0,
        AccountID,
        AccountName,
        PlanID,
        PlanName,
        GroupID,
        GroupName,
        IdeaID,
        Title,
        Device,
        Description1,
        Description2,
        ShowUrl,
        Impression,
        Click,
        Cost,
        Ctr,
        Cpc,
        Cpm,
        Conversion,
        Rposition,
        ReportDate,
        CreateDate
    }

    /// <summary>
    /// 关键词列名
    /// </summary>
    public enum EKeyWord
    {
        /// <summary>
        /// Orders parent keys as both uuids then both ids, unlike EIdea's plan pair then group
        /// pair, and puts KeywordID (4) before Keyworduuid (5); CreateDate is 22.
        /// </summary>
        Planuuid = 0,
        Groupuuid,
        PlanID,
        GroupID,
        KeywordID,
        Keyworduuid,
        Keyword,
        Price,
        PcDestinationUrl,
        MobileDestinationUrl,
        MatchType,
        Pause,
        Status,
        Temp,
        PhraseType,
        Quality,
        Reliable,
        Reason,
        MobileQuality,
        MobileReliable,
        MobileReason,
        WMatchPrefer,
        CreateDate
    }

    /// <summary>
    /// 关键词分日报表列名
    /// </summary>
    public enum EKeywordReport
    {
        /// <summary>
        /// Keyword_KeywordID (7) and KeywordID (8) are separate members with separate values;
        /// Device follows Keyword at 10.
        /// </summary>
        Reportuuid = 0,
        AccountID,
        AccountName,
        PlanID,
        PlanName,
        GroupID,
        GroupName,
        Keyword_KeywordID,
        KeywordID,
        Keyword,
        Device,
        Impression,
        Click,
        Cost,
        Ctr,
        Cpc,
        Cpm,
        Conversion,
        Rposition,
        ReportDate,
        CreateDate
    }

    /// <summary>
    /// 移动子链列名
    /// </summary>
    public enum EMobileSublink
    {
        /// <summary>
        /// Ids lead before uuids here, so PlanID is 0 and Planuuid 2; the four descriptions (9 to
        /// 12) precede the four MobileDescriptionUrl members (13 to 16).
        /// </summary>
        PlanID = 0,
        GroupID,
        Planuuid,
        Groupuuid,
        MobileSublinkuuid,
        MobileSublinkID,
        Pause,
        Status,
        Temp,
        MobileDescription1,
        MobileDescription2,
        MobileDescription3,
        MobileDescription4,
        MobileDescriptionUrl1,
        MobileDescriptionUrl2,
        MobileDescriptionUrl3,
        MobileDescriptionUrl4,
        CreateDate
    }

    /// <summary>
    /// 计划列名
    /// </summary>
    public enum EPlan
    {
        /// <summary>
        /// 26 members ending at CreateDate 25; this Device member is a column name, distinct from
        /// the Device enum type in Pro.GallaLor.Bll.
        /// </summary>
        Planuuid = 0,
        Accountuuid,
        AccountID,
        PlanID,
        PlanName,
        Budget,
        RegionTarget,
        ExcludeIp,
        NegativeWords,
        ExactNegativeWords,
        Schedule,
        BudgetOfflineTime,
        ShowProb,
        Device,
        PriceRatio,
        Pause,
        Status,
        IsDynamicCreative,
        DynCreativeExclusion,
        PlanType,
        IsDynamicTagSublink,
        IsDynamicTitle,
        IsDynamicHotRedirect,
        RmktStatus,
        RmktPriceRatio,
        CreateDate
    }

    /// <summary>
    /// 计划分日报表列名
    /// </summary>
    public enum EPlanReport
    {
        /// <summary>
        /// Same layout as EAccountReport except PlanID (3) and PlanName (4) come before Device,
        /// which moves to 5.
        /// </summary>
        Reportuuid = 0,
        AccountID,
        AccountName,
        PlanID,
        PlanName,
        Device,
        Impression,
        Click,
        Cost,
        Ctr,
        Cpc,
        Cpm,
        Conversion,
        ReportDate,
        CreateDate
    }

    /// <summary>
    /// 搜索词分日报表列名
    /// </summary>
    public enum EQuerywordReport
    {
        /// <summary>
        /// Carries no Cost, Ctr, Cpc, Cpm or Conversion columns; Click (15) is followed by
        /// SearchEngine and ExactMatchExtend, then ReportDate 18 and CreateDate 19.
        /// </summary>
        Reportuuid = 0,
        AccountID,
        AccountName,
        PlanID,
        PlanName,
        Device,
        GroupID,
        GroupName,
        IdeaID,
        Title,
        Description1,
        Description2,
        ShowUrl,
        QueryWord,
        Impression,
        Click,
        SearchEngine,
        ExactMatchExtend,
        ReportDate,
        CreateDate
    }

    /// <summary>
    /// 地域分布报表列名
    /// </summary>
    public enum ERegionReport
    {
        /// <summary>
        /// Device precedes PlanName here, at 4, while EPlanReport places it after, at 5; RegionID
        /// is 8 and Region 9.
        /// </summary>
        Reportuuid = 0,
        AccountID,
        AccountName,
        PlanID,
        Device,
        PlanName,
        GroupID,
        GroupName,
        RegionID,
        Region,
        Impression,
        Click,
        Cost,
        Ctr,
        Cpc,
        Cpm,
        Conversion,
        Rposition,
        ReportDate,
        CreateDate
    }

    /// <summary>
    /// 子链列名
    /// </summary>
    public enum ESublink
    {
        /// <summary>
        /// URLs and descriptions are declared in descending order, so DescriptionUrl5 is 9 and
        /// DescriptionUrl1 13, Description5 14 and Description1 18, unlike EMobileSublink's
        /// ascending order.
        /// </summary>
        PlanID = 0,
        GroupID,
        Planuuid,
        Groupuuid,
        Sublinkuuid,
        SublinkID,
        Pause,
        Status,
        Temp,
        DescriptionUrl5,
        DescriptionUrl4,
        DescriptionUrl3,
        DescriptionUrl2,
        DescriptionUrl1,
        Description5,
        Description4,
        Description3,
        Description2,
        Description1,
        CreateDate
    }
}
