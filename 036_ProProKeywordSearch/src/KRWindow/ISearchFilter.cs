/*
 * Supplies the IKRFilter that the search and service calls take as their filter argument.
 */
namespace Pro.ProKeywordSearch.KRWindow
{
    public interface ISearchFilter
    {
        Service.IKRFilter GetFilter();
    }
}
