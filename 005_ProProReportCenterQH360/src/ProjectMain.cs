using Pro.ProjectInterfaces;
using Pro.RoutedProtocol;

namespace Pro.ProReportCenterQH360
{
    /// <summary>
    /// 360报告中心模块：选择账户与报告层级，下载报告或生成分析报告到所选文件夹，并列出下载历史
    /// </summary>
    public class ProjectMain : ProjectTemplate, InterfaceMain
    {
        public ProjectMain()
        {
            setButton("But_ReportCenterQH360", "360报告中心", true, new MainControl(), null);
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
            return "ProReportCenterQH360";
        }

        public string GetProjectTitle()
        {
            return "360报告中心";
        }

        public ResultRouted ExecuteRouted(Routed routed)
        {
            return null;
        }
    }
}
