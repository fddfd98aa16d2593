/*
 * Logging levels, numbered explicitly from OFF at 0 to ALL at 6.
 */
using Pro.Common.Attributes;

namespace Pro.GallaLor.Log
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
