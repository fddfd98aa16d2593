using Pro.ProjectInterfaces;
using Pro.RoutedProtocol;

namespace Pro.ProIdeaSearch
{
    /// <summary>
    /// 创意拓展模块：按关键词搜索同行创意，可换一批、导出
    /// </summary>
    public class ProjectMain : ProjectTemplate, InterfaceMain
    {
        public ProjectMain()
        {
            setButton("But_IdeaSearch", "创意拓展", true, new MainControl(), null);
        }

        public override PlatformType GetPlatformType()
        {
            return PlatformType.Baidu;
        }

        public ProjectType GetProjectType()
        {
            return ProjectType.ProIdeaSearch;
        }

        public string GetProjectName()
        {
            return "ProIdeaSearch";
        }

        public string GetProjectTitle()
        {
            return "创意拓展";
        }

        public ResultRouted ExecuteRouted(Routed routed)
        {
            return null;
        }
    }
}
