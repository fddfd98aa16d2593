namespace Pro.Common.Log
{
    /// <summary>
    /// The shared loggers: calls to the maker's services (ServicesAPI), HTTP requests (Http) and everything else
    /// (Print). Each is made on first use, at <see cref="MyLogParent.DefaultLogLevel"/>.
    /// </summary>
    public static class CommonLog
    {
        private static readonly Lazy<MyLogParent> servicesApi = new(() => new MyLogParent(MyLogParent.DefaultLogLevel, "ServicesAPI"));
        private static readonly Lazy<MyLogParent> http = new(() => new MyLogParent(MyLogParent.DefaultLogLevel, "Http"));
        private static readonly Lazy<MyLogParent> common = new(() => new MyLogParent(MyLogParent.DefaultLogLevel, "Common"));

        public static MyLogParent ServicesAPI => servicesApi.Value;

        public static MyLogParent Http => http.Value;

        public static log4net.ILog Print => common.Value.Print;
    }
}
