using System.IO;
using log4net;
using log4net.Appender;
using log4net.Config;
using log4net.Layout;
using log4net.Repository.Hierarchy;

namespace Pro.Common.Log
{
    /// <summary>
    /// A log4net logger of its own (own repository, so its level is its own) that writes one file a day under
    /// "Log/&lt;appender name&gt;/" beside the program.
    /// </summary>
    public class MyLogParent
    {
        /// <summary>
        /// The level new loggers get unless told otherwise.
        /// </summary>
        public static LogLevel DefaultLogLevel = LogLevel.WARN;

        public MyLogParent(LogLevel level, string aAppenderName)
        {
            Print = CreateLogger(level, aAppenderName);
        }

        public ILog Print { get; set; }

        private static ILog CreateLogger(LogLevel level, string appenderName)
        {
            var repository = LogManager.CreateRepository(Guid.NewGuid().ToString("N"));
            var appender = new RollingFileAppender
            {
                Name = appenderName,
                File = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log", appenderName) + Path.DirectorySeparatorChar,
                AppendToFile = true,
                MaxSizeRollBackups = -1,
                MaximumFileSize = "5MB",
                RollingStyle = RollingFileAppender.RollingMode.Date,
                DatePattern = "yyyyMMdd'.log'",
                StaticLogFileName = false,
                LockingModel = new FileAppender.MinimalLock(),
                Layout = new PatternLayout("%date{yyyy/MM/dd HH:mm:ss:fff} %5level [%thread] (%c) %message%newline")
            };
            appender.ActivateOptions();

            var hierarchy = (Hierarchy)repository;
            // LogLevel's member names are log4net's level names (WARN, INFO ...).
            hierarchy.Root.Level = hierarchy.LevelMap[level.ToString()];
            BasicConfigurator.Configure(repository, appender);
            return LogManager.GetLogger(repository.Name, appenderName);
        }
    }
}
