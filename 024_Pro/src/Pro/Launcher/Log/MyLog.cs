/*
 * Gives the launcher one shared logger named after this assembly. It is built on the first read of
 * Log with the LogLevel held at that moment, and assigning Log replaces it outright.
 */
using System.Reflection;
using Pro.Common.Log;

namespace Pro.Launcher.Log
{
    class MyLog
    {
        private static readonly string name = Assembly.GetExecutingAssembly().GetName().Name;


        private static LogLevel _logLevel = MyLogParent.DefaultLogLevel;

        public static LogLevel LogLevel
        {
            get { return MyLog._logLevel; }
            set { MyLog._logLevel = value; }
        }

        private static MyLogParent _log;

        public static MyLogParent Log
        {
            get
            {
                if (_log == null)
                    _log = new MyLogParent(LogLevel, name);
                return MyLog._log;
            }
            set { MyLog._log = value; }
        }
    }
}
