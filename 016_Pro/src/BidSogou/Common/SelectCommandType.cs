/*
 * Three select levels, Lite 0, Default 1 and FullReport 2; an unset value is Lite, not Default.
 */
namespace Pro.BidSogou.Common
{
    public enum SelectCommandType
    {
        Lite,
        Default,
        FullReport
    }
}
