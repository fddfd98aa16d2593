/*
 * Holds one shared launcher logger, built on first access from the current Level and the executing
 * assembly's name unless a logger was assigned first.
 */
namespace Pro.Launcher.Logging
{
    internal class LauncherLog
    {
        private static readonly string AssemblyName;
        private static Pro.Common.Log.LogLevel _level;
        private static Pro.Common.Log.MyLogParent _logger;

        public static Pro.Common.Log.LogLevel Level
        {
            get { return _level; }
            set { _level = value; }
        }

        public static Pro.Common.Log.MyLogParent Logger
        {
            get
            {
                // Set Level before Logger is first read, because only the level at that moment is
                // passed to the new logger.
                if (_logger == null) _logger = new Pro.Common.Log.MyLogParent(Level, AssemblyName);
                return _logger;
            }
            set { _logger = value; }
        }

        static LauncherLog()
        {
            AssemblyName = System.Reflection.Assembly.GetExecutingAssembly().GetName().Name;
            _level = Pro.Common.Log.MyLogParent.DefaultLogLevel;
        }
    }
}
