/*
 * Numbers report file fields from 0 to 11: account, path and name, report kind, date range and
 * timestamps.
 */
namespace Pro.Model.ShenmaReport
{
    public enum EReportFile
    {
        Reportuuid = 0,
        AccountID,
        FilePath,
        AccountName,
        ReportType,
        ReportLevel,
        ReportSummaryType,
        FileName,
        StartDate,
        EndData,
        CreateTime,
        UpdateTime
    }
}
