/*
 * Exposes BDBVersionBase under this namespace with no added members.
 */
using Pro.BidShenma.Model.BidReport;

namespace Pro.BidShenma.Bll.BidReport
{
	public class BDBVersion : BDBVersionBase
	{
	}
}
