/*
 * Adds only an empty public constructor; all other members come from DTaskRecordBase.
 */
namespace Pro.BidSogou.Dal.BidTaskRecord
{
    /// <summary>
    /// DTaskRecord
    /// </summary>	
    public class DTaskRecord : DTaskRecordBase
    {
        public DTaskRecord()
        { }
    }
}
