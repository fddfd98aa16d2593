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
        // The numbers are those the saved search templates (Shenma_SearchTemplate.dat) hold.
        KeyWord = 23,
        Idea,
        SubLink = 26,
        Mobile = 29,
        APP = 32,
        AdvanceApp = 35,
        AdvanceImgLink = 37,
        AdvancedCss = 39,
        Type_AdvancedCss,
        AdvancedGolden,
        AdvancedThematic,
        // Other names the search rows and their readers use for the same levels (the column
        // attributes name the first): the value a row is written with is the one it is read by.
        Keyword = KeyWord,
        Creative = AdvanceImgLink,
        Sublink = SubLink,
        Sitelinks = SubLink,
        Phone = Mobile,
        MPhone = Mobile,
        App = APP,
        APPExt = AdvanceApp,
        AdvancedApp = AdvanceApp,
        AdvancedImgLink = AdvanceImgLink
    }
}
