using Pro.Common.Log;

namespace Pro.PlatformSogou.Common
{
    /// <summary>
    /// 搜狗平台登录的日志。
    /// </summary>
    public class PlatformSogouLog
    {
        private static MyLogParent _PlatformSogou;

        public static MyLogParent PlatformSogou
        {
            get { if (_PlatformSogou == null) _PlatformSogou = new MyLogParent(MyLogParent.DefaultLogLevel, "platformsogou"); return _PlatformSogou; }
        }
    }
}
