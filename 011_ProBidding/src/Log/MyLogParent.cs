/*
 * Holds one log4net logger per instance, built by MyLogSetting.SetConfig when the object is
 * constructed and exposed through Print, which callers may also reassign. DefaultLogLevel is a
 * shared, writable static value that the constructor does not read.
 */
using log4net;
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace Pro.Bidding.Log
{
    /// <summary>
    /// 日志利器
    /// </summary>
    public class MyLogParent
    {

        /// <summary>
        /// log4net的实体
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] ILog print;

        /// <summary>
        /// 得到log4net日志对象
        /// </summary>
        public ILog Print
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return print; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { print = value; }
        }

        /// <summary>
        /// 默认的日志等级
        /// </summary>
        public static LogLevel DefaultLogLevel = LogLevel.WARN;


        /// <summary>
        /// 创建log4net日志对象
        /// </summary>
        /// <param name="level"></param>
        /// <param name="aPath"></param>
        /// <param name="aAppenderName"></param>
        /// <param name="aLayoutFormat"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MyLogParent(LogLevel level, string aPath, string aAppenderName, string aLayoutFormat = "")
        {
            // Each instance gets its own repository and appender, so two instances with the same
            // appender name still keep separate levels while writing into the same folder.
            Print = MyLogSetting.SetConfig(level, aPath, aAppenderName, aLayoutFormat);
        }
    }

}
