/*
 * Adds only an empty public constructor, inheriting everything else from DBidRKeywordBase.
 */
namespace Pro.BidSogou.Dal.BidTaskRecord
{
    /// <summary>
    /// DBidRKeyword
    /// </summary>	
    public class DBidRKeyword : DBidRKeywordBase
    {
        public DBidRKeyword()
        { }
    }
}
