namespace Pro.ProReportCenter
{
    public partial class MainControl
    {
        /// <summary>
        /// 报告保存的文件夹（用户选定的下载路径）
        /// </summary>
        internal string GetReportPath()
        {
            return FilePath;
        }
    }
}
