/*
 * Column names of the keyword landing page day report. Identity columns come first, then the
 * device and date, then one count column per conversion action. There are 27 members, running from
 * 0 to 26.
 */
using Pro.Common;

namespace Pro.BidQH360.Model.BidReport.ColumnName
{
    /// <summary>
    /// 关键词落地页日报
    /// </summary>
    public enum EKeywordDayLandingPageReport
    {
        #region 注意:请不要减少以下枚举项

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

        /// <summary>
        /// TConv1 to TConv3 are the last three columns, 24 to 26.
        /// </summary>
        TConv1,

        TConv2,

        TConv3

        #endregion
    };
}
