/*
 * Numbers the fields of an account report from 0 to 8: id, date, account, then five metrics.
 */
namespace Pro.Model.ShenmaReport
{
    public enum EReportAccountData
    {
        ReportUuid = 0,
        ReportDate,
        AccountID,
        AccountName,

        RCost,
        RCpc,
        RClick,
        RCtr,
        RImpression
    }
}
