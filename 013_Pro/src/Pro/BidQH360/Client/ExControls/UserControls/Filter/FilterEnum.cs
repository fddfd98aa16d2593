/*
 * Filter kinds passed as FilterDelegate's valueType, with implicit values from DigitFilter 0 to
 * RegionFilter 10, so inserting a member shifts every later value.
 */
namespace Pro.BidQH360.Client.ExControls.UserControls.Filter
{
    public enum FilterEnum
    {
        DigitFilter,

        EnumFilter,

        EnumDigitFilter,

        EnumDigitFilterEx,

        TextFilter,

        RadioFilter,

        DateFilter,

        QualityFilter,

        TipFilter,

        TabsFilter,

        RegionFilter
    }   
}
