/*
 * Adds only an empty public constructor; all other members come from DBidRKeywordRulesBase.
 */
namespace Pro.BidSogou.Dal.BidTaskRecord
{
    /// <summary>
    /// DBidRKeywordRules
    /// </summary>	
    public class DBidRKeywordRules : DBidRKeywordRulesBase
    {
        public DBidRKeywordRules()
        { }
    }
}
