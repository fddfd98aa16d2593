/*
 * Declares BIdea as a subclass of BIdeaBase that adds no members of its own.
 */
using System.Collections.Concurrent;
using System.Data.Common;
using Pro.Bidding.SQLite;
using Pro.BidSqlite.DBLog;
using Pro.BidQH360.Model.BidData;
using Pro.BidQH360.Model.BidData.ColumnName;
using System.Runtime.CompilerServices;

namespace Pro.BidQH360.Bll.BidData
{
    public class BIdea : BIdeaBase
    {
    }
}
