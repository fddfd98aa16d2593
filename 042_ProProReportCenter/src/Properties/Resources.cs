namespace Pro.ProReportCenter.Properties
{
    /// <summary>
    /// 报告中心的界面文字、文件名片段与默认路径片段
    /// </summary>
    internal static class Resources
    {
        public static string DisplayName { get { return "AccountName"; } }
        public static string SettingItemKey { get { return "AccountID"; } }
        public static string FormatStringDate { get { return "yyyy-MM-dd HH:mm:ss"; } }
        public static string Dash { get { return "-"; } }
        public static string Account { get { return "账户"; } }
        public static string Plan { get { return "推广计划"; } }
        public static string Group { get { return "推广组"; } }
        public static string Keyword { get { return "关键词"; } }
        public static string Idea { get { return "创意"; } }
        public static string Sublink { get { return "子链"; } }
        public static string SearchWord { get { return "搜索词"; } }
        public static string PlaceModifyFilePath { get { return "请设置报告保存路径"; } }
        public static string Zip { get { return ".zip"; } }
        public static string ZipEnd { get { return ".zip"; } }
        public static string Files { get { return ".zip"; } }
        public static string FileSave { get { return "ProFiles"; } }
        public static string ReportCenter { get { return "ReportCenter"; } }
        public static string Warm { get { return "提示"; } }
        public static string MessageDialog { get { return "确定要删除该报告吗？"; } }
        public static string MessageDialog2 { get { return "文件不存在！"; } }
        public static string MessageDialog3 { get { return "删除报告失败，文件可能正被其他程序使用！"; } }
        public static string MessageDialog4 { get { return "提示"; } }
        public static string OpenFile { get { return "打开文件"; } }
    }
}
