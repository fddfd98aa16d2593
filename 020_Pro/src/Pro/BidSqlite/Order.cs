/*
 * Order has two members; Asc is 0, the value an unset field holds.
 */
namespace Pro.BidSqlite
{
    public enum Order
    {
        Asc = 0,
        Desc = 1
    }
}
