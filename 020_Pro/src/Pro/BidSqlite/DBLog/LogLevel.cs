/*
 * LogLevel runs in rising numeric order from OFF = 0 up to ALL = 6.
 */
namespace Pro.BidSqlite.DBLog
{
    public enum LogLevel
    {
        OFF = 0,
        FATAL = 1,
        ERROR = 2,
        WARN = 3,
        INFO = 4,
        DEBUG = 5,
        ALL = 6
    }
}
