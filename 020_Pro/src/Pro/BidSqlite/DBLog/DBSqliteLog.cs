using log4net;

namespace Pro.BidSqlite.DBLog
{
    /// <summary>
    /// Log channels of the SQLite layer: BLL for the business classes of the bidding parts,
    /// DBSqlite for the sessions, locks and commands. Each channel is made on first use.
    /// </summary>
    public class DBSqliteLog
    {
        public static LogLevel CurrentLogLevel = LogLevel.WARN;

        private static ILog Create(string name)
        {
            // Same level values as Pro.Bidding.Log.LogLevel, so the cast keeps the level.
            return new Pro.Bidding.Log.MyLogParent((Pro.Bidding.Log.LogLevel)CurrentLogLevel, null, name).Print;
        }

        public class BLL
        {
            private static ILog print;
            public static ILog Print => print ??= Create("dbsqlite_bll");
        }

        public class DBSqlite
        {
            private static ILog print;
            public static ILog Print => print ??= Create("dbsqlite");
        }
    }

    /// <summary>
    /// Texts for the log lines of the business classes.
    /// </summary>
    public class LogString
    {
        /// <summary>
        /// Names the calling method, so the log line tells where the failure came from.
        /// </summary>
        public static string GetTipString()
        {
            return Caller();
        }

        public static string GetArgNullString()
        {
            return Caller() + ": argument is null";
        }

        private static string Caller()
        {
            // Frame 0 is this method, frame 1 the public one above, frame 2 its caller.
            var method = new System.Diagnostics.StackFrame(2).GetMethod();
            return method == null ? string.Empty : method.DeclaringType?.FullName + "." + method.Name;
        }
    }
}
