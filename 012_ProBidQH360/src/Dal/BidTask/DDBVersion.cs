/*
 * Declares DDBVersion, adding only an empty constructor to DDBVersionBase.
 */
using Pro.BidSqlite;



namespace Pro.BidQH360.Dal.BidTask
{

    public class DDBVersion : DDBVersionBase
    {

        public DDBVersion()
        {

        }

    }
}
