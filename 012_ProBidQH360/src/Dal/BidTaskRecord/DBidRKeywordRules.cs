/*
 * Adds nothing to DBidRKeywordRulesBase: the constructor is empty and all behaviour is inherited.
 */
using System.Data.SQLite;
using Pro.BidQH360.Model.BidTaskRecord;
using Pro.BidSqlite;

namespace Pro.BidQH360.Dal.BidTaskRecord
    {
    public class DBidRKeywordRules : DBidRKeywordRulesBase
        {
        public DBidRKeywordRules()
            { }
        }
    }
