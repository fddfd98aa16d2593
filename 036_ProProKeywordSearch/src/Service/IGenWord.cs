/*
 * Generates an array of words from a site string and a keyword string.
 */
namespace Pro.ProKeywordSearch.Service
{
    public interface IGenWord
    {
        string[] Gen(string site,string kw);
    }
}
