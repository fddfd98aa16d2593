using System.Collections.ObjectModel;

namespace Pro.Bidding.Model.Manager
{
    /// <summary>
    /// The regions a region picker lists: the provinces, each with its cities.
    /// </summary>
    public class MBidRegionItemViews
    {
        public ObservableCollection<MBidRegionItemView> Provinces { get; set; } = new ObservableCollection<MBidRegionItemView>();
    }

    /// <summary>
    /// One province or city of a region picker; a city's ParentItem is its province.
    /// </summary>
    public class MBidRegionItemView
    {
        public int RegionCode { get; set; }

        public string RegionText { get; set; }

        public bool IsSelected { get; set; }

        public MBidRegionItemView ParentItem { get; set; }

        public ObservableCollection<MBidRegionItemView> Citys { get; set; }
    }
}
