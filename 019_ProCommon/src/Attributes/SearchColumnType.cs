namespace Pro.Common.Attributes
{
    /// <summary>
    /// The level or kind of column a search filter applies to.
    /// </summary>
    public enum SearchColumnType
    {
        NotDefined,
        Normal,
        Other,
        其他,
        Text,
        String,
        DefaultString,
        IdSearch,
        NameSearch,
        Campaign,
        Plan,
        PlanName,
        PlanAttach,
        MainPlan,
        TypePlan,
        CHuangYiPlan,
        Group,
        GroupName,
        GroupAttach,
        MainGroup,
        TypeGroup,
        CHuangYiUnit,
        Keyword,
        KeyWord,
        Idea,
        Creative,
        SubLink,
        Sublink,
        Sitelinks,
        Mobile,
        Phone,
        MPhone,
        APP,
        App,
        APPExt,
        AdvanceApp,
        AdvancedApp,
        AdvanceImgLink,
        AdvancedImgLink,
        AdvancedCss,
        Type_AdvancedCss,
        AdvancedGolden,
        AdvancedThematic
    }
}
