/*
 * Log severity levels, running from OFF at 0 up to ALL at 6.
 */
namespace Pro.Bidding.Log
{
    public enum LogLevel
    {
        OFF=0,
        FATAL,
        ERROR,
        WARN,
        INFO,
        DEBUG,
        ALL,
    }
}
