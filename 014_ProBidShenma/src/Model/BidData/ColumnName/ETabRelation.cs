/*
 * Column names that link a tab relation ID to a tab ID.
 */
namespace Pro.BidShenma.Model.BidData.ColumnName
{
    public enum ETabRelation
    {
        TabRelationID,
        TabID
    }
}
