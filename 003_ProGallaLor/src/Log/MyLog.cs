/*
 * Sets up separate log4net loggers that write hourly rolling text files under a log folder beside
 * the application. A logger object such as GallaLor passes a level, an optional sub-folder and an
 * appender name to MyLogSetting.SetConfig. SetConfig first deletes old files from that folder,
 * then builds a fresh repository with one rolling file appender and returns its ILog, which is
 * stored in Print. MyLog keeps one shared GallaLor built from MyLogLevel on first use, so that
 * level must be set before the first read of MyLog.GallaLor.
 */
using System;
using System.IO;
using System.Globalization;

using log4net;
using log4net.Appender;
using log4net.Layout;
using log4net.Config;
using log4net.Repository;

using log4net.Repository.Hierarchy;
namespace Pro.GallaLor.Log
{
    /// <summary>
    /// 日志的父类
    /// </summary>
    public class MyLogParent
    {
        /// <summary>
        /// Logger returned by SetConfig. Each construction gets its own repository, so two objects
        /// with the same appender name are configured separately even though they write to the same
        /// folder.
        /// </summary>
        public ILog Print
        {
            get;
            set;
        }

        /// <summary>
        /// Passing string.Empty makes SetConfig leave out the sub-folder, which gives a folder of
        /// log\&lt;appender name&gt;\.
        /// </summary>
        public MyLogParent(LogLevel level, string aAppenderName)
            : this(level, string.Empty, aAppenderName)
        { }

        public MyLogParent(LogLevel level, string aPath, string aAppenderName)
        {
            this.Print = MyLogSetting.SetConfig(level,aPath, aAppenderName);
        }
    }
    /// <summary>
    /// 物理引擎日志
    /// </summary>
    public class GallaLor : MyLogParent
    {
        public GallaLor(LogLevel level, string aAppenderName)
            : base(level, aAppenderName)
        { }
        public GallaLor(LogLevel level, string aPath, string aAppenderName)
            : base(level, aPath, aAppenderName)
        { }
    }
    /// <summary>
    /// 日志类
    /// </summary>
    public class MyLog
    {
        /// <summary>
        /// This is read only when GallaLor is first built. Setting it afterwards does not change
        /// that logger's level.
        /// </summary>
        private static LogLevel myloglevel = LogLevel.WARN;
        public static LogLevel MyLogLevel
        {
            get { return MyLog.myloglevel; }
            set { MyLog.myloglevel = value; }
        }
        private static GallaLor _gallaLor;

        /// <summary>
        /// Built on first read from whatever myloglevel holds at that moment, writing under
        /// log\gallaLor\. Every later read returns that same instance.
        /// </summary>
        public static GallaLor GallaLor
        {
            get 
            {
                if (_gallaLor == null)
                {
                    _gallaLor = new GallaLor(myloglevel, "gallaLor");
                }
                return MyLog._gallaLor; 
            }
            private set { MyLog._gallaLor = value; }
        }
    }

    /// <summary>
    /// 日志配置类
    /// </summary>
    public class MyLogSetting
    {
        /// <summary>
        /// Used both as the rolling file-name pattern and as the parse pattern DeleteLogs applies
        /// to the first 13 characters of each name, so changing it affects both.
        /// </summary>
        private static string dateformat = "yyyy-MM-dd HH";
        /// <summary>
        /// 生成配置日志
        /// </summary>
        public static ILog SetConfig(LogLevel level, string aPath, string aAppenderName)
        {
            //log文件夹下面存放所有的log
            string basedirectory = (string.IsNullOrEmpty(aPath)) ? string.Format(@"log\{0}\", aAppenderName) : string.Format(@"log\{0}\{1}\", aPath, aAppenderName);
            // Old-file removal runs before the appender opens a file, with a fixed limit of 30
            // days.
            DeleteLogs(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, basedirectory), 30);
            // A GUID with its dashes removed gives a repository name no earlier call has used, so
            // each logger keeps its own level and appender.
            ILoggerRepository repository = LogManager.CreateRepository(Guid.NewGuid().ToString().Replace("-", string.Empty));

            RollingFileAppender rollingFileAppender = new RollingFileAppender();
            rollingFileAppender.Name = aAppenderName;
            // File is only the folder. Because StaticLogFileName is false, the DatePattern is
            // appended to it, so each actual file is named by its hour stamp followed by .log.
            rollingFileAppender.File = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, basedirectory);
            //是否添加到文件中
            rollingFileAppender.AppendToFile = true;
            //备份文件数量不限
            rollingFileAppender.MaxSizeRollBackups = -1;
            //备份文件最大额度
            rollingFileAppender.MaximumFileSize = "2MB";
            //备份文件样式：日期
            rollingFileAppender.RollingStyle = RollingFileAppender.RollingMode.Date;
            //备份文件名字定义方式
            rollingFileAppender.DatePattern = dateformat + @"\"".log\""";
            //是否每次都改变文件名
            rollingFileAppender.StaticLogFileName = false;
            // MinimalLock holds the file only while a message is being written, not for the
            // appender's whole lifetime.
            rollingFileAppender.LockingModel = new FileAppender.MinimalLock();
            // Each line holds the ISO8601 time, the level, the milliseconds elapsed since start,
            // the thread and the message.
            rollingFileAppender.Layout = new PatternLayout("[%date{ISO8601}] [%p] [%r] [%t] [%m]%n");
            // Must come after every property above is set, because it applies them and opens the
            // file.
            rollingFileAppender.ActivateOptions();

            Hierarchy hierarchy = (Hierarchy)LogManager.GetRepository(repository.Name);
            // The level is looked up by the name of the LogLevel member, so those names must match
            // log4net level names such as WARN.
            hierarchy.Root.Level = hierarchy.LevelMap[level.ToString()];

            // Attaches the appender to the root of this repository only, so other repositories are
            // unaffected.
            BasicConfigurator.Configure(repository, rollingFileAppender);
            hierarchy.Configured = true;

            // The logger is named after the appender and inherits the root level and appender set
            // above.
            return LogManager.GetLogger(repository.Name, aAppenderName);
        }
        /// <summary>
        /// 删除days天之前的log
        /// </summary>
        public static void DeleteLogs(string aPath, int days)
        {
            // A folder that does not exist yet, as on a first run, is skipped without error.
            DirectoryInfo directories = new DirectoryInfo( aPath);
            if (directories.Exists)
            {
                FileInfo[] files = directories.GetFiles();
                foreach (var item in files)
                {
                    // Any name that contains .log is checked, and its first 13 characters (the
                    // length of dateformat) are read as the hour stamp.
                    int logindex = item.Name.IndexOf(".log");
                    if (logindex != -1)
                    {
                        string csdateformatstring = item.Name.Substring(0, dateformat.Length);

                        string dateformatstring = dateformat;
                        try
                        {
                            DateTime time = DateTime.ParseExact(csdateformatstring, dateformatstring, CultureInfo.InvariantCulture);
                            TimeSpan timespan = DateTime.Now - time;
                            // TimeSpan.Days truncates. With days = 30, a file that is 30 days and
                            // 23 hours old gives 30 and is kept, while one that is 31 days old
                            // gives 31 and is deleted.
                            if (timespan.Days > days)
                            {
                                File.Delete(Path.Combine(aPath, item.Name));
                            }
                        }
                        catch (Exception ex)
                        {
                            LogManager.GetLogger(typeof(MyLogSetting)).Fatal("delete log error:", ex);
                            // A parse or delete failure is logged as Fatal and stops the loop, so
                            // files listed after it are not checked during this call.
                            break;
                        }
                    }
                }
            }
            
        }
    }
}
