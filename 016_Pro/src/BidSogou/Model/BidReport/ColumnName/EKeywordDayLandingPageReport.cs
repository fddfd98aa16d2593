/*
 * Daily landing page report fields: ids and Searchword first, Device at 6 and ReportDate at 7.
 * Nineteen action counts follow, from ClickWx (8) to TConv3 (26). Ids here use the Id spelling,
 * not ID.
 */
namespace Pro.BidSogou.Model.BidReport.ColumnName
{
    public enum EKeywordDayLandingPageReport
    {
        AccountId,
        PlanId,
        GroupId,
        KeywordId,
        IdeaId,
        Searchword,
        Device,
        ReportDate,
        ClickWx,
        ClickBtnWx,
        CopyWx,
        OpenWx,
        ScanWx,
        Submit,
        Phone,
        Download,
        Register,
        Login,
        Dialogue,
        Cart,
        Order,
        Payment,
        Signup,
        Activity,
        TConv1,
        TConv2,
        TConv3
    }
}
