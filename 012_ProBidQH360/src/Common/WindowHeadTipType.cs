/*
 * Window header tip kinds; only TabSetting = 0 exists.
 */
namespace Pro.BidQH360.Common
{
    public enum WindowHeadTipType
    {
        TabSetting = 0
    }
}
