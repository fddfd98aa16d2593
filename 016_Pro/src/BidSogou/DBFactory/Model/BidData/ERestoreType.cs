/*
 * Restore schedule kinds: EveryDay 0, Appoint 1; an unset value is EveryDay.
 */
namespace Pro.BidSogou.DBFactory.Model.BidData
{
    public enum ERestoreType
    {
        EveryDay,
        Appoint
    }
}
