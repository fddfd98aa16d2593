namespace Pro.BidQH360.Client.Common
{
    /// <summary>
    /// 与宿主外壳通讯用的常量。
    /// </summary>
    public static class AppConst
    {
        /// <summary>
        /// 宿主外壳启动时回传的参数名（JSON 字符串字典的键）。
        /// </summary>
        public static class IpcPara
        {
            public const string HostHandle = "HostHandle";
            public const string CurrentUser = "CurrentUser";
            public const string DefaultAccID = "DefaultAccID";
        }
    }
}
