using System.Data.Common;
using System.Runtime.CompilerServices;
using Pro.BidQH360.Model.BidData.ColumnName;
using Pro.BidSqlite.DBLog;
using Pro.BidQH360.Model.BidData;
using Pro.Bidding.SQLite;

namespace Pro.BidQH360.Bll.BidData
{
    /// <summary>
    /// MDBVersion操作BLL
    /// </summary>
    public class BDBVersion : BDBVersionBase
    {

    }
}
