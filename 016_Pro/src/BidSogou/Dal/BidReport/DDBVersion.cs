/*
 * Subclasses DDBVersionBase without adding members; all behavior is inherited from that base.
 */
using Pro.Common;
using System.Data.SQLite;
using Pro.BidSogou;

namespace Pro.BidSogou.Dal.BidReport
{
    public class DDBVersion : DDBVersionBase
    {
        

        public DDBVersion()
        {
            
    }
    }
}
