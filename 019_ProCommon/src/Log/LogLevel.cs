namespace Pro.Common.Log
{
    /// <summary>
    /// Values rise with verbosity, from OFF at 0 to ALL at 6.
    /// </summary>
    public enum LogLevel
    {
        OFF = 0, //关闭日志等级，将关闭日志输出 

        FATAL = 1, //严重级别很高的错误,服务器错误，影响业务运行的错误等。有可能会宕服务，务必first要解决的 

        ERROR = 2, //一般错误，如页面输出错误 

        WARN = 3, //警告 

        INFO = 4, //一般信息,比如程序启动 

        DEBUG = 5, //调试信息,比如数据和方法调用返回值之类的一般用于开发调试 

        ALL = 6,//所有级别 
    }
}
