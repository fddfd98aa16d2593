/*
 * Keeps process-wide logging settings for the executing assembly and lazily creates one shared
 * root logger from them.
 */
using System.Reflection;

internal class LogBootstrap
{
    static readonly string assemblyName;
    static LogBootstrap()
    {
        assemblyName = Assembly.GetExecutingAssembly().GetName().Name;
        currentLogLevel = Pro.Common.Log.MyLogParent.DefaultLogLevel; //日志等级
    }


    static Pro.Common.Log.LogLevel currentLogLevel;
    static Pro.Common.Log.MyLogParent rootLog; //日志便利类

    static public Pro.Common.Log.LogLevel CurrentLogLevel
    {
        get
        {
            return currentLogLevel;
        }
        set
        {
            currentLogLevel = value;
        }
    }

    static public Pro.Common.Log.MyLogParent RootLog
    {
        get
        {
            if (rootLog == null)
            {
                // Created only while rootLog is null, so it receives whatever CurrentLogLevel held
                // at that first read; assigning null to RootLog makes the next read create it
                // again.
                rootLog = new Pro.Common.Log.MyLogParent(CurrentLogLevel, assemblyName);
            }
            return rootLog;
        }
        set
        {
            rootLog = value;
        }
    }
}
