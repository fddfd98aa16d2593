/*
 * One daily time window: an ID plus start and end minutes.
 */
namespace Pro.Bidding.Model
{
    public class TimeInterval
    {
        public long IntervalID { get; set; }
        public long IntervalStart { get; set; }
        public long IntervalEnd { get; set; }
    }
}
