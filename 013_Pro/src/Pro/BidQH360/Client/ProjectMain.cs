using Pro.BidQH360.Client.BidKeyword;
using Pro.ProjectInterfaces;
using Pro.RoutedProtocol;

namespace Pro.BidQH360.Client
{
    /// <summary>
    /// 360竞价模块：360 竞价客户端的关键词竞价页（BidKeywordSet：账户、计划与文件夹，关键词列表，出价与排名）。
    /// </summary>
    public class ProjectMain : ProjectTemplate, InterfaceMain
    {
        public ProjectMain()
        {
            setButton("But_BidQH360", "360竞价", true, new BidKeywordSet(), null);
        }

        public override PlatformType GetPlatformType()
        {
            return PlatformType.QH360;
        }

        public ProjectType GetProjectType()
        {
            return ProjectType.BidQH360;
        }

        public string GetProjectName()
        {
            return "BidQH360";
        }

        public string GetProjectTitle()
        {
            return "360竞价";
        }

        public ResultRouted ExecuteRouted(Routed routed)
        {
            return null;
        }
    }
}
