/*
 * Two callback signatures: one receives a DbDataReader, the other a DBNonQueryEvent.
 */
using System.Data.Common;

namespace Pro.BidSqlite
{
    public delegate void DBDataReaderCallBack(DbDataReader read);

    public delegate void DBNonQueryCallBack(DBNonQueryEvent queryEvent);
}
