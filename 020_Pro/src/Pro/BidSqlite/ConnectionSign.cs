/*
 * ConnectionSign has two members; OR is 0, so an unset field holds OR.
 */
namespace Pro.BidSqlite
{
    public enum ConnectionSign
    {
        OR = 0,
        And = 1
    }
}
