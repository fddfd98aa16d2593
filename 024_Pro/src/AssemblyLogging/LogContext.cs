/*
 * Keeps one assembly's logging state in static fields: its simple name and a log level, both set
 * by the static constructor, and a log parent built from them on demand.
 */
namespace AssemblyLogging
{
    internal class LogContext
    {
        private static readonly string assemblyName;

        public static Pro.Common.Log.LogLevel GetCurrentLogLevel()
        {
            return currentLogLevel;
        }

        private static Pro.Common.Log.LogLevel currentLogLevel;

        public static void SetCurrentLogLevel(Pro.Common.Log.LogLevel o)
        {
            currentLogLevel = o;
        }

        /// <summary>
        /// 本程序集的核心日志父对象——工具日志父对象
        /// </summary>
        public static Pro.Common.Log.MyLogParent GetLogParent()
        {
            // Built only on first use, from the level current at that moment, so a later level
            // change does not rebuild it; passing null to SetLogParent makes the next call build a
            // new one.
            if (logParent == null) logParent = new Pro.Common.Log.MyLogParent(GetCurrentLogLevel(), assemblyName);

            return logParent;
        }

        /// <summary>
        /// 本程序集的核心日志父对象——工具日志父对象
        /// </summary>
        public static void SetLogParent(Pro.Common.Log.MyLogParent o)
        {
            logParent = o;
        }

        /// <summary>
        /// 本程序集的核心日志父对象——工具日志父对象
        /// </summary>
        private static Pro.Common.Log.MyLogParent logParent;

        static LogContext()
        {
            // Resolves to the assembly that contains this class, and that name is what the log
            // parent receives.
            assemblyName = System.Reflection.Assembly.GetExecutingAssembly().GetName().Name;
            currentLogLevel = Pro.Common.Log.MyLogParent.DefaultLogLevel;
        }
    }
}
