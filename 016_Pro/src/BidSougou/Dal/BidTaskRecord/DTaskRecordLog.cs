/*
 * Adds only an empty public constructor, inheriting everything else from DTaskRecordLogBase.
 */
namespace Pro.BidSogou.Dal.BidTaskRecord
{
    /// <summary>
    /// DTaskRecordLog
    /// </summary>	
    public class DTaskRecordLog : DTaskRecordLogBase
    {
        public DTaskRecordLog()
        { }
    }
}
