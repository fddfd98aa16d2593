/*
 * Column names of a keyword's daily landing-page report. The IDs, search word, device and date
 * come first. Then comes one count column per visitor action, from ClickWx to TConv3.
 */
namespace Pro.BidShenma.Model.BidReport.ColumnName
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
