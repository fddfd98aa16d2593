/*
 * Restore schedule kinds: EveryDay is 0 and Appoint is 1.
 */
namespace Pro.BidQH360.DBFactory.Model.BidData
{
    public enum ERestoreType
    {
        EveryDay = 0,
        Appoint = 1
    }
}
