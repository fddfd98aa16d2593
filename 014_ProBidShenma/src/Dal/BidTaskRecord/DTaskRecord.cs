/*
 * Empty concrete subclass of DTaskRecordBase; every member it exposes comes from that base.
 */
using Pro.BidShenma.Model.BidTaskRecord;
using System.Data.Common;
using System.Windows.Forms;

using Pro.Common;


namespace Pro.BidShenma.Dal.BidTaskRecord
{
    public class DTaskRecord : Pro.BidShenma.Dal.BidTaskRecord.DTaskRecordBase
    {
        public DTaskRecord()
		{

		}
    }
}
