/*
 * Holds throttle settings as public fields; the constructor zeros both delays and the retry count,
 * empties the label and sets the interval to 1000 ms.
 */
namespace Options
{
    class ThrottleOptions
    {
        public double StartDelay;
        public double EndDelay;
        public string Label;
        public int RetryCount;
        public int IntervalMs;
        public ThrottleOptions()
        {
            StartDelay = 0;
            EndDelay = 0;
            Label = string.Empty;
            RetryCount = 0;
            IntervalMs = 1000;
        }
    }
}
