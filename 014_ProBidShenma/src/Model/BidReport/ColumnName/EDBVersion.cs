/*
 * Column names of the database version record, from DatabaseID to UpdateTime.
 */
namespace Pro.BidShenma.Model.BidReport.ColumnName
{
    public enum EDBVersion
    {
        DatabaseID,
        DataBaseVer,
        ProgramVer,
        UpdateTime
    }
}
