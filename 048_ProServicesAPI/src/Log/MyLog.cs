/*
 * Keeps a static logger and level for the service API, building the logger on first read.
 */
using Pro.Common.Log;

namespace Pro.ServicesAPI.Log 
{
    internal class MyLog
    {
        private static LogLevel _logLevel = MyLogParent.DefaultLogLevel;

        private static MyLogParent _log;

        public static LogLevel LogLevel
        {
            get
            {
                return _logLevel;
            }
            set
            {
                _logLevel = value;
            }
        }

        public static MyLogParent Log
        {
            get
            {
                // LogLevel is passed only here, so set it before the first read; assigning null
                // makes the next read build a new logger.
                if (_log == null)
                    _log = new MyLogParent(LogLevel, "ProServicesAPI");
                return _log;
            }
            set
            {
                _log = value;
            }
        }
    }
}
