/*
 * Declares three config model classes, each adding no members to its base class.
 */
using Pro.BidShenma.Model.BidReport;
namespace Pro.BidShenma.Model.Config {
    public class MConfig : MConfigBase {
    }
    public class MConfigDetails : MConfigDetailsBase {
    }
    public class MDBVersion : MDBVersionBase {
    }
}
