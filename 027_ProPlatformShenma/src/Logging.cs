using Pro.Common.Log;

namespace Pro.PlatformShenma
{
    /// <summary>
    /// Log channel of the Shenma platform module, created on first read.
    /// </summary>
    public static class Logging
    {
        private static MyLogParent platformShenma;

        public static MyLogParent PlatformShenma
        {
            get { return platformShenma ??= new MyLogParent(MyLogParent.DefaultLogLevel, "PlatformShenma"); }
        }
    }
}
