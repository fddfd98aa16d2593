/*
 * Names each column of a Report record, from Reportuuid through CreateTime.
 */
namespace Pro.BidSogou.Model.BidData.ColumnName
{
    public enum EReport
    {
        Reportuuid,
        AccountID,
        ReportType,
        StartDate,
        EndData,
        UpdateTime,
        CreateTime
    }
}
