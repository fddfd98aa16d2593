/*
 * Declares DKTabBackupDetail, which adds nothing to what DKTabBackupDetailBase provides.
 */
using Pro.BidSqlite;
using Pro.BidQH360.Model.BidData;
using System.Data.Common;
using Pro.Bidding.SQLite;
using System.Windows;

namespace Pro.BidQH360.Dal.BidData
{
    public class DKTabBackupDetail : DKTabBackupDetailBase
    {
    }
}
