/*
 * Tab fields: UUID 0, TabID 1, TabName 2, IDType 3, TabColor 4.
 */
namespace Pro.BidSogou.Model.BidData.ColumnName
{
    public enum ETabs
    {
        UUID,
        TabID,
        TabName,
        IDType,
        TabColor
    }
}
