/*
 * Adds nothing to DKeywordAnalysisPostionBase: the constructor is empty and every behaviour is
 * inherited.
 */
using System.Data.SQLite;
using Pro.BidQH360.Model.BidTaskRecord;
using Pro.BidSqlite;

namespace Pro.BidQH360.Dal.BidTaskRecord
    {
    public class DKeywordAnalysisPostion : DKeywordAnalysisPostionBase
        {
        public DKeywordAnalysisPostion()
            { }
        }
    }
