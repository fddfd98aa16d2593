using Pro.BidShenma.Client.BidKeyword;
using Pro.ProjectInterfaces;
using Pro.RoutedProtocol;

namespace Pro.BidShenma.Client
{
    /// <summary>
    /// 神马竞价模块：竞价神码客户端的关键词竞价页（BidKeywordSet：账户、计划与文件夹，关键词列表，出价与排名）。
    /// </summary>
    public class ProjectMain : ProjectTemplate, InterfaceMain
    {
        public ProjectMain()
        {
            setButton("But_BidShenma", "神马竞价", true, new BidKeywordSet(), null);
        }

        public override PlatformType GetPlatformType()
        {
            return PlatformType.Shenma;
        }

        public ProjectType GetProjectType()
        {
            return ProjectType.BidShenma;
        }

        public string GetProjectName()
        {
            return "BidShenma";
        }

        public string GetProjectTitle()
        {
            return "神马竞价";
        }

        public ResultRouted ExecuteRouted(Routed routed)
        {
            return null;
        }
    }
}
