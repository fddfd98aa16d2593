/*
 * Empty subclass whose base, DDBVersionBase, lives in the BidReport namespace rather than
 * BidTaskRecord.
 */
using Pro.BidShenma.Model.BidTaskRecord;
using System.Data.Common;
using System.Windows.Forms;

using Pro.Common;


namespace Pro.BidShenma.Dal.BidTaskRecord
{
    public class DDBVersion : Pro.BidShenma.Dal.BidReport.DDBVersionBase
    {
        public DDBVersion()
		{

		}
    }
}
