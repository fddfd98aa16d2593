/*
 * Version record fields: DatabaseID 0, DataBaseVer 1, ProgramVer 2, UpdateTime 3.
 */
namespace Pro.BidSogou.Model.BidData.ColumnName
{
    public enum EDBVersion
    {
        DatabaseID,
        DataBaseVer,
        ProgramVer,
        UpdateTime
    }
}
