/*
 * Version fields again: DatabaseID 0 through UpdateTime 3.
 */
namespace Pro.BidSogou.Model.BidTask.ColumnName
{
    public enum EDBVersion
    {
        DatabaseID,
        DataBaseVer,
        ProgramVer,
        UpdateTime
    }
}
