/*
 * AcquireType has three explicitly numbered members; None is 0, the value an unset field holds.
 */
namespace Pro.BidSqlite
{
    public enum AcquireType
    {
        None = 0,
        Read = 1,
        Write = 2
    }
}
