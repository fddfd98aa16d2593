/*
 * The same four version fields as the other EDBVersion lists, numbered 0 to 3.
 */
namespace Pro.BidSogou.Model.BidReport.ColumnName
{
    public enum EDBVersion
    {
        DatabaseID,
        DataBaseVer,
        ProgramVer,
        UpdateTime
    }
}
