/*
 * Declares the callback type that the GetDbDataReader members of IAccount, IGroup, IIdea and
 * ICustomDbOper accept, receiving a DbDataReader.
 */
using System.Data.Common;

namespace Pro.BidSqlite
{
    public delegate void IDbDataReaderCallBack(DbDataReader read);
}
