/*
 * Holds one shared log level and one MyLogParent, which is created from that level and the
 * assembly name on the first GetLogParent call unless SetLogParent supplied one first.
 */
using Pro.Common.Log;

namespace App.Logging
{
    class LogHolder
    {
        private static readonly string AssemblyName = System.Reflection.Assembly.GetExecutingAssembly().GetName().Name;
        private static LogLevel _LogLevel = MyLogParent.DefaultLogLevel;
        private static MyLogParent _LogParent = null;

        public static LogLevel GetLogLevel()
        {
            return _LogLevel;
        }

        public static void SetLogLevel(LogLevel value)
        {
            _LogLevel = value;
        }

        public static MyLogParent GetLogParent()
        {
            // The level is passed only at creation, so SetLogLevel does not rebuild an existing
            // parent. Setting the parent to null makes the next call create a new one.
            if (_LogParent == null)
            {
                _LogParent = new MyLogParent(GetLogLevel(), AssemblyName);
            }
            return _LogParent;
        }

        public static void SetLogParent(MyLogParent value)
        {
            _LogParent = value;
        }
    }
}
