using Pro.ProjectInterfaces;
using Pro.RoutedProtocol;

namespace Pro.ProReportCenter
{
    /// <summary>
    /// 报告中心模块：选择账户与报告，下载到所选文件夹，并列出下载历史
    /// </summary>
    public class ProjectMain : ProjectTemplate, InterfaceMain
    {
        public ProjectMain()
        {
            setButton("But_ReportCenter", "报告中心", true, new MainControl(), null);
        }

        public override PlatformType GetPlatformType()
        {
            return PlatformType.QH360;
        }

        public ProjectType GetProjectType()
        {
            return ProjectType.ProReportCenter;
        }

        public string GetProjectName()
        {
            return "ProReportCenter";
        }

        public string GetProjectTitle()
        {
            return "报告中心";
        }

        public ResultRouted ExecuteRouted(Routed routed)
        {
            return null;
        }
    }
}
