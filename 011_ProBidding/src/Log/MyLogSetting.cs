/*
 * Builds isolated log4net loggers that write daily-rolled files, and removes old dated files.
 * SetConfig creates a fresh repository per call, sets up a rolling file appender whose file names
 * end with the date in DatePattern plus ".log", sets the root level and returns a logger from that
 * repository. DeleteLogs reads the same DatePattern back from the start of each file name to find
 * old files, so both methods rely on that shared pattern.
 */
using System;
using System.Runtime.CompilerServices;
using log4net;
using log4net.Config;
using log4net.Appender;
using log4net.Repository;
using Pro.Bidding.Log;
using Pro.Bidding.Common;
using System.IO;
using System.Globalization;

namespace Pro.Bidding.Log
{
    /// <summary>
    /// 日志配置核心类
    /// </summary>
    public class MyLogSetting
    {
        /// <summary>
        /// 时间比较模式
        /// </summary>
        static string DatePattern = "yyyyMMdd";

        /// <summary>
        /// 配置log4net日志
        /// </summary>
        /// <param name="level">日志等级</param>
        /// <param name="aPath">日志存放路径</param>
        /// <param name="aAppenderName">日志Appender</param>
        /// <param name="aLayoutFormat">日志格式</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ILog SetConfig(LogLevel level, string aPath, string aAppenderName, string aLayoutFormat = "")
        {
            // When a path is given, the base is a folder "aPath/aAppenderName/", so the dated
            // suffix alone becomes the file name.
            string fileName = string.IsNullOrEmpty(aPath) ? string.Format("%property{{logDirectory}}/{0}/", aAppenderName)
                                                          : string.Format("{0}/{1}/", aPath, aAppenderName);
            // A GUID without hyphens gives every call a new repository name, keeping loggers from
            // separate calls from sharing appenders or levels.
            ILoggerRepository repository = LogManager.CreateRepository(Guid.NewGuid().ToString().Replace("-", string.Empty));
            RollingFileAppender appender = new RollingFileAppender();
            appender.Name = aAppenderName;
            appender.File = string.IsNullOrEmpty(aPath) ? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Log\" + aAppenderName + @"\")
                                                        : fileName;
            appender.AppendToFile = true;//true to append to existing file

            //no limit on backup files
            appender.MaxSizeRollBackups = -1;
            appender.MaximumFileSize = "5MB";//file max size is 5M

            appender.RollingStyle = RollingFileAppender.RollingMode.Date; //one file per day
            // The quotes make ".log" literal text rather than date format characters.
            appender.DatePattern = DatePattern + @"'.log'";  //the pattern
            // A false value writes straight to the dated name instead of a fixed name renamed on
            // rollover.
            appender.StaticLogFileName = false;

            //this's very important
            appender.LockingModel = new FileAppender.MinimalLock();

            if (string.IsNullOrEmpty(aLayoutFormat))
            {
                appender.Layout = new log4net.Layout.PatternLayout("%date{yyyy/MM/dd HH:mm:ss:fff} %5level [%thread] (%c) %method(%line) %message%newline");
            }
            else
            {
                appender.Layout = new log4net.Layout.PatternLayout(aLayoutFormat);
            }

            // This must run after every property is set, because it applies them and opens the
            // file.
            appender.ActivateOptions();

            //configration the logger
            log4net.Repository.Hierarchy.Hierarchy h = (log4net.Repository.Hierarchy.Hierarchy)LogManager.GetRepository(repository.Name);
            // LogLevel names must match log4net level names; for example, WARN selects log4net's
            // WARN level.
            h.Root.Level = h.LevelMap[level.ToString()];
            BasicConfigurator.Configure(repository, appender);
            h.Configured = true;

            // The logger inherits the root level and appender configured above.
            return LogManager.GetLogger(repository.Name, aAppenderName);
        }

        /// <summary>
        /// 删除过期日志文件
        /// </summary>
        /// <param name="aPath">路径</param>
        /// <param name="days">天数</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void DeleteLogs(string aPath, int days)
        {
            DirectoryInfo info = new DirectoryInfo(aPath);
            if (info.Exists)
            {
                foreach (FileInfo fi in info.GetFiles())
                {
                    // Files without ".log" in the name are skipped without being parsed.
                    int i = fi.Name.IndexOf(".log");
                    if (i == -1)
                        continue;
                    try
                    {
                        // This assumes the name starts with eight date digits, as SetConfig writes
                        // it. A shorter name throws and is caught below.
                        string datePart = fi.Name.Substring(0, DatePattern.Length);
                        DateTime fileDate = DateTime.ParseExact(datePart, DatePattern, CultureInfo.InvariantCulture);
                        // Days truncates to whole days. With days = 7, a file dated 8.5 days ago
                        // gives 8 and is deleted, while one dated 7.9 days ago gives 7 and is
                        // kept.
                        if ((DateTime.Now - fileDate).Days > days)
                        {
                            File.Delete(Path.Combine(aPath, fi.Name));
                        }
                    }
                    catch (Exception ex)
                    {
                        BiddingLog.Common.Print.Fatal("随机删除日志文件发生错误 - DeleteLogs", ex);
                        // The first failure ends the whole scan, so later files are left for
                        // another call.
                        break;
                    }
                }
            }
        }
    }
}
