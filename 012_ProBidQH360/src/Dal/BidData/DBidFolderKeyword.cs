/*
 * Declares DBidFolderKeyword with an empty body, so every member is inherited from
 * DBidFolderKeywordBase.
 */
using Pro.BidQH360.Model.BidData;
using Pro.BidSqlite;
using System.Data.Common;
using System.Data.SQLite;

namespace Pro.BidQH360.Dal.BidData
{
    public class DBidFolderKeyword : DBidFolderKeywordBase
    {
        
    }
}
