namespace Pro.BidQH360.Model.BidData
{
    public class MKTabRuleBackupDetail : MKTabRuleBackupDetailBase
    {
    }
}
