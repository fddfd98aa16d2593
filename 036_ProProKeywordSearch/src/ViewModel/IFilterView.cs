/*
 * Gives each filter view a name that can be read and set, which is the only member all filter
 * views share.
 */
namespace Pro.ProKeywordSearch.ViewModel
{
    public interface IFilterView
    {
        string FilterName { get; set; }
    }
}
